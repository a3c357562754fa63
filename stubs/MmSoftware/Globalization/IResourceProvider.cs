// Stand-in for the DTM framework (MmSoftware.DtmManager.Globalization): turns resource tokens into text.
using System.Globalization;

namespace MmSoftware.DtmManager.Globalization
{
    public interface IResourceProvider
    {
        string TranslateToken(ResourceToken token);

        string TranslateToken(ResourceToken token, CultureInfo culture);
    }
}
