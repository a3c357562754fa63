// Stand-in for the DTM framework (MmSoftware.DtmManager.DtmUiMessages): a page hands the DTM the value the user
// entered for one parameter (into the page's working copy offline, to the device online).
using System;
using System.Runtime.Serialization;

namespace MmSoftware.DtmManager.DtmUiMessages
{
    [DataContract]
    public class SetControlDataRequest : RequestBase
    {
        public SetControlDataRequest(Guid invokeId) : base(invokeId)
        {
        }

        /// <summary>The registered page the request comes from (its working copy); null for a page not registered.</summary>
        public string PageId { get; set; }

        public string ParameterId { get; set; }

        /// <summary>The value as the control holds it: text, flag, date, or the value of an enumeration entry.</summary>
        public object Value { get; set; }
    }
}
