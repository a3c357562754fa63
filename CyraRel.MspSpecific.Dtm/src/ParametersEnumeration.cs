/*
 * Holds static lists of EnumerationEntry values, each pairing a raw device value with a
 * ResourceToken used as its display label. C wraps its text as a single-argument ResourceToken and
 * is used only for the filtration labels. T passes an empty string first and the key second, and
 * builds the labels of every other list. Each list is created once by a static property
 * initializer and exposed through a get-only property, so every caller reads the same list
 * instance.
 */
using System.Collections.Generic;
using MmSoftware.DtmManager.Parameter.Types;
using MmSoftware.DtmManager.Globalization;

namespace CyraRel.MspSpecific.Dtm
{
    public class ParametersEnumeration
    {
        protected static ResourceToken C(string constant)
        {
            return new ResourceToken(constant);
        }
        protected static ResourceToken T(string constant)
        {
            return new ResourceToken("", constant);
        }

        public static List<EnumerationEntry> CurrentAlarmEntries { get; } = new List<EnumerationEntry>()
        {
            new EnumerationEntry(0, T("current_alarm_0_EnumDescr")),
            new EnumerationEntry(1, T("current_alarm_1_EnumDescr"))
        };
        public static List<EnumerationEntry> EnableDisableEntires { get; } = new List<EnumerationEntry>()
        {
            new EnumerationEntry(0, T("Disable")),
            new EnumerationEntry(1, T("Enable"))
        };
        public static List<EnumerationEntry> TransducerIndexEntires { get; } = new List<EnumerationEntry>()
        {
            new EnumerationEntry(0, T("Pt1")),
            new EnumerationEntry(1, T("Pt2"))
        };
        public static List<EnumerationEntry> Dv0SubEntires { get; } = new List<EnumerationEntry>()
        {
            new EnumerationEntry(0, T("Pt1MinusPt2")),
            new EnumerationEntry(1, T("Pt2MinusPt1"))
        };
        /// <summary>
        /// Values 0 to 7 are listed, followed by 240 and 244 to 250. Any other value, such as 8 to
        /// 239, 241 to 243 or above 250, has no entry.
        /// </summary>
        public static List<EnumerationEntry> DeviceVariableEntires { get; } = new List<EnumerationEntry>()
        {
            new EnumerationEntry(0 , T("CisnienieRoznicowe") ),
            new EnumerationEntry(1 , T("CisnieniePt1") ),
            new EnumerationEntry(2 , T("CisnieniePt2") ),
            new EnumerationEntry(3 , T("TemperaturaCzujnikaPt1") ),
            new EnumerationEntry(4 , T("TemperaturaCzujnikaPt2") ),
            new EnumerationEntry(5 , T("TemperaturaCpuPt1") ),
            new EnumerationEntry(6 , T("TemperaturaCpuPt2") ),
            new EnumerationEntry(7 , T("TemperaturaHuba") ),
            new EnumerationEntry(240 , T("UserUnit") ),
            new EnumerationEntry(244 , T("PercentRange") ),
            new EnumerationEntry(245 , T("LoopCurrent") ),
            new EnumerationEntry(246 , T("PrimaryVariable") ),
            new EnumerationEntry(247 , T("SecondaryVariable") ),
            new EnumerationEntry(248 , T("TertiaryVariable") ),
            new EnumerationEntry(249 , T("QuaternaryVariable") ),
            new EnumerationEntry(250 , T("NotUsed") ),
        };
        public static List<EnumerationEntry> CurrentRangeModeEntries { get; } = new List<EnumerationEntry>()
        {
            new EnumerationEntry(0, T("current_range_mode_0_EnumDescr")),
            new EnumerationEntry(1, T("current_range_mode_1_EnumDescr"))
        };
        /// <summary>
        /// Uses the same values 0 to 7 as the first part of DeviceVariableEntires but with
        /// different resource keys.
        /// </summary>
        public static List<EnumerationEntry> DeviceVariableAssignmentsEntires { get; } = new List<EnumerationEntry>()
        {
            new EnumerationEntry(0, T("DifferentialPressure")),
            new EnumerationEntry(1, T("PressurePt1")),
            new EnumerationEntry(2, T("PressurePt2")),
            new EnumerationEntry(3, T("SensorTempPt1")),
            new EnumerationEntry(4, T("SensorTempPt2")),
            new EnumerationEntry(5, T("TempCpuPt1")),
            new EnumerationEntry(6, T("TempCpuPt2")),
            new EnumerationEntry(7, T("HubTemp"))
        };
        /// <summary>
        /// Values start at 3, so 0 to 2 have no label, and values 9 and 10 share the label "120".
        /// </summary>
        public static List<EnumerationEntry> FiltrationEntires { get; } = new List<EnumerationEntry>()
        {
            new EnumerationEntry(3, C("16")),
            new EnumerationEntry(4, C("32")),
            new EnumerationEntry(5, C("40")),
            new EnumerationEntry(6, C("48")),
            new EnumerationEntry(7, C("60")),
            new EnumerationEntry(8, C("101")),
            new EnumerationEntry(9, C("120")),
            new EnumerationEntry(10, C("120")),
            new EnumerationEntry(11, C("160")),
            new EnumerationEntry(12, C("200")),
            new EnumerationEntry(13, C("240")),
            new EnumerationEntry(14, C("320")),
            new EnumerationEntry(15, C("480")),
        };
        /// <summary>
        /// Here 0 is Enable and 1 is Disable, the opposite of EnableDisableEntires, so choosing the
        /// wrong list inverts the displayed state.
        /// </summary>
        public static List<EnumerationEntry> FlippedEnableDisableEntires { get; } = new List<EnumerationEntry>()
        {
            new EnumerationEntry(0, T("Enable")),
            new EnumerationEntry(1, T("Disable"))
        };
        public static List<EnumerationEntry> LcdDisplaytEntries { get; } = new List<EnumerationEntry>()
        {
            new EnumerationEntry(0, T("NotInstalled")),
            new EnumerationEntry(1, T("Installed"))
        };
        public static List<EnumerationEntry> LcdDisplayVariable1Entries { get; } = new List<EnumerationEntry>()
        {
            new EnumerationEntry(0, T("Current")),
            new EnumerationEntry(1, T("PercentOfRange"))
        };
        /// <summary>
        /// The key text marks where the separator falls among five characters. Values 1 to 4 place
        /// it after that many characters, and 0 places it after all five.
        /// </summary>
        public static List<EnumerationEntry> LcdDecimalPointEntries { get; } = new List<EnumerationEntry>()
        {
            new EnumerationEntry(0, T("XXXXX_")),
            new EnumerationEntry(1, T("X_XXXX")),
            new EnumerationEntry(2, T("XX_XXX")),
            new EnumerationEntry(3, T("XXX_XX")),
            new EnumerationEntry(4, T("XXXX_X")),
        };

        /// <summary>
        /// Matches DeviceVariableAssignmentsEntires for 0 to 7 and adds -16 for UserUnit, where
        /// DeviceVariableEntires uses 240. -16 equals 240 read as a signed byte (240 − 256), so a
        /// value decoded as signed lands on this entry.
        /// </summary>
        public static List<EnumerationEntry> LcdDeviceVariableAssignmentsEntires { get; } = new List<EnumerationEntry>()
        {
            new EnumerationEntry(0, T("DifferentialPressure")),
            new EnumerationEntry(1, T("PressurePt1")),
            new EnumerationEntry(2, T("PressurePt2")),
            new EnumerationEntry(3, T("SensorTempPt1")),
            new EnumerationEntry(4, T("SensorTempPt2")),
            new EnumerationEntry(5, T("TempCpuPt1")),
            new EnumerationEntry(6, T("TempCpuPt2")),
            new EnumerationEntry(7, T("HubTemp")),
            new EnumerationEntry(-16 , T("UserUnit") ),
        };
    }
}
