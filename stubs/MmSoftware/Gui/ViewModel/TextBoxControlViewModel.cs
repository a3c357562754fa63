// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): a text box showing a parameter value.
namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public class TextBoxControlViewModel : TypedParameterControlViewModel<string>
    {
        public TextBoxControlViewModel(string id, TextBoxType textType) : base(id)
        {
            this.TextType = textType;
        }

        public TextBoxType TextType { get; }
    }
}
