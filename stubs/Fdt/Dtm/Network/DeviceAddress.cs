// Stand-in for the FDT common components (Fdt.Dtm.Network): the address of a device on its bus.
namespace Fdt.Dtm.Network
{
    public class DeviceAddress
    {
        public DeviceAddress(int address)
        {
            this.Address = address;
        }

        public int Address { get; }
    }
}
