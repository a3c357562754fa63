// Stand-in for the FDT common components (Fdt.Dtm.DataAccess): the frame sets the value of one data item.
namespace Fdt.Dtm.DataAccess
{
    public class WriteRequest
    {
        public WriteRequest(string id, object value)
        {
            this.Id = id;
            this.Value = value;
        }

        public string Id { get; }

        public object Value { get; }
    }
}
