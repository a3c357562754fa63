// Stand-in for the frame's HART communication channel: it connects the DTM with the transmitter at the requested
// poll address and carries the DTM's transactions to it, one at a time.
using System;
using Fdt;
using Fdt.Communication;
using Fdt.Communication.Hart;

namespace Frame
{
    public class HartChannel : ICommunication
    {
        private Guid connection;

        public HartChannel(Transmitter transmitter)
        {
            this.Transmitter = transmitter;
        }

        /// <summary>The device on the line; the frame may put another one there.</summary>
        public Transmitter Transmitter { get; set; }

        public Guid Connect(ConnectRequest request)
        {
            int pollAddress = ((HartConnectRequest)request).DeviceAddress.PollAddress;
            if (pollAddress != this.Transmitter.PollAddress)
            {
                throw new FdtOperationFailedException("No device answers at poll address " + pollAddress + ".");
            }

            this.connection = Guid.NewGuid();
            return this.connection;
        }

        public void Disconnect(DisconnectRequest request)
        {
            this.connection = Guid.Empty;
        }

        public FdtList<TransactionResponse> Transaction(Guid communicationReference, FdtList<TransactionRequest> requests)
        {
            if (communicationReference != this.connection || this.connection == Guid.Empty)
            {
                throw new FdtOperationFailedException("The connection is closed.");
            }

            var responses = new FdtList<TransactionResponse>();
            lock (this)
            {
                requests.ForEach(r => responses.Add(this.Transmitter.Answer((HartTransactionRequest)r)));
            }

            return responses;
        }
    }
}
