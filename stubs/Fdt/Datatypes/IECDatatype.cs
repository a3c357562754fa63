// Stand-in for the FDT common components (Fdt.Datatypes): the IEC 61131 data type of a process signal.
namespace Fdt.Datatypes
{
    public enum IECDatatype
    {
        FLOAT32
    }
}
