// Stand-in for the DTM framework (MmSoftware.DtmManager.Communication): base of the DTM part that connects to the
// device through the frame's channel, checks the device type, carries transactions and disconnects.
using System;
using System.Threading.Tasks;
using Fdt;
using Fdt.Communication;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using MmSoftware.DtmManager.FdtIntegration;

namespace MmSoftware.DtmManager.Communication
{
    public abstract class CommunicationProviderBase
    {
        private Guid communicationReference;
        private bool online;

        protected CommunicationProviderBase(DeviceModelBase deviceModel)
        {
            this.DeviceModel = deviceModel;
        }

        public DeviceModelBase DeviceModel { get; }

        /// <summary>The protocol of the open connection.</summary>
        public Guid ProtocolId { get; private set; }

        private ICommunication Channel => this.DeviceModel.DtmComponent.CommunicationChannel ?? throw new FdtOperationFailedException("The frame gave no communication channel.");

        public bool IsDtmOnline()
        {
            return this.online;
        }

        /// <summary>Connects to the device and checks its type; the connection stays open whatever the check says.</summary>
        public DeviceTypeCheckResult Connect()
        {
            ConnectRequest request = this.CreateConnectRequest();
            Guid reference = this.Channel.Connect(request);
            var operation = new ManualDtmOperation<DeviceTypeCheckResult>();
            this.DeviceModel.DtmComponent.DtmOperation.Run(DtmOperationExecutionType.Synchronous, operation, () => this.CheckDeviceType(operation, reference));
            try
            {
                DeviceTypeCheckResult result = operation.Result;
                this.communicationReference = reference;
                this.ProtocolId = request.ProtocolId;
                this.online = true;
                return result;
            }
            catch
            {
                this.Channel.Disconnect(this.CreateDisconnectRequest(reference));
                throw;
            }
        }

        public void Disconnect()
        {
            this.online = false;
            this.Channel.Disconnect(this.CreateDisconnectRequest(this.communicationReference));
        }

        /// <summary>Sends the requests over the open connection; one response per request, in order.</summary>
        internal FdtList<TransactionResponse> SendRequests(FdtList<TransactionRequest> requests)
        {
            if (!this.online)
            {
                throw new FdtOperationFailedException("The DTM is not online.");
            }

            return this.Channel.Transaction(this.communicationReference, requests);
        }

        protected abstract ConnectRequest CreateConnectRequest();

        protected abstract DisconnectRequest CreateDisconnectRequest(Guid communicationReference);

        protected abstract void CheckDeviceType(ManualDtmOperation<DeviceTypeCheckResult> operation, Guid communicationReference);

        /// <summary>Starts sending the requests on the connection; several may be under way at once.</summary>
        protected IAsyncResult BeginCommunicationRequest(FdtList<TransactionRequest> requests, Guid communicationReference, AsyncCallback callback, ProgressCallback progressCallback, object asyncState)
        {
            Task<FdtList<TransactionResponse>> task = Task.Factory.StartNew(state => this.Channel.Transaction(communicationReference, requests), asyncState);
            if (callback != null)
            {
                task.ContinueWith(t => callback(t));
            }

            return task;
        }

        /// <summary>Waits for the responses; throws what the channel threw.</summary>
        protected FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult)
        {
            return ((Task<FdtList<TransactionResponse>>)asyncResult).GetAwaiter().GetResult();
        }
    }
}
