/*
 * Carries an emergency code and its text as a DTM event message; both properties are marked
 * DataMember, so they are serialized with the contract.
 */
using System.Runtime.Serialization;

namespace CyraRel.HartDevice.Dtm.Shared.DtmUiMessage
{
    [DataContract]
    public class DtmEventEmergency : Fdt.Dtm.DtmEventMessage
    {
        [DataMember]
        public int EmergencyCode { get; set; }

        [DataMember]
        public string EmergencyMessage { get; set; }

        public DtmEventEmergency(int code, string message)
        {
            EmergencyCode = code;
            EmergencyMessage = message;
        }
    }
}
