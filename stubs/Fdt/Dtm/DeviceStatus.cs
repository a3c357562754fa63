// Stand-in for the FDT common components (Fdt.Dtm): the state of the device as its DTM reports it.
namespace Fdt.Dtm
{
    public class DeviceStatus
    {
        public DeviceStatus(StatusFlag flag)
        {
            this.Flag = flag;
        }

        public StatusFlag Flag { get; }
    }
}
