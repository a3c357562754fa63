// Stand-in for the DTM framework (MmSoftware.DtmManager.DtmUiMessages): a page asks for the values of its
// parameter controls from one data source.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MmSoftware.DtmManager.ParameterExposure;

namespace MmSoftware.DtmManager.DtmUiMessages
{
    [DataContract]
    public class GetControlDataRequest : RequestBase
    {
        public GetControlDataRequest(Guid invokeId) : base(invokeId)
        {
        }

        /// <summary>The registered page the request comes from (its working copy); null for a page not registered.</summary>
        public string PageId { get; set; }

        public DataSource DataSource { get; set; }

        public List<ParameterLookingInfo> ParameterLookings { get; } = new List<ParameterLookingInfo>();
    }
}
