// Stand-in for the DTM framework (MmSoftware.DtmManager.DtmUiMessages): a user interface applies (or discards) the
// changes of a page.
using System;
using System.Runtime.Serialization;

namespace MmSoftware.DtmManager.DtmUiMessages
{
    [DataContract]
    public class ApplyChangesRequest : RequestBase
    {
        public ApplyChangesRequest(Guid invokeId) : base(invokeId)
        {
        }

        public string PageId { get; set; }

        /// <summary>True to apply the changes, false to discard them.</summary>
        public bool Apply { get; set; }
    }
}
