// Stand-in for the FDT common components (Fdt): reports the progress of an operation to its caller.
namespace Fdt
{
    public delegate void ProgressCallback(ProgressInfo progressInfo, object asyncState);

    /// <summary>Reports progress together with the part of the result that is ready.</summary>
    public delegate void ProgressCallback<T>(ProgressInfo progressInfo, T partialResult);
}
