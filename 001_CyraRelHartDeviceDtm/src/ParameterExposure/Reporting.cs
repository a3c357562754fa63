using MmSoftware.DtmManager.ParameterExposure;
using MmSoftware.DtmManager.FdtIntegration;

using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt;


namespace CyraRel.HartDevice.Dtm.ParameterExposure
{
    ///<summary>
    /// Generated class for creation of a report object.
    ///</summary>
    public class Reporting : ReportingBase
    {
        /// <summary>
        /// Mirrors InstanceData for the report: operations run on the calling thread and the override defers to the
        /// base class.
        /// </summary>
        public Reporting(DeviceModelBase deviceModel)
            : base(deviceModel, DtmOperationExecutionType.CallingThread)
        {
        }

        /// <summary>
        /// Reports the device type and the offline parameters exactly as the base class writes them.
        /// </summary>
        protected override void GetReport(
            ManualDtmOperation<string> operation,
            DtmOperationCancellationToken cancellationToken,
            ProgressCallback progress)
        {
            base.GetReport(
                operation,
                cancellationToken,
                progress);
        }
    }
}
