// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): a date picker showing a date parameter.
using System;

namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public class DatePickerControlViewModel : TypedParameterControlViewModel<DateTime>
    {
        public DatePickerControlViewModel(string id) : base(id)
        {
        }
    }
}
