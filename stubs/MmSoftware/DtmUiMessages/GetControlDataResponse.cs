// Stand-in for the DTM framework (MmSoftware.DtmManager.DtmUiMessages): the values the DTM found for a
// GetControlDataRequest, by parameter.
using System.Collections.Generic;
using System.Runtime.Serialization;
using Fdt.Dtm;

namespace MmSoftware.DtmManager.DtmUiMessages
{
    [DataContract]
    public class GetControlDataResponse : DtmResponseMessage
    {
        public Dictionary<ParameterLookingInfo, ParameterUiInfo> ParameterInfos { get; private set; } = new Dictionary<ParameterLookingInfo, ParameterUiInfo>();

        /// <summary>A copy with its own dictionary over the same entries.</summary>
        public object Clone()
        {
            var copy = (GetControlDataResponse)this.MemberwiseClone();
            copy.ParameterInfos = new Dictionary<ParameterLookingInfo, ParameterUiInfo>(this.ParameterInfos);
            return copy;
        }
    }
}
