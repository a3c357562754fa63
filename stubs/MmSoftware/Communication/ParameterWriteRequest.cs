// Stand-in for the DTM framework (MmSoftware.DtmManager.Communication): a communication job writes this parameter to
// the device; the original value describes it for the audit trail.
using Fdt.Frame.AuditTrail;

namespace MmSoftware.DtmManager.Communication
{
    public class ParameterWriteRequest
    {
        public string ParameterId { get; set; }

        public ParameterDescription ParameterOriginalValue { get; set; }
    }
}
