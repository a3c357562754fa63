// Stand-in for the FDT common components (Fdt.Dtm.Network): network settings with the protocol's own part.
namespace Fdt.Dtm.Network
{
    public class NetworkData<T> : NetworkData
    {
        public NetworkData(int address, T protocolSpecificNetworkData)
            : base(address)
        {
            this.ProtocolSpecificNetworkData = protocolSpecificNetworkData;
        }

        public T ProtocolSpecificNetworkData { get; }
    }
}
