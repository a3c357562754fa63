/*
 * Checks HART commands of the universal, Mpc, Mpt, Msp and Lcd families by decoding a hand-built
 * response into an online parameter model set up for that family. The test then asserts the
 * decoded values and encodes a request back from the same model. RoundTrip does both halves
 * through IValueProperties, so a command that reads and writes different fields, or formats a
 * value differently on the way back, gives different bytes. Commands the project keeps internal
 * are built by reflection from another command's assembly. Ascii, Float and Bytes assemble the
 * byte arrays.
 */
using System;
using System.Linq;
using CyraRel.HartLcd.Dtm;
using CyraRel.HartUniversal.Dtm;
using CyraRel.HartUniversal.Dtm.Commands;
using CyraRel.MpcSpecific.Dtm;
using CyraRel.MptSpecific.Dtm;
using CyraRel.MspSpecific.Dtm;
using MmSoftware.DtmManager.Communication.Hart;
using MmSoftware.DtmManager.Parameter;
using MmSoftware.DtmManager.Parameter.Types;
using Xunit;
using Lcd = CyraRel.HartLcd.Dtm;
using Mpc = CyraRel.MpcSpecific.Dtm;
using Mpt = CyraRel.MptSpecific.Dtm;
using Msp = CyraRel.MspSpecific.Dtm;
using Universal = CyraRel.HartUniversal.Dtm.ParameterIds;

namespace CyraRel.HartDevice.Dtm.Tests
{
    /// <summary>
    /// A command's response bytes decode into the parameters of the family's online dataset, and the request
    /// encoded from those parameters gives the same bytes back (each chosen command has the same fields both ways).
    /// </summary>
    public class HartCommandTests
    {
        [Fact]
        public void UniversalWriteTagAndRangeRoundTrip()
        {
            var model = new OnlineParameterModel();
            model.SetupUniversalParameters(null);
            // The descriptor keeps its trailing space in the bytes. The decoded value below loses
            // it, yet the encoded request must still give back the padded bytes. The date bytes
            // 24, 12, 124 read as 24 December 2024, with the year counted from 1900.
            byte[] tagDescriptorDate = Bytes(Ascii("PT-101"), Ascii("BOILER FEED "), new byte[] { 24, 12, 124 });
            // 0xED read as a signed byte is -19, the range unit asserted below; the upper and
            // lower range values follow it.
            byte[] range = Bytes(new byte[] { 0xED }, Float(10.5f), Float(-2.25f));

            Assert.Equal(tagDescriptorDate, RoundTrip(model, new Command18(), tagDescriptorDate));
            Assert.Equal(range, RoundTrip(model, new Command35(), range));

            Assert.Equal("PT-101", Value(model, Universal.DeviceTagId));
            Assert.Equal("BOILER FEED", Value(model, Universal.DescriptorId));
            Assert.Equal(new DateTime(2024, 12, 24), Value(model, Universal.DateId));
            Assert.Equal(-19, Value(model, Universal.RangeValuesUnitId));
            Assert.Equal(10.5f, Value(model, Universal.UpperRangeValueId));
            Assert.Equal(-2.25f, Value(model, Universal.LowerRangeValueId));
            // After the decode, string property 3 of the lower range value reads MPa.
            Assert.Equal("MPa", model.ParameterAccess.GetParameter(Universal.LowerRangeValueId).GetProperty<string>(3));
        }

