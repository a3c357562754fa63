// Stand-in for the FDT common components (Fdt.Dtm.Network): the device addresses of one protocol.
using System;

namespace Fdt.Dtm.Network
{
    public class AddressInfo
    {
        public AddressInfo(Guid protocolId)
        {
            this.ProtocolId = protocolId;
        }

        public Guid ProtocolId { get; }

        public FdtList<DeviceAddress> DeviceAddresses { get; set; }
    }
}
