// Stand-in for the FDT common components (Fdt.Dtm.IO): the direction of a process signal.
namespace Fdt.Dtm.IO
{
    public enum SignalType
    {
        Input
    }
}
