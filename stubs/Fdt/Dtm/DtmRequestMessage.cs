// Stand-in for the FDT common components (Fdt.Dtm): base of the requests a DTM user interface sends to its DTM.
using System;
using System.Runtime.Serialization;

namespace Fdt.Dtm
{
    [DataContract]
    public class DtmRequestMessage
    {
        /// <summary>Ties the request to the page or user interface that sent it.</summary>
        [DataMember]
        public Guid InvokeId { get; set; }
    }
}
