// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): the culture a user interface shows, and
// when it changes.
using System;
using System.Globalization;

namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public interface ICurrentCultureInfo
    {
        event EventHandler CurrentCultureChanged;

        CultureInfo CurrentCulture { get; }
    }
}
