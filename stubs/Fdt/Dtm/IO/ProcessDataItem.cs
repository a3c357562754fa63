// Stand-in for the FDT common components (Fdt.Dtm.IO): one item of a device's process data.
namespace Fdt.Dtm.IO
{
    public abstract class ProcessDataItem
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}