        [Fact]
        public void MpcAlarmConfigurationAndTrimRoundTrip()
        {
            var model = new OnlineParameterModel();
            model.SetupUniversalParameters(null);
            // The Mpc parameters are added on top of the universal ones, for the Mpc3 type.
            model.SetupMpcSpecificParameters("Mpc3");
            byte[] config = { 5, 9, 12, 0x85 };
            byte[] trim = Bytes(new byte[] { 0, 12 }, Float(0.5f));

            // Command141 and Command131 are internal, so they are created through Command142's
            // assembly.
            Assert.Equal(config, RoundTrip(model, Create(typeof(Mpc.Commands.Command142), "CyraRel.MpcSpecific.Dtm.Commands.Command141"), config));
            Assert.Equal(trim, RoundTrip(model, Create(typeof(Mpc.Commands.Command142), "CyraRel.MpcSpecific.Dtm.Commands.Command131"), trim));

            Assert.Equal(5u, Value(model, "ReadedConst1"));
            Assert.Equal(12u, Value(model, Mpc.ParameterIds.FiltrationId));
            Assert.Equal(1, Value(model, Mpc.ParameterIds.CurrentRangeModeId));
            Assert.Equal(0, Value(model, Mpc.ParameterIds.CurrentAlarmId));
            // AlarmsConfig1 to 6 decode to 1, 0, 1, 0, 0, 0 from these same four bytes.
            Assert.Equal(new object[] { 1, 0, 1, 0, 0, 0 }, new[] { "1", "2", "3", "4", "5", "6" }.Select(n => Value(model, "AlarmsConfig" + n)));
            Assert.Equal(12, Value(model, Mpc.ParameterIds.SensorTrimPointUnitId));
            Assert.Equal(0.5f, Value(model, Mpc.ParameterIds.SensorLowerTrimPointId));
            Assert.Equal("kPa", model.ParameterAccess.GetParameter(Mpc.ParameterIds.SensorLowerTrimPointId).GetProperty<string>(3));
        }

        [Fact]
        public void MptAlarmModeAndSensorTypeRoundTrip()
        {
            var model = new OnlineParameterModel();
            // Unlike the Mpc test, no universal parameters are set up here.
            model.SetupMptSpecificParameters("Mpt5");
            model.SetupMptParametersInternalExternalSensor(true, false);
            byte[] alarm = Bytes(new byte[] { 0x82, 0x10, 0x81 }, Float(21.5f));
            byte[] sensor = { 0x80, 1, 2, 9, 0 };

            Assert.Equal(alarm, RoundTrip(model, new Mpt.Commands.Command140(), alarm));
            Assert.Equal(sensor, RoundTrip(model, new Mpt.Commands.Command146(), sensor));

            Assert.Equal(1, Value(model, Mpt.ParameterIds.IModeId));
            Assert.Equal(2, Value(model, Mpt.ParameterIds.CustomAlarmModeId));
            Assert.Equal(21.5f, Value(model, Mpt.ParameterIds.CustomAlarmCurrentId));
            Assert.Equal(new object[] { true, false, true, true }, new[] { "1", "2", "8", "13" }.Select(n => Value(model, "MptAlarmConfig" + n)));
            // 0x80 read as a signed byte is -128, and the entry it selects has the caption key
            // _400_Ohm.
            Assert.Equal(-128, Value(model, Mpt.ParameterIds.InputRangesId));
            Assert.Equal("_400_Ohm", ((EnumerationTypeParameter)model.ParameterAccess.GetParameter(Mpt.ParameterIds.InputRangesId)).SelectedEntry.Caption.Key);
            Assert.Equal(9, Value(model, Mpt.ParameterIds.SensorTypesId));
        }

