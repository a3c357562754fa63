/*
 * Checks that each device family's parameter set-up, run on fresh offline and online parameter
 * models, registers parameters with the expected defaults, limits and edit flags. It also checks
 * that a unit or name rule reacts when a parameter changes. The Offline and Online helpers build
 * each model in one fixed sequence and run the family's set-up calls, passed as a delegate, in the
 * middle. Values are read through Value, imported statically from HartCommandTests, and parameters
 * through Param.
 */
using System;
using CyraRel.HartLcd.Dtm;
using CyraRel.HartUniversal.Dtm;
using CyraRel.MpcSpecific.Dtm;
using CyraRel.MptSpecific.Dtm;
using CyraRel.MspSpecific.Dtm;
using MmSoftware.DtmManager.Parameter;
using MmSoftware.DtmManager.Parameter.Types;
using Xunit;
using Lcd = CyraRel.HartLcd.Dtm.ParameterIds;
using Mpc = CyraRel.MpcSpecific.Dtm.ParameterIds;
using Mpt = CyraRel.MptSpecific.Dtm.ParameterIds;
using Msp = CyraRel.MspSpecific.Dtm.ParameterIds;
using Universal = CyraRel.HartUniversal.Dtm.ParameterIds;
using static CyraRel.HartDevice.Dtm.Tests.HartCommandTests;

namespace CyraRel.HartDevice.Dtm.Tests
{
    /// <summary>
    /// Each family's offline and online set-up, called in the order of the DTM's datasets,
    /// gives its parameters with their defaults, and a reference rule of the family follows a change.
    /// </summary>
    public class ParameterSetupTests
    {
        [Fact]
        public void UniversalSetupAndUnitRule()
        {
            // An empty delegate builds models with only the universal parameters, the HART 7
            // parameters (online only), the poll address and the defaults, which is all this test
            // needs.
            var offline = Offline(m => { });
            var online = Online(m => { });

            // The tag is editable and the ID number is not; the poll address is unsigned, hence
            // 0u.
            Assert.Equal("TAG", Value(offline, Universal.DeviceTagId));
            Assert.True(Param(offline, Universal.DeviceTagId).IsEditable);
            Assert.False(Param(offline, Universal.DeviceIdNumberId).IsEditable);
            Assert.Equal(0u, Value(offline, Universal.PollAddressId));
            Assert.Equal("Descriptor", Value(online, Universal.DescriptorId));
            Assert.Equal(new DateTime(1900, 1, 1), Value(online, Universal.DateId));
            Assert.Equal(10u, Value(online, Universal.ManufacturerDeviceTypeCodeId));

            // Writing 7 into property 17 of the sensor limit units code must carry over to two
            // other parameters: both the upper sensor limit and the minimum span then report bar.
            Param(online, Universal.SensorLimitUnitsCodeId).SetProperty(17, 7);
            Assert.Equal("bar", Param(online, Universal.UpperSensorLimitId).Unit.ToString());
            Assert.Equal("bar", Param(online, Universal.MinimumSpanId).Unit.ToString());
        }

        [Fact]
        public void LcdSetup()
        {
            var offline = Offline(m => m.SetupHartLcdParameters());
            var online = Online(m => m.SetupHartLcdParameters());

            foreach (ParameterModelCore model in new ParameterModelCore[] { offline, online })
            {
                // Both models must give the same defaults. The user unit starts empty but takes at
                // most 7 characters, and local control starts at the first entry of its
                // enumeration.
                Assert.Equal("", Value(model, Lcd.LcdUserUnitId));
                Assert.Equal(7, ((StringParameter)Param(model, Lcd.LcdUserUnitId)).MaximumLength);
                Assert.Equal(0f, Value(model, Lcd.LcdRearrangeAmplId));
                Assert.Equal(CyraRel.HartLcd.Dtm.ParametersEnumeration.LcdLocalControlEntries[0].Value, Value(model, Lcd.LcdLocalControlId));
            }
        }

