// Stand-in for the DTM framework (MmSoftware.DtmManager.ParameterExposure): base of a handler that answers the
// requests of one of the DTM's user interfaces.
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.FdtIntegration;

namespace MmSoftware.DtmManager.ParameterExposure
{
    public abstract class UiMessageHandlerBase
    {
        protected UiMessageHandlerBase(DeviceModelBase deviceModel)
        {
            this.DeviceModel = deviceModel;
        }

        public DeviceModelBase DeviceModel { get; }

        /// <summary>The answer to the request; null when the handler has none.</summary>
        public DtmResponseMessage HandleRequest(DtmRequestMessage request)
        {
            return this.ProcessRequest(request, null);
        }

        protected abstract DtmResponseMessage ProcessRequest(DtmRequestMessage request, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback);
    }
}
