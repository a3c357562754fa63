// Stand-in for the FDT common components (Fdt.Dtm): whether the connected device is of the DTM's device type.
namespace Fdt.Dtm
{
    public enum DeviceTypeCheckResult
    {
        Unknown,
        Matched
    }
}
