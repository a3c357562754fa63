// Stand-in for the DTM framework (MmSoftware.DtmManager.Communication): base of the DTM part that moves data between
// device and DTM: upload (read from device), download (write to device), device status and supported transfers.
// The frame starts an upload or download and waits for it; the DTM completes the operation when done.
using System;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using MmSoftware.DtmManager.FdtIntegration;
using MmSoftware.DtmManager.Globalization;

namespace MmSoftware.DtmManager.Communication
{
    public abstract class OnlineOperationBase
    {
        private readonly DtmOperationExecutionType executionType;
        private DtmOperationCancellationToken readToken;
        private DtmOperationCancellationToken writeToken;

        protected OnlineOperationBase(DeviceModelBase deviceModel, DtmOperationExecutionType executionType)
        {
            this.DeviceModel = deviceModel;
            this.executionType = executionType;
        }

        public DeviceModelBase DeviceModel { get; }

        public SupportedTransfer SupportedTransfers => this.GetSupportedTransfers();

        public IAsyncResult BeginReadDataFromDevice(ProgressCallback progressCallback, AsyncCallback callback, object asyncState)
        {
            var operation = new ManualDtmOperation(callback, asyncState);
            var token = this.readToken = new DtmOperationCancellationToken();
            this.DeviceModel.DtmComponent.DtmOperation.Run(this.executionType, operation, () => this.ReadDataFromDevice(operation, token, progressCallback));
            return operation;
        }

        /// <summary>Waits for the upload; throws the exception it ended with.</summary>
        public void EndReadDataFromDevice(IAsyncResult asyncResult)
        {
            ((ManualDtmOperation)asyncResult).Wait();
        }

        public virtual void CancelReadDataFromDevice(IAsyncResult asyncResult)
        {
            this.readToken?.Cancel();
        }

        public IAsyncResult BeginWriteDataToDevice(ProgressCallback progressCallback, AsyncCallback callback, object asyncState)
        {
            var operation = new ManualDtmOperation(callback, asyncState);
            var token = this.writeToken = new DtmOperationCancellationToken();
            this.DeviceModel.DtmComponent.DtmOperation.Run(this.executionType, operation, () => this.WriteDataToDevice(operation, token, progressCallback));
            return operation;
        }

        /// <summary>Waits for the download; throws the exception it ended with.</summary>
        public void EndWriteDataToDevice(IAsyncResult asyncResult)
        {
            ((ManualDtmOperation)asyncResult).Wait();
        }

        public virtual void CancelWriteDataToDevice(IAsyncResult asyncResult)
        {
            this.writeToken?.Cancel();
        }

        public DeviceStatus ReadDeviceStatus()
        {
            var operation = new ManualDtmOperation<DeviceStatus>();
            this.DeviceModel.DtmComponent.DtmOperation.Run(this.executionType, operation, () => this.ReadDeviceStatus(operation, null));
            return operation.Result;
        }

        /// <summary>A constant text, shown as it is.</summary>
        protected ResourceToken C(string constant)
        {
            return new ResourceToken(constant);
        }

        protected abstract void ReadDataFromDevice(ManualDtmOperation operation, DtmOperationCancellationToken token, ProgressCallback progressCallback);

        protected abstract void WriteDataToDevice(ManualDtmOperation operation, DtmOperationCancellationToken token, ProgressCallback progressCallback);

        protected abstract void ReadDeviceStatus(ManualDtmOperation<DeviceStatus> operation, ProgressCallback progressCallback);

        protected abstract SupportedTransfer GetSupportedTransfers();
    }
}
