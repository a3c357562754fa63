// Stand-in for the DTM framework (MmSoftware.DtmManager.FdtIntegration): the base of a DTM's device model.
namespace MmSoftware.DtmManager.FdtIntegration
{
    public abstract class DeviceModelBase
    {
    }
}
