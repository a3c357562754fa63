// Stand-in for the FDT common components (Fdt): a protocol a device type speaks, named by its protocol id.
using System;

namespace Fdt
{
    public class BusCategory
    {
        public BusCategory(Guid protocolId)
        {
            this.ProtocolId = protocolId;
        }

        public Guid ProtocolId { get; }
    }
}
