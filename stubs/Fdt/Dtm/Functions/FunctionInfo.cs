// Stand-in for the FDT common components (Fdt.Dtm.Functions): the functions a DTM offers the frame, and the one
// the frame opens by default.
namespace Fdt.Dtm.Functions
{
    public class FunctionInfo
    {
        public FdtList<FunctionItem> FunctionItems { get; set; }

        public int DefaultFunctionId { get; set; }
    }
}
