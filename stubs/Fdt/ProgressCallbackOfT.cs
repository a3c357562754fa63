// Stand-in for the FDT common components (Fdt): reports the progress of an operation together with the part of its
// result that is ready.
namespace Fdt
{
    public delegate void ProgressCallback<T>(ProgressInfo progressInfo, T partialResult);
}
