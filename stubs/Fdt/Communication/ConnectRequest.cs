// Stand-in for the FDT common components (Fdt.Communication): asks the channel for a connection to a device.
using System;

namespace Fdt.Communication
{
    public abstract class ConnectRequest
    {
        protected ConnectRequest(Guid protocolId)
        {
            this.ProtocolId = protocolId;
        }

        public Guid ProtocolId { get; }
    }
}
