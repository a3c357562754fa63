// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): whether a control's value is being written
// to the DTM.
namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public enum ControlSyncState
    {
        None
    }
}
