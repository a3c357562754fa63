// Stand-in for the FDT common components (Fdt.Dtm.DataAccess): the answer for one data item: its value, or why
// it could not be read or written.
namespace Fdt.Dtm.DataAccess
{
    public class ResponseInfo
    {
        public string Id { get; set; }

        public object Value { get; set; }

        public bool Success { get; set; }

        public string Message { get; set; }
    }
}
