// Stand-in for the DTM framework (MmSoftware.DtmManager.DtmUiMessages): the changes were applied or discarded.
using System.Runtime.Serialization;
using Fdt.Dtm;

namespace MmSoftware.DtmManager.DtmUiMessages
{
    [DataContract]
    public class ApplyChangesResponse : DtmResponseMessage
    {
        public bool Apply { get; set; }
    }
}
