using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Dtm;
using Frame;
using MmSoftware.DtmManager.FdtIntegration;
using MmSoftware.DtmManager.Parameter.Interfaces.Base;
using MmSoftware.DtmManager.Parameter.Types;
using Xunit;

// The DTM publishes its command set and preferences through statics, so the tests do not run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CyraRel.HartDevice.Dtm.Tests
{
    /// <summary>
    /// The DTM as a frame starts it: the framework creates DeviceModel for one device type, and the frame's channel
    /// holds a stand-in transmitter with the identity of that device type.
    /// </summary>
    internal sealed class TestDtm
    {
        public TestDtm(string deviceType)
        {
            this.Component = new DtmComponent(typeof(DeviceModel).Assembly);
            this.Component.Functions.UiFunctionEventSent += e => this.Events.Add(e);
            this.Component.InitializeDtm(deviceType, "TEST-TAG");
            this.Channel = new HartChannel(this.NewTransmitter(deviceType));
            this.Component.CommunicationChannel = this.Channel;
        }

        public DtmComponent Component { get; }

        public DeviceModelBase Model => this.Component.DeviceModel;

        public HartChannel Channel { get; }

        public List<DtmEventMessage> Events { get; } = new List<DtmEventMessage>();

        /// <summary>A transmitter with the identity of the device type, changed as <paramref name="change"/> says.</summary>
        public Transmitter NewTransmitter(string deviceType, Action<IDictionary<string, string>> change = null)
        {
            DeviceTypeConfiguration identity = new DtmComponent(typeof(DeviceModel).Assembly).DeviceTypes.Single(t => t.Identity.Id == deviceType);
            change?.Invoke(identity.Attributes);
            return new Transmitter(identity, this.Model.GetBusMapping(Fdt.Hart.HartBasicInfo.ProtocolId).Commands);
        }

        public DeviceTypeCheckResult Connect() => this.Model.CommunicationProvider.Connect();

        public void Upload() => this.Model.OnlineOperations.EndReadDataFromDevice(this.Model.OnlineOperations.BeginReadDataFromDevice(null, null, null));

        public void Download() => this.Model.OnlineOperations.EndWriteDataToDevice(this.Model.OnlineOperations.BeginWriteDataToDevice(null, null, null));

        public object Offline(string id) => ((IValueProperties)this.Model.OfflineDataset.ParameterAccess.GetParameter(id)).GetValue();

        public void SetOffline(string id, object value) => ((IValueProperties)this.Model.OfflineDataset.ParameterAccess.GetParameter(id)).SetValue(value);

        public object Online(string id) => ((IValueProperties)this.Model.OnlineDataset.ParameterAccess.GetParameter(id)).GetValue();

        public bool Editable(string id) => ((IBaseProperties)this.Model.OfflineDataset.ParameterAccess.GetParameter(id)).IsEditable;
    }
}
