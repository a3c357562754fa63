// Stand-in for the FDT common components (Fdt.Frame.AuditTrail): one parameter with its value and unit, as
// written to the device and recorded in the frame's audit trail.
namespace Fdt.Frame.AuditTrail
{
    public class ParameterDescription
    {
        public ParameterDescription(string parameterId, string value)
            : this(parameterId, value, null)
        {
        }

        public ParameterDescription(string parameterId, string value, string unit)
        {
            this.ParameterId = parameterId;
            this.Value = value;
            this.Unit = unit;
        }

        public string ParameterId { get; }

        public string Value { get; }

        public string Unit { get; }

        /// <summary>The parameter's display name.</summary>
        public string Descriptor { get; set; }
    }
}
