// Stand-in for the FDT common components (Fdt.Dtm.DataAccess): one data item a DTM exposes: its id, label and
// unit, and whether the frame may write it.
namespace Fdt.Dtm.DataAccess
{
    public class DataItem
    {
        public string Id { get; set; }

        public string Label { get; set; }

        public string Unit { get; set; }

        public bool IsWritable { get; set; }
    }
}
