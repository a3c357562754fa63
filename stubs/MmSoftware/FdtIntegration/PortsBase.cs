// Stand-in for the DTM framework (MmSoftware.DtmManager.FdtIntegration): base of the DTM part that describes the
// device's communication ports.
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Network;

namespace MmSoftware.DtmManager.FdtIntegration
{
    public abstract class PortsBase
    {
        private readonly DtmOperation dtmOperation;
        private readonly DtmOperationExecutionType executionType;

        protected PortsBase(DtmOperation dtmOperation, DtmOperationExecutionType executionType)
        {
            this.dtmOperation = dtmOperation;
            this.executionType = executionType;
        }

        /// <summary>The frame asks for the ports.</summary>
        public PortInfo ReadPortInfo()
        {
            var operation = new ManualDtmOperation<PortInfo>();
            this.dtmOperation.Run(this.executionType, operation, () => this.GetPortInfo(operation));
            return operation.Result;
        }

        public abstract void GetPortInfo(ManualDtmOperation<PortInfo> operation);
    }
}
