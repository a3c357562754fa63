// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): view model of one control of a page.
namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public class ControlViewModel : ViewModelBase
    {
        public ControlViewModel(string id)
        {
            this.Id = id;
        }

        /// <summary>The parameter id the control shows.</summary>
        public string Id { get; }
    }
}
