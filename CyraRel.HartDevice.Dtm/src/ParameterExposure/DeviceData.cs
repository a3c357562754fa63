/*
 * Exposes the device's data to the frame through DeviceDataBase for one device model. The
 * constructor asks the base for calling-thread execution, and the GetDataInfo, Read and Write
 * overrides hand every argument to the base unchanged, so all data description, reading and
 * writing behaviour comes from DeviceDataBase.
 */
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
    /// Generated class for creation of a device data access object.
    ///</summary>
    public class DeviceData : DeviceDataBase
    {
        /// <summary>
        /// The second argument selects calling-thread execution for the DTM operations this object
        /// serves; the device model is handed straight to the base.
        /// </summary>
        public DeviceData(DeviceModelBase deviceModel)
            : base(deviceModel, DtmOperationExecutionType.CallingThread)
        {
        }
        
        protected override void GetDataInfo(
            ManualDtmOperation<Fdt.Dtm.DataAccess.DataInfo> operation,
            DtmOperationCancellationToken cancellationToken,
            ProgressCallback progress)
        {
            // The data description is produced entirely by the base; nothing is added or removed
            // here.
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
            // Read requests arrive as one list and go to the base as they are, with no filtering
            // or reordering, together with the operation and progress callback that report the
            // responses.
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
            // Write requests pass through the same way, so no check on written values is made in
            // this class.
            base.Write(
                operation,
                cancellationToken,
                writeRequests,
                progressCallback);
        }
    }
}
