// Stand-in for the FDT common components (Fdt.Dtm.Network.Hart): the unique long address of a HART device; empty
// until the device is known.
namespace Fdt.Dtm.Network.Hart
{
    public class HartLongAddress
    {
    }
}
