// Stand-in for the FDT common components (Fdt.Dtm.DataAccess): the data items a DTM exposes to the frame.
namespace Fdt.Dtm.DataAccess
{
    public class DataInfo
    {
        public FdtList<DataItem> DataItems { get; } = new FdtList<DataItem>();
    }
}
