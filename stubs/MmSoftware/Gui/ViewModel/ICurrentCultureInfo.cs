// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): the culture a user interface shows.
using System.Globalization;

namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public interface ICurrentCultureInfo
    {
        CultureInfo CurrentCulture { get; }
    }
}
