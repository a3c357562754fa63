// Stand-in for the FDT common components (Fdt.Dtm.Network): the network data of one protocol.
using System;

namespace Fdt.Dtm.Network
{
    public class NetworkDataInfo
    {
        public NetworkDataInfo(Guid protocolId, bool isReadOnly)
        {
            this.ProtocolId = protocolId;
            this.IsReadOnly = isReadOnly;
        }

        public Guid ProtocolId { get; }

        public bool IsReadOnly { get; }

        public FdtList<NetworkDataItem> NetworkDataItems { get; set; }
    }
}
