// Stand-in for the DTM framework (MmSoftware.DtmManager.DtmUiMessages): a user interface announces a page, which
// gets its own working copy in the DTM.
using System;
using System.Runtime.Serialization;

namespace MmSoftware.DtmManager.DtmUiMessages
{
    [DataContract]
    public class RegisterPageRequest : RequestBase
    {
        public RegisterPageRequest(Guid invokeId) : base(invokeId)
        {
        }

        public string PageId { get; set; }
    }
}
