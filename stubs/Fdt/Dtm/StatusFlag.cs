// Stand-in for the FDT common components (Fdt.Dtm): the status flag of a device status.
namespace Fdt.Dtm
{
    public enum StatusFlag
    {
        NoFlag
    }
}
