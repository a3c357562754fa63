// Stand-in for the FDT common components (Fdt.Dtm.Network): a device address with its protocol's own part.
namespace Fdt.Dtm.Network
{
    public class DeviceAddress<T> : DeviceAddress
    {
        public DeviceAddress(int address, T protocolSpecificDeviceAddress)
            : base(address)
        {
            this.ProtocolSpecificDeviceAddress = protocolSpecificDeviceAddress;
        }

        public T ProtocolSpecificDeviceAddress { get; }
    }
}
