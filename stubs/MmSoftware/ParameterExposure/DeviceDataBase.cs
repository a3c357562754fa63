// Stand-in for the DTM framework (MmSoftware.DtmManager.ParameterExposure): the frame's access to the data of the
// device, the online dataset: a read first reads the items from the device, a write writes them to it; both need
// the DTM online.
using System.Collections.Generic;
using Fdt;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.DataAccess;
using MmSoftware.DtmManager.Communication;
using MmSoftware.DtmManager.FdtIntegration;
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.Parameter;

namespace MmSoftware.DtmManager.ParameterExposure
{
    public abstract class DeviceDataBase : DataAccessBase
    {
        protected DeviceDataBase(DeviceModelBase deviceModel, DtmOperationExecutionType executionType)
            : base(deviceModel, executionType)
        {
        }

        protected override ParameterModelCore Dataset => this.DeviceModel.OnlineDataset;

        protected override void Read(ManualDtmOperation<FdtList<ResponseInfo>> operation, DtmOperationCancellationToken cancellationToken, FdtList<ReadRequest> readRequests, ProgressCallback<FdtList<ResponseInfo>> progressCallback)
        {
            var job = new CommunicationJob(this.DeviceModel, this.Dataset.CreateWorkingCopy(), DtmOperationExecutionType.CallingThread, new ResourceToken("Read device data"));
            readRequests.ForEach(r => job.AddReadRequest(new ParameterReadRequest { ParameterId = r.Id }));
            job.EndExecute(job.BeginExecute(null, null, null));
            base.Read(operation, cancellationToken, readRequests, progressCallback);
        }

        protected override void Commit(IWorkingCopy workingCopy, IList<string> parameterIds)
        {
            var job = new CommunicationJob(this.DeviceModel, workingCopy, DtmOperationExecutionType.CallingThread, new ResourceToken("Write device data"));
            foreach (string id in parameterIds)
            {
                job.AddWriteRequest(new ParameterWriteRequest { ParameterId = id });
            }

            job.EndExecute(job.BeginExecute(null, null, null));
        }
    }
}
