using MmSoftware.DtmManager.ParameterExposure;
using MmSoftware.DtmManager.FdtIntegration;

using Fdt.Dtm.CommonComponent.Contract.DtmOperations;


namespace CyraRel.HartDevice.Dtm.ParameterExposure
{
    ///<summary>
    /// Generated class for creation of a report object.
    ///</summary>
    public class Reporting : ReportingBase
    {
        /// <summary>
        /// Mirrors InstanceData for the report: operations run on the calling thread, and the base class reports the
        /// device type and the offline parameters.
        /// </summary>
        public Reporting(DeviceModelBase deviceModel)
            : base(deviceModel, DtmOperationExecutionType.CallingThread)
        {
        }
    }
}
