// Stand-in for the DTM framework (MmSoftware.DtmManager.Dataset): base of the DTM part that declares the device's
// process data (its signals) per protocol.
using System;
using System.Collections.Generic;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.IO;
using MmSoftware.DtmManager.FdtIntegration;

namespace MmSoftware.DtmManager.Dataset
{
    public abstract class ProcessDataBase
    {
        private Dictionary<Guid, ProcessDataInfo> processDataInfos;

        protected ProcessDataBase(DeviceModelBase deviceModel, DtmOperationExecutionType executionType)
        {
            this.DeviceModel = deviceModel;
        }

        public DeviceModelBase DeviceModel { get; }

        /// <summary>The process data of the protocol, or null.</summary>
        public ProcessDataInfo GetProcessDataInfo(Guid protocolId)
        {
            this.processDataInfos = this.processDataInfos ?? this.InitializeProcessDataInfo();
            return this.processDataInfos.TryGetValue(protocolId, out var info) ? info : null;
        }

        protected abstract Dictionary<Guid, ProcessDataInfo> InitializeProcessDataInfo();
    }
}
