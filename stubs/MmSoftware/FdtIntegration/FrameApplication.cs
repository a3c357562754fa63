// Stand-in for the DTM framework (MmSoftware.DtmManager.FdtIntegration): the frame application as the DTM reaches
// it; the frame sets FrameUi, its user interface services.
namespace MmSoftware.DtmManager.FdtIntegration
{
    public class FrameApplication
    {
        public IFrameUi FrameUi { get; set; }
    }
}
