// Stand-in for the DTM framework (MmSoftware.DtmManager.Communication): sends a list of transaction requests over the
// open connection, one after the other, reporting progress; the responses keep the order of the requests.
using System;
using Fdt;
using Fdt.Communication;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using MmSoftware.DtmManager.FdtIntegration;

namespace MmSoftware.DtmManager.Communication
{
    public class TransactionJob
    {
        private readonly CommunicationProviderBase communicationProvider;
        private readonly DtmComponent dtmComponent;
        private readonly DtmOperationExecutionType executionType;

        public TransactionJob(CommunicationProviderBase communicationProvider, DtmComponent dtmComponent, DtmOperationExecutionType executionType)
        {
            this.communicationProvider = communicationProvider;
            this.dtmComponent = dtmComponent;
            this.executionType = executionType;
        }

        public IAsyncResult BeginExecute(FdtList<TransactionRequest> requests, AsyncCallback callback, ProgressCallback progressCallback, object asyncState)
        {
            var operation = new ManualDtmOperation<FdtList<TransactionResponse>>(callback, asyncState);
            this.dtmComponent.DtmOperation.Run(this.executionType, operation, () =>
            {
                var responses = new FdtList<TransactionResponse>();
                for (int i = 0; i < requests.Count; i++)
                {
                    responses.AddRange(this.communicationProvider.SendRequests(new FdtList<TransactionRequest>(requests[i])));
                    progressCallback?.Invoke(new ProgressInfo((i + 1) * 100 / requests.Count), asyncState);
                }

                operation.SetResult(responses);
            });
            return operation;
        }

        /// <summary>Waits for the job; its responses, or the exception it ended with.</summary>
        public FdtList<TransactionResponse> EndExecute(IAsyncResult asyncResult)
        {
            return ((ManualDtmOperation<FdtList<TransactionResponse>>)asyncResult).Result;
        }
    }
}
