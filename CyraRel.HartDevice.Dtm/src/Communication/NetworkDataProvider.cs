/*
 * Supplies the default HART network data for this device. It holds one long-addressed device
 * address at polling address 0 for each of two FSK protocol IDs, and network data with the value 6
 * and the short polling range for two HART protocol IDs. Whatever NetworkData is passed in, its
 * protocol is always reported as the basic HART protocol.
 */
namespace CyraRel.HartDevice.Dtm.Communication
{
    using System;
    using System.Collections.Generic;

    using Fdt.Dtm.Network;
    using Fdt.Dtm.Network.Hart;
    using Fdt.Communication.Hart;

    using MmSoftware.DtmManager.FdtIntegration;
    using MmSoftware.DtmManager.Communication;
    using CyraRel.HartDevice.Dtm.Shared;

    internal class NetworkDataProvider : NetworkDataBase
    {
        #region Constructors

        public NetworkDataProvider(DeviceModelBase deviceModel)
            : base(deviceModel)
        {
        }

        #endregion

        #region Overrides of NetworkDataBase

        protected override Dictionary<Guid, AddressInfo> InitializeAddressInfo()
        {
            Dictionary<Guid, AddressInfo> dictionary = new Dictionary<Guid, AddressInfo>();

            // This single address object is passed to both protocol entries below.
            HartDeviceAddress defaultHartDeviceAddress = new HartDeviceAddress(0, "STag", "Long Tag", HartDeviceAddress.AddressingModeSelection.Long, new HartLongAddress());

            AddressInfo basicFskAddressInfo = new AddressInfo(Constants.HartBasicFskProtocolId);
            basicFskAddressInfo.DeviceAddresses = new Fdt.FdtList<DeviceAddress>(new DeviceAddress<HartDeviceAddress>(0, defaultHartDeviceAddress));
            // Dictionary.Add throws ArgumentException on a repeated key, so the two protocol IDs
            // must differ.
            dictionary.Add(basicFskAddressInfo.ProtocolId, basicFskAddressInfo);

            AddressInfo fskAddressInfo = new AddressInfo(Constants.HartFskProtocolId);
            fskAddressInfo.DeviceAddresses = new Fdt.FdtList<DeviceAddress>(new DeviceAddress<HartDeviceAddress>(0, defaultHartDeviceAddress));
            dictionary.Add(fskAddressInfo.ProtocolId, fskAddressInfo);

            return dictionary;
        }

        protected override Dictionary<Guid, NetworkDataInfo> InitializeNetworkDataInfo()
        {
            NetworkData<HartNetworkData> defaultNetworkData = new NetworkData<HartNetworkData>(
                0,
                new HartNetworkData(6, HartNetworkData.PollingAddressRangeSelection.ShortRange));

            return new Dictionary<Guid, NetworkDataInfo>
            {
                {Fdt.Hart.HartBasicInfo.ProtocolId, new NetworkDataInfo(Fdt.Hart.HartBasicInfo.ProtocolId,false)
                {
                    NetworkDataItems = new Fdt.FdtList<NetworkDataItem>(defaultNetworkData)
                }},
                {Fdt.Hart.HartFskInfo.ProtocolId, new NetworkDataInfo(Fdt.Hart.HartFskInfo.ProtocolId,false)
                {
                    NetworkDataItems = new Fdt.FdtList<NetworkDataItem>(defaultNetworkData)
                }},
            };
        }

        protected override Guid GetNetworkDataProtocolId(NetworkData networkData)
        {
            // Ignores the networkData argument and always returns the basic HART protocol ID.
            return Fdt.Hart.HartBasicInfo.ProtocolId;
        }

        #endregion
    }
}
