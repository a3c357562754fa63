// Stand-in for the FDT common components (Fdt.Dtm.Network): one item of a DTM's network data.
namespace Fdt.Dtm.Network
{
    public abstract class NetworkDataItem
    {
    }
}
