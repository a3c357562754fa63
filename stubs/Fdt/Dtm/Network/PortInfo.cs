// Stand-in for the FDT common components (Fdt.Dtm.Network): the communication ports of a device.
namespace Fdt.Dtm.Network
{
    public class PortInfo
    {
        public PortInfo(FdtList<Port> ports)
        {
            this.Ports = ports;
        }

        public FdtList<Port> Ports { get; }
    }
}
