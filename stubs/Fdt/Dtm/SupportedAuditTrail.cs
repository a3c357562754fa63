// Stand-in for the FDT common components (Fdt.Dtm): which audit trail entries a DTM hands to the frame.
namespace Fdt.Dtm
{
    public enum SupportedAuditTrail
    {
        None
    }
}
