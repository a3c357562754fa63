// Stand-in for the DTM framework (MmSoftware.DtmManager.Globalization): turns resource tokens into text.
namespace MmSoftware.DtmManager.Globalization
{
    public interface IResourceProvider
    {
        string TranslateToken(ResourceToken token);
    }
}
