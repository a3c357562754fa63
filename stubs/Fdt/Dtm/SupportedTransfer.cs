// Stand-in for the FDT common components (Fdt.Dtm): which transfers between device and DTM the DTM offers.
namespace Fdt.Dtm
{
    public enum SupportedTransfer
    {
        Mixed
    }
}
