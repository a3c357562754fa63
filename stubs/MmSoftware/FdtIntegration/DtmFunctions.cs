// Stand-in for the DTM framework (MmSoftware.DtmManager.FdtIntegration): hands events of the DTM to its open user
// interfaces and tells the frame about them.
using System;
using Fdt.Dtm;

namespace MmSoftware.DtmManager.FdtIntegration
{
    public class DtmFunctions
    {
        private readonly DtmComponent dtmComponent;

        public DtmFunctions(DtmComponent dtmComponent)
        {
            this.dtmComponent = dtmComponent;
        }

        public event Action<DtmEventMessage> UiFunctionEventSent;

        public void SendUiFunctionEvent(DtmEventMessage eventMessage)
        {
            this.dtmComponent.DeviceModel?.UserInterfaceAdapter?.RaiseEvent(eventMessage);
            this.UiFunctionEventSent?.Invoke(eventMessage);
        }
    }
}