        [Fact]
        public void MspDisplayWriteRoundTrip()
        {
            var model = new OnlineParameterModel();
            model.SetupMspSpecificParameters("Msp1");
            // 0x04 and 0xD2 together make 1234 (4 × 256 + 210), the PIN asserted below, and 0xF0
            // read as a signed byte is -16. LcdFlags reads 10, the value of 0xAD's high nibble.
            byte[] display = { 0xAD, 55, 0x04, 0xD2, 0xF0, 3 };

            Assert.Equal(display, RoundTrip(model, new Msp.Commands.Command132(), display));

            Assert.Equal(10u, Value(model, Msp.ParameterIds.LcdFlagsId));
            Assert.Equal(1, Value(model, Msp.ParameterIds.Lcd1DisplayVariableId));
            Assert.Equal(true, Value(model, Msp.ParameterIds.PinEnableId));
            Assert.Equal(0, Value(model, Msp.ParameterIds.LocalControlId));
            Assert.Equal(1, Value(model, Msp.ParameterIds.DisplayId));
            Assert.Equal(55u, Value(model, Msp.ParameterIds.ContrastId));
            Assert.Equal(1234u, Value(model, Msp.ParameterIds.PinId));
            Assert.Equal(-16, Value(model, Msp.ParameterIds.Lcd2DisplayVariableId));
            Assert.Equal("UserUnit", ((EnumerationTypeParameter)model.ParameterAccess.GetParameter(Msp.ParameterIds.Lcd2DisplayVariableId)).SelectedEntry.Caption.Key);
            Assert.Equal(3, Value(model, Msp.ParameterIds.DisplayDecimalPointId));
        }

        [Fact]
        public void LcdUserUnitWriteRoundTrip()
        {
            var model = new OnlineParameterModel();
            model.SetupHartLcdParameters();
            // Seven ASCII characters of the unit, then two floats, most significant byte first.
            byte[] userUnit = Bytes(Ascii("kgf/cm2"), Float(-1.5f), Float(2f));

            Assert.Equal(userUnit, RoundTrip(model, Create(typeof(Lcd.Mpt.Commands.Command243), "CyraRel.HartLcd.Dtm.Mpt.Commands.Command242"), userUnit));

            Assert.Equal("kgf/cm2", Value(model, Lcd.ParameterIds.LcdUserUnitId));
            Assert.Equal(-1.5f, Value(model, Lcd.ParameterIds.LcdRearrangeShiftId));
            Assert.Equal(2f, Value(model, Lcd.ParameterIds.LcdRearrangeAmplId));
        }

        /// <summary>Decodes the response into the dataset and encodes the request from it, as the bus mapping does.</summary>
        private static byte[] RoundTrip(ParameterModelCore model, HartCommand command, byte[] response)
        {
            // The decoder hands over each field as an id and a value, which are written straight
            // into the parameter.
            command.DecodeResponse(response, (id, value) => ((IValueProperties)model.ParameterAccess.GetParameter(id)).SetValue(value));
            // The encoder asks for each field's value by id, so it reads what the decode has just
            // stored.
            return command.EncodeRequest(id => ((IValueProperties)model.ParameterAccess.GetParameter(id)).GetValue());
        }

        /// <summary>A command class the project keeps internal, created by reflection as the DTM selects them.</summary>
        private static HartCommand Create(Type anchor, string name)
        {
            // GetType with true throws if the name is not found, and CreateInstance with true also
            // accepts a non-public constructor.
            return (HartCommand)Activator.CreateInstance(anchor.Assembly.GetType(name, true), true);
        }

        /// <summary>
        /// Returns the value boxed, so an expected literal must have the same type, as 5u does for
        /// an unsigned value; a boxed int 5 would not equal it.
        /// </summary>
        internal static object Value(ParameterModelCore model, string id) => ((IValueProperties)model.ParameterAccess.GetParameter(id)).GetValue();

        /// <summary>
        /// Casts each char to a byte, which keeps only its low eight bits.
        /// </summary>
        private static byte[] Ascii(string text) => text.Select(c => (byte)c).ToArray();

        /// <summary>
        /// Reverses BitConverter's bytes, so on a little-endian machine the float comes out most
        /// significant byte first.
        /// </summary>
        private static byte[] Float(float value) => Enumerable.Reverse(BitConverter.GetBytes(value)).ToArray();

        /// <summary>
        /// Concatenates the parts in the order given.
        /// </summary>
        private static byte[] Bytes(params byte[][] parts) => parts.SelectMany(p => p).ToArray();
    }
}
