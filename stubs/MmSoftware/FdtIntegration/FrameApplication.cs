// Stand-in for the DTM framework (MmSoftware.DtmManager.FdtIntegration): the frame application as the DTM reaches
// it; FrameUi is null while the frame shows no user interface.
namespace MmSoftware.DtmManager.FdtIntegration
{
    public class FrameApplication
    {
        public IFrameUi FrameUi { get; set; }
    }
}
