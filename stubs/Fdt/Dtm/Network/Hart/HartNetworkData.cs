// Stand-in for the FDT common components (Fdt.Dtm.Network.Hart): the HART network settings of a device.
namespace Fdt.Dtm.Network.Hart
{
    public class HartNetworkData
    {
        public HartNetworkData(int pollingAddress, PollingAddressRangeSelection pollingAddressRange)
        {
            this.PollingAddress = pollingAddress;
            this.PollingAddressRange = pollingAddressRange;
        }

        public enum PollingAddressRangeSelection
        {
            ShortRange
        }

        public int PollingAddress { get; }

        public PollingAddressRangeSelection PollingAddressRange { get; }
    }
}
