// Stand-in for the FDT common components (Fdt.Dtm): base of the answers a DTM gives to a user interface request.
using System;
using System.Runtime.Serialization;

namespace Fdt.Dtm
{
    [DataContract]
    public class DtmResponseMessage
    {
        /// <summary>The invoke id of the request this answers.</summary>
        [DataMember]
        public Guid InvokeId { get; set; }
    }
}