        [Fact]
        public void MpcSetupAndTrimUnitRule()
        {
            // The calls in one delegate run in the order written. Online, the chain adds this
            // family's HART 7 set-up and passes a string to the family set-up, which the offline
            // call omits.
            var offline = Offline(m => { m.SetupHartLcdParameters(); m.SetupMpcSpecificParameters(); m.Setup_Mpc5_SpecificParameters(); });
            var online = Online(m => { m.SetupHartLcdParameters(); m.SetupMpcSpecificParameters("Mpc5 SAFETY"); m.Setup_Mpc5_SpecificParameters(); m.SetupMpcHart7Parameters(); });

            Assert.Equal(0.2f, Value(offline, Mpc.StartPointRadId));
            Assert.Equal(0.2f, ((FloatParameter)Param(offline, Mpc.StartPointRadId)).MinimumValue);
            Assert.Equal(100f, ((FloatParameter)Param(offline, "LinearY_20")).MaximumValue);
            Assert.Equal(24, ((StringParameter)Param(online, Mpc.DeviceLongTagId)).MaximumLength);
            Assert.True(Param(online, Mpc.CurrentRangeModeId).IsReadOnly);

            // Setting property 17 of the trim point unit to 12 must give the upper trim point the
            // unit kPa.
            Param(online, Mpc.SensorTrimPointUnitId).SetProperty(17, 12);
            Assert.Equal("kPa", Param(online, Mpc.SensorUpperTrimPointId).Unit.ToString());
        }

        [Fact]
        public void MptSetupAndRangeNameRule()
        {
            var offline = Offline(m => { m.SetupMptSpecificParameters(); m.SetupMptParametersInternalExternalSensor(false, false); m.SetupHartLcdParameters(); });
            var online = Online(m => { m.SetupMptSpecificParameters("Mpt3"); m.SetupMptParametersInternalExternalSensor(false, false); m.SetupHartLcdParameters(); });

            Assert.Equal(1, Value(offline, Mpt.InputNamesId));
            Assert.False(Param(offline, Mpt.InputRangesId).IsEditable);
            Assert.Equal(60, ((IntParameter)Param(offline, Mpt.OutputTableNumbOfRecordsId)).MaximumValue);
            Assert.False(Param(online, Mpt.IModeId).IsReadOnly);

            // A rule ties the input name to the input range. Setting the range to -128 drops the
            // name to 0, and setting it back to 1 restores 1.
            Param(offline, Mpt.InputRangesId).SetProperty(17, -128);
            Assert.Equal(0, Value(offline, Mpt.InputNamesId));
            Param(offline, Mpt.InputRangesId).SetProperty(17, 1);
            Assert.Equal(1, Value(offline, Mpt.InputNamesId));
        }

        [Fact]
        public void MspSetupAndUnitRule()
        {
            var offline = Offline(m => m.SetupMspSpecificParameters());
            var online = Online(m => m.SetupMspSpecificParameters("Msp1"));

            Assert.Equal(7, ((StringParameter)Param(offline, Msp.LcdUserUnitId)).MaximumLength);
            Assert.Equal(0f, Value(offline, "DeviceVariableMax7"));
            Assert.Equal(0, Value(offline, Msp.Dv0SubId));
            Assert.Equal(32, ((StringParameter)Param(online, Msp.DeviceLongTagId)).MaximumLength);

            // As in the universal test, 7 in property 17 of the unit parameter must make the
            // maximum working pressure report bar.
            Param(online, Msp.MaxWorkPressureUnitId).SetProperty(17, 7);
            Assert.Equal("bar", Param(online, Msp.MaxWorkPressureId).Unit.ToString());
        }

        /// <summary>The offline dataset's order: universal, family, poll address, defaults.</summary>
        private static OfflineParameterModel Offline(Action<OfflineParameterModel> family)
        {
            var model = new OfflineParameterModel();
            model.SetupUniversalParameters();
            family(model);
            model.SetupPollAddrParameter();
            // Defaults are applied last, after every set-up, so the asserted defaults cover the
            // family's parameters too.
            model.ApplyDefaultValues();
            return model;
        }

        /// <summary>The online dataset's order: universal, HART 7, family, poll address, defaults.</summary>
        private static OnlineParameterModel Online(Action<OnlineParameterModel> family)
        {
            var model = new OnlineParameterModel();
            // Online, the universal set-up takes an argument, null here, and the HART 7 parameters
            // come before the family's.
            model.SetupUniversalParameters(null);
            model.SetupHart7Parameters();
            family(model);
            model.SetupPollAddrParameter();
            model.ApplyDefaultValues();
            return model;
        }

        /// <summary>
        /// The cast exposes edit flags and Unit; the tests cast further to typed parameter classes
        /// to read limits.
        /// </summary>
        private static ParameterWithBaseProperties Param(ParameterModelCore model, string id) => (ParameterWithBaseProperties)model.ParameterAccess.GetParameter(id);
    }
}
