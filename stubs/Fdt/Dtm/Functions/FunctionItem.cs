// Stand-in for the FDT common components (Fdt.Dtm.Functions): one function a DTM offers the frame.
namespace Fdt.Dtm.Functions
{
    public abstract class FunctionItem
    {
        protected FunctionItem(int functionId, string name)
        {
            this.FunctionId = functionId;
            this.Name = name;
        }

        public int FunctionId { get; }

        public string Name { get; }

        public string Descriptor { get; set; }
    }
}
