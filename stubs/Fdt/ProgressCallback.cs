// Stand-in for the FDT common components (Fdt): reports the progress of an operation to its caller.
namespace Fdt
{
    public delegate void ProgressCallback(ProgressInfo progressInfo, object asyncState);
}
