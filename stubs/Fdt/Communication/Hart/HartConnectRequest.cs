// Stand-in for the FDT common components (Fdt.Communication.Hart): connects to the HART device at an address.
using System;
using Fdt.Dtm.Network.Hart;

namespace Fdt.Communication.Hart
{
    public class HartConnectRequest : ConnectRequest
    {
        public HartConnectRequest(Guid protocolId, string systemTag, HartDeviceAddress deviceAddress)
            : base(protocolId)
        {
            this.DeviceAddress = deviceAddress;
        }

        public HartDeviceAddress DeviceAddress { get; }
    }
}
