// Stand-in for the FDT common components (Fdt.Dtm): base of the events a DTM raises towards its user interfaces.
using System.Runtime.Serialization;

namespace Fdt.Dtm
{
    [DataContract]
    public class DtmEventMessage
    {
    }
}
