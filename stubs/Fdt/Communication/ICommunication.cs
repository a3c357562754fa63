// Stand-in for the FDT common components (Fdt.Communication): the communication channel a frame gives a DTM: it
// connects to the device, carries transactions in order, and disconnects.
using System;

namespace Fdt.Communication
{
    public interface ICommunication
    {
        /// <summary>Connects and returns the reference of the new connection; throws when no device answers.</summary>
        Guid Connect(ConnectRequest request);

        void Disconnect(DisconnectRequest request);

        /// <summary>Sends the requests in order and returns one response per request, in the same order.</summary>
        FdtList<TransactionResponse> Transaction(Guid communicationReference, FdtList<TransactionRequest> requests);
    }
}
