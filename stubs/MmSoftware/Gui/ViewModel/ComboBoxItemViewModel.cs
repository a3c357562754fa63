// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): one entry of a combo box: an enumeration
// value and its caption.
namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public class ComboBoxItemViewModel : ViewModelBase
    {
        private string caption;

        public string Caption
        {
            get { return this.caption; }
            set { this.SetProperty(ref this.caption, value); }
        }

        public int Value { get; set; }
    }
}
