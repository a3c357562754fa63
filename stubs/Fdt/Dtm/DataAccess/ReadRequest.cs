// Stand-in for the FDT common components (Fdt.Dtm.DataAccess): the frame asks for the value of one data item.
namespace Fdt.Dtm.DataAccess
{
    public class ReadRequest
    {
        public ReadRequest(string id)
        {
            this.Id = id;
        }

        public string Id { get; }
    }
}
