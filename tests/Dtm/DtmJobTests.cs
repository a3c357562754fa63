/*
 * Runs the DTM's jobs as the framework reaches them through DeviceModel, with one fresh TestDtm
 * per test. The jobs covered are listing device types, the datasets and functions at start,
 * instance data, connecting, upload and download, validation logging, network, process and port
 * data, the hardware scan and the report. Transfer tests set a value, send it one way, overwrite
 * it locally and bring it back, so the assert shows the transfer and not a leftover.
 * PatchingChannel from DeviceTypeCheckTests injects a failure into one command's responses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyraRel.HartDevice.Dtm.Configuration;
using CyraRel.SharedLib.Dtm;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.DataAccess;
using Fdt.Dtm.Functions;
using Fdt.Dtm.IO;
using Fdt.Dtm.IO.Hart;
using Fdt.Dtm.Network;
using Fdt.Dtm.Network.Hart;
using Fdt.Hart;
using MmSoftware.DtmManager.Communication.Hart;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Parameter.Interfaces.Base;
using Xunit;

namespace CyraRel.HartDevice.Dtm.Tests
{
    /// <summary>
    /// The jobs of the DTM's start, through DeviceModel as the framework creates it, against the stand-in transmitter.
    /// </summary>
    public class DtmJobTests
    {
        /// <summary>
        /// Twelve type names, each wrapped in its own one-element row, because MemberData passes
        /// each array as one test's arguments. The count matches the twelve DeviceTypes the
        /// component lists.
        /// </summary>
        public static readonly object[][] AllTypes =
            new[] { "Msp1", "Mpc3", "Mpc5", "Mpt2", "Mpt3", "Mpt5", "Mpt7", "Mpt8", "Mpt9", "Mpt10", "Mpt9Sil", "Mpt10Sil" }.Select(t => new object[] { t }).ToArray();

        [Fact]
        public void DeviceTypesAreListedWithTheirElectronicsTypes()
        {
            var dtm = new TestDtm("Mpc5");

            Assert.Equal(12, dtm.Component.DeviceTypes.Count);
            // Each listed type's id is what GetDtmElectrnicType returns for its name. A display
            // name such as Mpt9 SAFETY maps to Mpt9Sil, and an unknown name maps to the empty
            // string.
            Assert.All(dtm.Component.DeviceTypes, t => Assert.Equal(t.Identity.Id, DeviceCasing.GetDtmElectrnicType(t.Identity.Name)));
            Assert.Equal("Mpt9Sil", DeviceCasing.GetDtmElectrnicType("Mpt9 SAFETY"));
            Assert.Equal(string.Empty, DeviceCasing.GetDtmElectrnicType("no such device"));
        }

        [Theory]
        [MemberData(nameof(AllTypes))]
        public void EachTypeStartsWithItsDatasetsAndFunctions(string type)
        {
            var dtm = new TestDtm(type);

            // Before any connect, function 5 is enabled and is the default, and function 6 is
            // disabled. The connect test shows 6 turning on once the device type matches.
            FunctionInfo info = dtm.Model.GetFunctionInfo();
            var functions = info.FunctionItems.Cast<UiFunction>().ToList();
            Assert.Equal(new[] { 5, 6 }, functions.Select(f => f.FunctionId));
            Assert.True(functions[0].State);
            Assert.False(functions[1].State);
            Assert.Equal(5, info.DefaultFunctionId);
            Assert.Equal(SupportedAuditTrail.None, dtm.Model.SupportedAuditTrail);
            Assert.True(dtm.Model.OfflineDataset.ParameterAccess.AllParameters.Count() > 100);
            Assert.NotNull(dtm.Model.OnlineDataset.ParameterAccess.GetParameter("PollAddress"));
            // The root path is the directory holding the DeviceModel assembly, and the temp path
            // ends in the DTM's name.
            Assert.Equal(Path.GetDirectoryName(typeof(DeviceModel).Assembly.Location), Preferences.DtmsRootPath);
            Assert.EndsWith("CyraRel.HartDevice.Dtm", Preferences.DtmsTempPath);
        }

        [Fact]
        public void OfflineDataIsReadAndWrittenThroughInstanceDataAndSaved()
        {
            var dtm = new TestDtm("Mpt5");

            // The write converts each string to its parameter's type, so DampingValue reads back
            // as the float 2.5. SoftwareRevision is refused, which gives false as the third
            // success.
            FdtList<ResponseInfo> written = dtm.Model.InstanceData.Write(new FdtList<WriteRequest>(new WriteRequest("Message", "HELLO"), new WriteRequest("DampingValue", "2.5"), new WriteRequest("SoftwareRevision", "9")));
            FdtList<ResponseInfo> read = dtm.Model.InstanceData.Read(new FdtList<ReadRequest>(new ReadRequest("Message"), new ReadRequest("DampingValue")));

            Assert.Equal(new[] { true, true, false }, written.Select(r => r.Success));
            Assert.Equal(new object[] { "HELLO", 2.5f }, read.Select(r => r.Value));
            // A successful write also reaches the component's saved dataset without a separate
            // save call.
            Assert.Equal("HELLO", dtm.Component.SavedDataset["Message"]);
            Assert.Contains(dtm.Model.InstanceData.GetDataInfo().DataItems, i => i.Id == "Message" && i.IsWritable);
        }

        [Theory]
        [InlineData("Mpc3", "Mpt5")]
        [InlineData("Mpc5", "Msp1")]
        [InlineData("Mpt5", "Mpt2")]
        [InlineData("Mpt10Sil", "Mpt9")]
        [InlineData("Msp1", "Mpc3")]
        public void ConnectMatchesItsOwnDeviceTypeOnly(string type, string otherType)
        {
            // A transmitter of another type must give Unknown. The DTM is then disconnected and
            // reconnected to the right type; the pairs include Mpt10Sil against Mpt9 and Mpt5
            // against Mpt2.
            var dtm = new TestDtm(type);
            dtm.Channel.Transmitter = dtm.NewTransmitter(otherType);
            Assert.Equal(DeviceTypeCheckResult.Unknown, dtm.Connect());
            dtm.Model.CommunicationProvider.Disconnect();

            dtm.Channel.Transmitter = dtm.NewTransmitter(type);
            Assert.Equal(DeviceTypeCheckResult.Matched, dtm.Connect());
            // Once matched, the DTM is online and function 6 is enabled and becomes the default.
            // After Disconnect, both revert.
            Assert.True(dtm.Model.CommunicationProvider.IsDtmOnline());
            Assert.True(dtm.Model.GetFunctionInfo().FunctionItems.Cast<UiFunction>().Single(f => f.FunctionId == 6).State);
            Assert.Equal(6, dtm.Model.GetFunctionInfo().DefaultFunctionId);

            dtm.Model.CommunicationProvider.Disconnect();
            Assert.False(dtm.Model.CommunicationProvider.IsDtmOnline());
            Assert.False(dtm.Model.GetFunctionInfo().FunctionItems.Cast<UiFunction>().Single(f => f.FunctionId == 6).State);
        }

        [Theory]
        [InlineData("Mpc3")]
        [InlineData("Mpc5")]
        [InlineData("Mpt5")]
        [InlineData("Mpt10Sil")]
        [InlineData("Msp1")]
        public void UploadTakesTheDeviceValuesAndDownloadWritesTheOfflineValues(string type)
        {
            var dtm = new TestDtm(type);
            dtm.Connect();
            // DeviceData writes go to the device, so only the upload can put FROM DEVICE into the
            // offline and saved datasets.
            dtm.Model.DeviceData.Write(new FdtList<WriteRequest>(new WriteRequest("Message", "FROM DEVICE")));

            dtm.Upload();
            Assert.Equal("FROM DEVICE", dtm.Offline("Message"));
            Assert.Contains(dtm.Events, e => e is OfflineDataUpdateMessage);
            Assert.Equal("FROM DEVICE", dtm.Component.SavedDataset["Message"]);

            dtm.SetOffline("Message", "TO DEVICE");
            dtm.SetOffline("DampingValue", 1.5f);
            dtm.Download();
            // Overwriting locally before the second upload proves that Download sent TO DEVICE and
            // 1.5, because the upload replaces LOCAL with the device's value.
            dtm.SetOffline("Message", "LOCAL");
            dtm.Upload();
            Assert.Equal("TO DEVICE", dtm.Offline("Message"));
            Assert.Equal(1.5f, dtm.Offline("DampingValue"));
            Assert.Equal("TO DEVICE", dtm.Model.DeviceData.Read(new FdtList<ReadRequest>(new ReadRequest("Message")))[0].Value);
        }

        [Fact]
        public void AnUploadWhoseLinearisationReadFailsFails()
        {
            var dtm = new TestDtm("Mpc3");
            // Every command 136 response throws. The IOException's message surfaces through Upload
            // as the message of an InvalidOperationException.
            dtm.Component.CommunicationChannel = new DeviceTypeCheckTests.PatchingChannel(dtm.Channel, 136, data => throw new IOException("no answer"));
            dtm.Connect();

            Assert.Equal("no answer", Assert.Throws<InvalidOperationException>(() => dtm.Upload()).Message);
        }

        /// <summary>MPT writes these through commands typed Command (144) and typed Read but sending data (132).</summary>
        [Fact]
        public void EachParameterIsWrittenByTheCommandThatSendsItAndReadBack()
        {
            var dtm = new TestDtm("Mpt5");
            dtm.Connect();
            // Download, zero both values locally, then upload, so the originals can only come back
            // from the device.
            dtm.SetOffline("BiasChan0", 1.25f);
            dtm.SetOffline("LcdMeterDisplayReadedConst", 3u);
            dtm.Download();
            dtm.SetOffline("BiasChan0", 0f);
            dtm.SetOffline("LcdMeterDisplayReadedConst", 0u);
            dtm.Upload();

            Assert.Equal(1.25f, dtm.Offline("BiasChan0"));
            Assert.Equal(3u, dtm.Offline("LcdMeterDisplayReadedConst"));
        }

        /// <summary>
        /// A command that sends parameter data reads only where its kind is Read: MPT's 220 (ReadWrite) would trim the
        /// sensor each time the trim wizard reads its trim point.
        /// </summary>
        [Fact]
        public void AReadSendsNoParameterDataUnlessItsCommandIsARead()
        {
            var mapping = new TestDtm("Mpt5").Model.GetBusMapping(HartBasicInfo.ProtocolId);

            // For every parameter that any command returns, take the command the mapping reads it
            // with. Parameters with no read command drop out.
            var readers = mapping.Commands.SelectMany(c => c.ResponseData.OfType<HartParameterCommandData>()).Select(f => mapping.GetReadCommand(f.ParameterId)).Where(c => c != null);
            // A read command must be of type Read or send no parameter data in its request. The
            // command's type name labels a failing case.
            Assert.All(readers, c => Assert.True(c.CommandType == CommandType.Read || !c.RequestData.OfType<HartParameterCommandData>().Any(), c.GetType().Name));
            // The trim point input has no read command at all.
            Assert.Null(mapping.GetReadCommand("SensorLowerTrimPointInput1"));
        }

        /// <summary>A blank device holds 0 as the start point, below the DTM's limit of 0.2.</summary>
        [Fact]
        public void ADeviceValueOutsideTheLimitsIsRefusedAndListed()
        {
            var dtm = new TestDtm("Mpc5");
            var logs = new List<string>();
            // The handler is subscribed before Connect so that the validation message written
            // during Upload is caught.
            dtm.Component.Logger.Logged += logs.Add;
            dtm.Connect();
            dtm.Upload();

            // The device's 0 is marked invalid on the online parameter, and the offline value
            // keeps 0.2 instead of taking 0.
            Assert.False(((IBaseProperties)dtm.Model.OnlineDataset.ParameterAccess.GetParameter("StartPointRad")).IsValid);
            Assert.Equal(0.2f, dtm.Offline("StartPointRad"));
            Assert.Contains(logs, l => l.Contains("Validation: StartPointRad - The value 0 is outside the limits 0.2 to "));
        }

        [Fact]
        public void UploadTakesThePollAddressFromTheNetworkData()
        {
            var dtm = new TestDtm("Mpc5");
            dtm.Connect();
            // Download 3 as the poll address, then, while offline, set each active protocol's
            // address info to address 3.
            dtm.SetOffline("PollAddress", 3u);
            dtm.Download();
            dtm.Model.CommunicationProvider.Disconnect();
            foreach (BusCategory protocol in dtm.Model.NetworkData.ActiveProtocols)
            {
                dtm.Model.NetworkData.SetAddressInfo(new AddressInfo(protocol.ProtocolId)
                {
                    DeviceAddresses = new FdtList<DeviceAddress>(new DeviceAddress<HartDeviceAddress>(3, new HartDeviceAddress(3, "T", "TAG", HartDeviceAddress.AddressingModeSelection.Long, new HartLongAddress())))
                });
            }

            // The upload replaces the offline 0 with 3, and the transmitter's own poll address is
            // 3 from the earlier download.
            dtm.SetOffline("PollAddress", 0u);
            dtm.Connect();
            dtm.Upload();

            Assert.Equal(3, dtm.Channel.Transmitter.PollAddress);
            Assert.Equal(3u, dtm.Offline("PollAddress"));
            Assert.Equal(3u, dtm.Online("PollAddress"));
        }

        [Fact]
        public void DeviceStatusAndSupportedTransfers()
        {
            var dtm = new TestDtm("Mpt10Sil");
            dtm.Connect();

            // A freshly connected Mpt10Sil reports no status flag, and the DTM supports mixed
            // transfers.
            Assert.Equal(StatusFlag.NoFlag, dtm.Model.OnlineOperations.ReadDeviceStatus().Flag);
            Assert.Equal(SupportedTransfer.Mixed, dtm.Model.OnlineOperations.SupportedTransfers);
        }

        [Fact]
        public void NetworkDataProcessDataAndPorts()
        {
            var dtm = new TestDtm("Msp1");

            // Without a connect, Msp1 lists the basic and FSK HART protocols in that order. Each
            // has device address 0, polling address 6 and one PV01 signal for device variable code
            // 0. The network data of both protocols maps to the basic protocol id.
            Assert.Equal(new[] { HartBasicInfo.ProtocolId, HartFskInfo.ProtocolId }, dtm.Model.NetworkData.ActiveProtocols.Select(p => p.ProtocolId));
            foreach (BusCategory protocol in dtm.Model.NetworkData.ActiveProtocols)
            {
                Assert.Equal(0, dtm.Model.NetworkData.GetAddressInfo(protocol.ProtocolId).DeviceAddresses[0].Address);
                var networkData = (NetworkData<HartNetworkData>)dtm.Model.NetworkData.GetNetworkDataInfo(protocol.ProtocolId).NetworkDataItems[0];
                Assert.Equal(6, networkData.ProtocolSpecificNetworkData.PollingAddress);
                Assert.Equal(HartBasicInfo.ProtocolId, dtm.Model.NetworkData.GetProtocolId(networkData));
                var signal = (IOSignalInfo<HartIOSignalInfo>)dtm.Model.ProcessData.GetProcessDataInfo(protocol.ProtocolId).ProcessDataItems.Single();
                Assert.Equal("PV01", signal.Id);
                Assert.Equal(0, signal.ProtocolSpecificInfo.DeviceVariableCode);
            }

            // Exactly one port is reported, with id port_id.
            Assert.Equal("port_id", dtm.Model.Ports.ReadPortInfo().Ports.Single().Id);
        }

        [Fact]
        public void HardwareScanFindsTheConnectedDevice()
        {
            var dtm = new TestDtm("Mpt5");
            dtm.Connect();

            // Scan finds exactly one device. Its identity values are compared as strings in the
            // order manufacturer, device type, hardware revision, software revision.
            DeviceIdentInfo found = dtm.Model.HardwareInformation.Scan(HartBasicInfo.ProtocolId).DeviceIdentInfos.Single();

            Assert.Equal(new[] { "250", "122", "10", "1" }, new[] { found.ManufacturerId.Value, found.DeviceTypeId.Value, found.HardwareRevision.Value, found.SoftwareRevision.Value });
        }

        [Fact]
        public void ReportListsTheDeviceTypeAndTheOfflineParameters()
        {
            // No connect is needed: the report is built from the device type and the offline
            // parameters, and it starts with the display name.
            var dtm = new TestDtm("Mpt10Sil");
            dtm.SetOffline("Message", "IN THE REPORT");

            string report = dtm.Model.Reporting.GetReport();

            Assert.StartsWith("Device type: Mpt10 SAFETY", report);
            Assert.Contains("IN THE REPORT", report);
        }
    }
}
