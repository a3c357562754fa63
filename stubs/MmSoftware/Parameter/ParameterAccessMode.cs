// Stand-in for the DTM framework (MmSoftware.DtmManager.Parameter): property ids named by how a rule reads them:
// a rule's source is read through its value (17) and its target is updated through its unit (3).
namespace MmSoftware.DtmManager.Parameter
{
    public enum ParameterAccessMode : ushort
    {
        onlyLiveUpdated = 3,
        read = 17,
    }
}
