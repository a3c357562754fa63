// Stand-in for the DTM framework (MmSoftware.DtmManager.DtmUiMessages): base of the requests a page sends to
// the DTM's user interface message handlers.
using System;
using System.Runtime.Serialization;
using Fdt.Dtm;

namespace MmSoftware.DtmManager.DtmUiMessages
{
    [DataContract]
    public class RequestBase : DtmRequestMessage
    {
        /// <param name="invokeId">The sending page's invoke id; the response carries it back.</param>
        public RequestBase(Guid invokeId)
        {
            this.InvokeId = invokeId;
        }
    }
}
