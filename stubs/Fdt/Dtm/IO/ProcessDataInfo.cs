// Stand-in for the FDT common components (Fdt.Dtm.IO): the process data (signals) a device offers over one
// protocol.
namespace Fdt.Dtm.IO
{
    public class ProcessDataInfo
    {
        public FdtList<ProcessDataItem> ProcessDataItems { get; set; }
    }
}
