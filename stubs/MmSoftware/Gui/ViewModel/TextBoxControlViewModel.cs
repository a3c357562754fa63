// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): a text box showing a parameter value.
namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public class TextBoxControlViewModel : TypedParameterControlViewModel<string>
    {
        public TextBoxControlViewModel(string id) : this(id, TextBoxType.ReadWrite)
        {
        }

        public TextBoxControlViewModel(string id, TextBoxType textType) : this(id, textType, SynchronizationStrategy.OnLostFocus)
        {
        }

        public TextBoxControlViewModel(string id, TextBoxType textType, SynchronizationStrategy synchronizationStrategy) : base(id)
        {
            this.TextType = textType;
            this.SynchronizationStrategy = synchronizationStrategy;
        }

        public TextBoxType TextType { get; }

        public SynchronizationStrategy SynchronizationStrategy { get; }
    }
}
