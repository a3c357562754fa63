// Stand-in for the FDT common components (Fdt.Dtm.Network): the network side of a DTM: the protocols it is
// connected through and the device address for each.
using System;

namespace Fdt.Dtm.Network
{
    public interface INetworkData
    {
        FdtList<BusCategory> ActiveProtocols { get; }

        /// <summary>The addresses for the protocol, or null.</summary>
        AddressInfo GetAddressInfo(Guid protocolId);
    }
}
