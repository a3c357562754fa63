// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): a control that shows a parameter of the
// DTM, with its unit.
using MmSoftware.DtmManager.DtmUiMessages;

namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public class ParameterControlViewModel : ControlViewModel
    {
        private string unit;

        public ParameterControlViewModel(string id) : base(id)
        {
        }

        /// <summary>Whether cyclic reads take this control in; cleared while the user edits it.</summary>
        public bool Refreshing { get; set; } = true;

        public string Unit
        {
            get { return this.unit; }
            set { this.SetProperty(ref this.unit, value); }
        }

        /// <summary>Takes over what the DTM answered for this parameter.</summary>
        internal virtual void Apply(ParameterUiInfo info)
        {
            if (info.Unit != null)
            {
                this.Unit = info.Unit;
            }
        }
    }
}
