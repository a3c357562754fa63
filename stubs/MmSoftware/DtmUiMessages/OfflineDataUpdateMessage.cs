// Stand-in for the DTM framework (MmSoftware.DtmManager.DtmUiMessages): event telling the user interfaces that
// the offline data changed and must be read again.
using System.Runtime.Serialization;
using Fdt.Dtm;

namespace MmSoftware.DtmManager.DtmUiMessages
{
    [DataContract]
    public class OfflineDataUpdateMessage : DtmEventMessage
    {
    }
}
