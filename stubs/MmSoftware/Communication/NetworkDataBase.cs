// Stand-in for the DTM framework (MmSoftware.DtmManager.Communication): base of the DTM part that holds the device
// address and network data per protocol. The active protocols are those of the device type until the frame sets
// them; the frame may set a new device address.
using System;
using System.Collections.Generic;
using Fdt;
using Fdt.Dtm.Network;
using MmSoftware.DtmManager.FdtIntegration;

namespace MmSoftware.DtmManager.Communication
{
    public abstract class NetworkDataBase : INetworkData
    {
        private Dictionary<Guid, AddressInfo> addressInfos;
        private Dictionary<Guid, NetworkDataInfo> networkDataInfos;

        protected NetworkDataBase(DeviceModelBase deviceModel)
        {
            this.DeviceModel = deviceModel;
            var runtimeInformation = deviceModel.DtmComponent.RuntimeInformation;
            this.ActiveProtocols = new FdtList<BusCategory>(runtimeInformation.GetDeviceType(runtimeInformation.ActiveDeviceType).BusCategories);
        }

        public DeviceModelBase DeviceModel { get; }

        public FdtList<BusCategory> ActiveProtocols { get; set; }

        private Dictionary<Guid, AddressInfo> AddressInfos => this.addressInfos ?? (this.addressInfos = this.InitializeAddressInfo());

        private Dictionary<Guid, NetworkDataInfo> NetworkDataInfos => this.networkDataInfos ?? (this.networkDataInfos = this.InitializeNetworkDataInfo());

        public AddressInfo GetAddressInfo(Guid protocolId)
        {
            return this.AddressInfos.TryGetValue(protocolId, out var info) ? info : null;
        }

        /// <summary>The frame sets the device address of the protocol.</summary>
        public void SetAddressInfo(AddressInfo addressInfo)
        {
            this.AddressInfos[addressInfo.ProtocolId] = addressInfo;
        }

        /// <summary>The network data of the protocol, or null.</summary>
        public NetworkDataInfo GetNetworkDataInfo(Guid protocolId)
        {
            return this.NetworkDataInfos.TryGetValue(protocolId, out var info) ? info : null;
        }

        /// <summary>The protocol the DTM assigns to network data the frame hands it.</summary>
        public Guid GetProtocolId(NetworkData networkData)
        {
            return this.GetNetworkDataProtocolId(networkData);
        }

        protected abstract Dictionary<Guid, AddressInfo> InitializeAddressInfo();

        protected abstract Dictionary<Guid, NetworkDataInfo> InitializeNetworkDataInfo();

        protected abstract Guid GetNetworkDataProtocolId(NetworkData networkData);
    }
}
