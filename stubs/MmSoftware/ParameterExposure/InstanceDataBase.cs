// Stand-in for the DTM framework (MmSoftware.DtmManager.ParameterExposure): the frame's access to the DTM's instance
// data, the offline dataset; written values are saved.
using System.Collections.Generic;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using MmSoftware.DtmManager.FdtIntegration;
using MmSoftware.DtmManager.Parameter;

namespace MmSoftware.DtmManager.ParameterExposure
{
    public abstract class InstanceDataBase : DataAccessBase
    {
        protected InstanceDataBase(DeviceModelBase deviceModel, DtmOperationExecutionType executionType)
            : base(deviceModel, executionType)
        {
        }

        protected override ParameterModelCore Dataset => this.DeviceModel.OfflineDataset;

        protected override void Commit(IWorkingCopy workingCopy, IList<string> parameterIds)
        {
            workingCopy.ApplyChanges();
            this.DeviceModel.SaveOfflineDatasetWithTransaction();
        }
    }
}
