/*
 * Exposes the DTM instance's data to the frame through InstanceDataBase for one device model. The
 * constructor asks the base for calling-thread execution, and the GetDataInfo, Read and Write
 * overrides forward every argument to the base without change, so the behaviour of describing,
 * reading and writing instance data lives in InstanceDataBase.
 */
using System.Diagnostics;

using System.Windows;
using System.Xml.Serialization;

using MmSoftware.DtmManager.Parameter;
using MmSoftware.DtmManager.Parameter.Types;
using MmSoftware.DtmManager.Parameter.ParameterAccess;
using MmSoftware.DtmManager.ParameterExposure;
using MmSoftware.DtmManager.FdtIntegration;

using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.DataAccess;
using Fdt;


namespace CyraRel.HartDevice.Dtm.ParameterExposure
{
    ///<summary>
    /// Generated class for creation of a instance data access object.
    ///</summary>
    public class InstanceData : InstanceDataBase
    {
        /// <summary>
        /// The device model goes straight to the base, and the second argument selects
        /// calling-thread execution for this object's DTM operations.
        /// </summary>
        public InstanceData(DeviceModelBase deviceModel)
            : base(deviceModel, DtmOperationExecutionType.CallingThread)
        {
        }
        
        protected override void GetDataInfo(
            ManualDtmOperation<Fdt.Dtm.DataAccess.DataInfo> operation,
            DtmOperationCancellationToken cancellationToken,
            ProgressCallback progress)
        {
            // The instance data description comes from the base unchanged.
            base.GetDataInfo(
                operation,
                cancellationToken,
                progress);
        }
        
        protected override void Read(
            ManualDtmOperation<Fdt.FdtList<ResponseInfo>> operation,
            DtmOperationCancellationToken cancellationToken,
            Fdt.FdtList<ReadRequest> readRequests,
            ProgressCallback<Fdt.FdtList<ResponseInfo>> progressCallback)
        {
            // The request list, operation, token and progress callback reach the base as received;
            // no request is dropped, added or reordered here.
            base.Read(
                operation,
                cancellationToken,
                readRequests,
                progressCallback);
        }
        
        protected override void Write(
            ManualDtmOperation<Fdt.FdtList<ResponseInfo>> operation,
            DtmOperationCancellationToken cancellationToken,
            Fdt.FdtList<WriteRequest> writeRequests,
            ProgressCallback<Fdt.FdtList<ResponseInfo>> progressCallback)
        {
            // Writes are forwarded the same way, so any validation of written instance values is
            // left to the base.
            base.Write(
                operation,
                cancellationToken,
                writeRequests,
                progressCallback);
        }
    }
}
