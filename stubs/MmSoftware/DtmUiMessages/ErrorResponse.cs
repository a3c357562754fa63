// Stand-in for the DTM framework (MmSoftware.DtmManager.DtmUiMessages): the DTM could not answer a request.
using System.Runtime.Serialization;
using Fdt.Dtm;

namespace MmSoftware.DtmManager.DtmUiMessages
{
    [DataContract]
    public class ErrorResponse : DtmResponseMessage
    {
        public ErrorResponse(string message)
        {
            this.Message = message;
        }

        public string Message { get; }
    }
}
