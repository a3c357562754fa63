// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): how a text box control treats its text.
namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public enum TextBoxType
    {
        ReadWrite
    }
}
