// Stand-in for the FDT common components (Fdt.Dtm): the devices a hardware scan found, by their identity.
namespace Fdt.Dtm
{
    public class DeviceScanInfo
    {
        public FdtList<DeviceIdentInfo> DeviceIdentInfos { get; } = new FdtList<DeviceIdentInfo>();
    }
}
