// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): token translation of the UI view models.
using MmSoftware.DtmManager.Globalization;

namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public partial class DtmUiViewModel
    {
        /// <summary>Translates a token through the translators that the loaded DTM registered.</summary>
        public string TranslateToken(ResourceToken token)
        {
            return ResourceProvider.Default.TranslateToken(token);
        }
    }
}
