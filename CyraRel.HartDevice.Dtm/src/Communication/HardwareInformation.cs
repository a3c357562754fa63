/*
 * Supplies the HART hardware information for this device in synchronous mode. The scan override
 * adds no behaviour of its own.
 */
namespace CyraRel.HartDevice.Dtm.Communication
{
    using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
    using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Fdt;
    using MmSoftware.DtmManager.Communication;
    using MmSoftware.DtmManager.FdtIntegration;

    public sealed class HardwareInformation : HartHardwareInformation
    {
        #region Constructors

        public HardwareInformation(DeviceModelBase deviceModel)
            : base(deviceModel, DtmOperationExecutionType.Synchronous)
        {
        }

        #endregion

        #region Overrides of HartHardwareInformation

        protected override void HardwareScan(ManualDtmOperation<Fdt.Dtm.DeviceScanInfo> operation, DtmOperationCancellationToken cancellationToken, System.Guid protocolId, ProgressCallback progressCallback)
        {
            // Passes every argument straight to the base scan, so scanning behaves exactly as in
            // HartHardwareInformation.
            base.HardwareScan(operation, cancellationToken, protocolId, progressCallback);
        }

        #endregion
    }
}
