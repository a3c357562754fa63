// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): what pages and popups use of the root
// view model of a DTM user interface.
using System;
using System.Globalization;
using MmSoftware.DtmManager.Globalization;

namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public interface IDtmUiViewModel
    {
        event EventHandler CurrentCultureChanged;

        CultureInfo CurrentCulture { get; }

        string TranslateToken(ResourceToken token);
    }
}
