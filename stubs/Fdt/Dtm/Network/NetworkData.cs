// Stand-in for the FDT common components (Fdt.Dtm.Network): the network settings of a device at one address.
namespace Fdt.Dtm.Network
{
    public class NetworkData : NetworkDataItem
    {
        public NetworkData(int address)
        {
            this.Address = address;
        }

        public int Address { get; }
    }
}
