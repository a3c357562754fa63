// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): a check box showing a flag parameter.
namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public class CheckBoxControlViewModel : TypedParameterControlViewModel<bool>
    {
        public CheckBoxControlViewModel(string id) : base(id)
        {
        }

        /// <summary>Shows <paramref name="value"/> as read, without an edit.</summary>
        public void UpdateValue(bool value)
        {
            this.Apply(new DtmUiMessages.ParameterUiInfo { Value = value, Unit = this.Unit, IsEditable = this.Enabled });
        }
    }
}
