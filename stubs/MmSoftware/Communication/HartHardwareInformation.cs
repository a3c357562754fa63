// Stand-in for the DTM framework (MmSoftware.DtmManager.Communication): base of the DTM part that scans for the HART
// device: it asks the connected device for its identity (command 0) and reports it as found.
using System;
using System.Globalization;
using Fdt;
using Fdt.Communication;
using Fdt.Communication.Hart;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using MmSoftware.DtmManager.FdtIntegration;

namespace MmSoftware.DtmManager.Communication
{
    public abstract class HartHardwareInformation
    {
        private readonly DtmOperationExecutionType executionType;

        protected HartHardwareInformation(DeviceModelBase deviceModel, DtmOperationExecutionType executionType)
        {
            this.DeviceModel = deviceModel;
            this.executionType = executionType;
        }

        public DeviceModelBase DeviceModel { get; }

        /// <summary>The frame asks which device answers on the protocol.</summary>
        public DeviceScanInfo Scan(Guid protocolId)
        {
            var operation = new ManualDtmOperation<DeviceScanInfo>();
            this.DeviceModel.DtmComponent.DtmOperation.Run(this.executionType, operation, () => this.HardwareScan(operation, new DtmOperationCancellationToken(), protocolId, null));
            return operation.Result;
        }

        protected virtual void HardwareScan(ManualDtmOperation<DeviceScanInfo> operation, DtmOperationCancellationToken cancellationToken, Guid protocolId, ProgressCallback progressCallback)
        {
            var response = (HartTransactionResponse)this.DeviceModel.CommunicationProvider.SendRequests(new FdtList<TransactionRequest>(new HartTransactionRequest(0)))[0];
            var result = new DeviceScanInfo();
            if (response.ResponseCode == 0 && response.CommunicationData.Length > 7)
            {
                byte[] data = response.CommunicationData;
                result.DeviceIdentInfos.Add(new DeviceIdentInfo
                {
                    ManufacturerId = { Value = data[1].ToString(CultureInfo.InvariantCulture) },
                    DeviceTypeId = { Value = data[2].ToString(CultureInfo.InvariantCulture) },
                    SoftwareRevision = { Value = data[6].ToString(CultureInfo.InvariantCulture) },
                    HardwareRevision = { Value = (data[7] >> 3).ToString(CultureInfo.InvariantCulture) }
                });
            }

            operation.SetResult(result);
        }
    }
}
