using System;
using System.Linq;
using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
using CyraRel.SharedLib.Dtm;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.ParameterExposure;
using MmSoftware.DtmManager.Parameter.Types;
using Xunit;

namespace CyraRel.HartDevice.Dtm.Tests
{
    /// <summary>
    /// The status page's diagnostic init names the status bits from the connected device's revision.
    /// </summary>
    public class DiagnosticInitTests
    {
        /// <summary>
        /// Each device type's identity picks a layout only its revision names (Mpc3 hardware 7 software 16: Rev7;
        /// Mpc5 CPU 2.2: Sil22; Mpt5 type 122 hardware 10: MPT5; Msp1 by byte).
        /// </summary>
        [Theory]
        [InlineData("Mpc3", "Fld_dev_stat3_2", "EEPROM_CRC_ERROR", "Fld_dev_stat3_5")]
        [InlineData("Mpc5", "Fld_dev_stat3_7", "PV_OUTOFLIM", "Fld_dev_stat2_1")]
        [InlineData("Mpt5", "Fld_dev_stat2_7", "HOT_START_OCCURE", "Fld_dev_stat4_0")]
        [InlineData("Msp1", "Fld_dev_stat3_3", "LcdHardwareError", "Fld_dev_stat2_3")]
        public void TheRevisionNamesTheStatusBits(string deviceType, string namedBit, string flag, string unnamedBit)
        {
            var dtm = new TestDtm(deviceType);
            DtmUiMessaging messaging = Initialized(dtm);

            var bits = (GetControlDataResponse)OfflineUiMessageHandlerTests.Send(messaging, OfflineUiMessageHandlerTests.Read(DataSource.Device, namedBit, unnamedBit));

            Assert.Equal(new[] { flag, "" }, bits.ParameterInfos.Values.Select(info => info.Unit));
            Assert.Equal(new[] { true, false }, bits.ParameterInfos.Values.Select(info => info.Visible));
        }

        /// <summary>
        /// The revision decides whether the inverted status bits are inverted: Mpc3's does, Mpt5's doesn't; the
        /// transmitter's bits are all clear.
        /// </summary>
        [Theory]
        [InlineData("Mpc3", true)]
        [InlineData("Mpt5", false)]
        public void TheRevisionSwitchesTheInversionOfTheSensorModuleBits(string deviceType, bool inverted)
        {
            DtmUiMessaging messaging = Initialized(new TestDtm(deviceType));

            var bits = (GetControlDataResponse)OfflineUiMessageHandlerTests.Send(messaging, OfflineUiMessageHandlerTests.Read(DataSource.DataModel, "SSmodInversion", "Fld_dev_stat2_3"));

            Assert.Equal(new object[] { inverted, inverted }, bits.ParameterInfos.Values.Select(info => info.Value));
        }

        /// <summary>
        /// The page raises an alarm for a bit that is set: its token is the bit's unit, its level that of the first
        /// FlagsConfig entry holding that token (the page's view model, which maps level 1 to "L", is WPF).
        /// </summary>
        [Fact]
        public void ASetBitGivesTheAlarmTokenAndLevelOfItsFlag()
        {
            var dtm = new TestDtm("Msp1");
            DtmUiMessaging messaging = Initialized(dtm);
            OfflineUiMessageHandlerTests.Send(messaging, OfflineUiMessageHandlerTests.Read(DataSource.Device, "Fld_dev_stat8_7"));
            ((BoolOnlineParameter)dtm.Model.OnlineDataset.ParameterAccess.GetParameter("Fld_dev_stat8_7")).Value = true;

            ParameterUiInfo bit = ((GetControlDataResponse)OfflineUiMessageHandlerTests.Send(messaging, OfflineUiMessageHandlerTests.Read(DataSource.DataModel, "Fld_dev_stat8_7"))).ParameterInfos.Values.Single();

            Assert.Equal(true, bit.Value);
            Assert.Equal("DeviceConfigurationLocked", bit.Unit);
            Assert.Equal(1, FlagsConfig.FlagLevelCollection.First(level => level.Flag.Contains(bit.Unit)).Level);
        }

        /// <summary>Connected, with the status page's first requests sent.</summary>
        private static DtmUiMessaging Initialized(TestDtm dtm)
        {
            DtmUiMessaging messaging = dtm.Model.UserInterfaceAdapter.CreateUiMessaging(6);
            dtm.Connect();
            messaging.SendRequestMessages(new FdtList<DtmRequestMessage>
            {
                new InitDiagnosticDeviceRequest(Guid.Empty),
                new ExecuteCommandRequest(Guid.Empty) { CommandId = 48, DisplayAlarm = false }
            }, responses => { });
            return messaging;
        }
    }
}
