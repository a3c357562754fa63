/*
 * Holds fixed tables that pair integer codes with ResourceToken labels for the enumerated
 * parameters of a device. Each table is a static, get-only property built once, when the class is
 * first used, and read directly by callers. Labels come from two helpers at the end of the class:
 * T calls the two-argument ResourceToken constructor with an empty first argument and the given
 * key, and C calls the one-argument constructor with the text alone. No code here searches a table
 * or checks a code, so whoever reads a list decides what an absent code means.
 */
using System.Collections.Generic;
using MmSoftware.DtmManager.Parameter.Types;
using MmSoftware.DtmManager.Globalization;

namespace CyraRel.MpcSpecific.Dtm
{
    /// <summary>
    /// Only static members are declared, and the helpers are protected, so a derived class can call
    /// T and C to build further tables in the same style.
    /// </summary>
    public class ParametersEnumeration
    {
        /// <summary>
        /// The property has no setter, so the reference cannot be replaced, but the List itself can
        /// still be changed; an Add or Remove by any caller is seen by every later reader of the
        /// same list.
        /// </summary>
        public static List<EnumerationEntry> CurrentAlarmEntries { get; } = new List<EnumerationEntry>()
        {
            new EnumerationEntry(0, T("current_alarm_0_EnumDescr")),
            new EnumerationEntry(1, T("current_alarm_1_EnumDescr"))
        };

        /// <summary>
        /// Two entries, codes 0 and 1, built the same way as the alarm table above, with one
        /// resource key per code formed from the parameter name plus the code and a fixed suffix.
        /// </summary>
        public static List<EnumerationEntry> CurrentRangeModeEntries { get; } = new List<EnumerationEntry>()
        {
            new EnumerationEntry(0, T("current_range_mode_0_EnumDescr")),
            new EnumerationEntry(1, T("current_range_mode_1_EnumDescr"))
        };

        /// <summary>
        /// A generic two-way choice in which 0 is paired with the Disable key and 1 with the Enable
        /// key, so a nonzero code other than 1 has no entry here.
        /// </summary>
        public static List<EnumerationEntry> EnableDisableEntires { get; } = new List<EnumerationEntry>() {
            new EnumerationEntry(0, T("Disable")),
            new EnumerationEntry(1, T("Enable"))
        };

        /// <summary>
        /// Unlike every other table, the labels are built with C, not T, so the digits are handed
        /// to the one-argument ResourceToken constructor as they stand. Codes start at 3 and run
        /// without gaps to 15, 13 entries in all; codes 0 to 2 have no entry.
        /// </summary>
        public static List<EnumerationEntry> FiltrationEntires { get; } = new List<EnumerationEntry>() {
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
            new EnumerationEntry(15, C("480"))
        };

        /// <summary>
        /// Codes 0 through 16 run in order, followed by -6, which carries the same Not_used key as
        /// 0; this is the only table that has -6 without the -5, -4 and -3 entries that follow it
        /// in the tables below.
        /// </summary>
        public static List<EnumerationEntry> ProcessConnectionTypeEntries { get; } = new List<EnumerationEntry>() {
            new EnumerationEntry(0, T("Not_used")),
            new EnumerationEntry(1, T("")),
            new EnumerationEntry(2, T("P")),
            new EnumerationEntry(3, T("CM30x2")),
            new EnumerationEntry(4, T("")),
            new EnumerationEntry(5, T("G1_2")),
            new EnumerationEntry(6, T("G1_4")),
            new EnumerationEntry(7, T("GP")),
            new EnumerationEntry(8, T("CG1")),
            new EnumerationEntry(9, T("CG1_2")),
            new EnumerationEntry(10, T("RM")),
            new EnumerationEntry(11, T("RG")),
            new EnumerationEntry(12, T("C")),
            new EnumerationEntry(13, T("PCV")),
            new EnumerationEntry(14, T("_1_2_NPT_M")),
            new EnumerationEntry(15, T("_1_2_NPT_F")),
            new EnumerationEntry(16, T("_1_1_NPT_M")),
            new EnumerationEntry(-6, T("Not_used"))
        };

        /// <summary>
        /// Positive codes have gaps; for example, 1 and 7 to 9 have no entry, so a lookup by code
        /// must not treat the list position as the code. The last four entries, -6 to -3, form the
        /// block of negative codes that ten tables in this class end with, and -6 again uses the
        /// Not_used key of code 0. 15 entries in all.
        /// </summary>
        public static List<EnumerationEntry> MaterialEntries { get; } = new List<EnumerationEntry>() {
            new EnumerationEntry(0, T("Not_used")),
            new EnumerationEntry(2, T("Stainless_steel_316")),
            new EnumerationEntry(3, T("Hastelloy_c")),
            new EnumerationEntry(4, T("Monel")),
            new EnumerationEntry(5, T("Tantalum")),
            new EnumerationEntry(6, T("Titanium")),
            new EnumerationEntry(10, T("Teflon")),
            new EnumerationEntry(19, T("Stainless_steel_316l_sup")),
            new EnumerationEntry(26, T("Nickel")),
            new EnumerationEntry(40, T("Hastelloy_c_stainless_steel_316")),
            new EnumerationEntry(41, T("Hastelloy_c_stainless_steel_316L")),
            new EnumerationEntry(-6, T("Not_used")),
            new EnumerationEntry(-5, T("Reserved")),
            new EnumerationEntry(-4, T("Unknown")),
            new EnumerationEntry(-3, T("Special"))
        };

        /// <summary>
        /// Six positive codes, 0 and 10 to 15 with 11 missing, then the shared -6 to -3 block; 10
        /// entries in all.
        /// </summary>
        public static List<EnumerationEntry> ORingMaterialEntries { get; } = new List<EnumerationEntry>()
        {
            new EnumerationEntry(0, T("Not_used")),
            new EnumerationEntry(10, T("PTFE")),
            new EnumerationEntry(12, T("NBR")),
            new EnumerationEntry(13, T("EPDM")),
            new EnumerationEntry(14, T("Silicon")),
            new EnumerationEntry(15, T("FPM")),
            new EnumerationEntry(-6, T("Not_used")),
            new EnumerationEntry(-5, T("Reserved")),
            new EnumerationEntry(-4, T("Unknown")),
            new EnumerationEntry(-3, T("Special"))
        };

        /// <summary>
        /// Code 0, then 3 to 7 without gaps, then the shared negative block; codes 1 and 2 have no
        /// entry. 10 entries in all.
        /// </summary>
        public static List<EnumerationEntry> FillingFluidEntries { get; } = new List<EnumerationEntry>() {
            new EnumerationEntry(0, T("Not_used")),
            new EnumerationEntry(3, T("AK20")),
            new EnumerationEntry(4, T("DC550")),
            new EnumerationEntry(5, T("M20")),
            new EnumerationEntry(6, T("FS_5")),
            new EnumerationEntry(7, T("Neobee")),
            new EnumerationEntry(-6, T("Not_used")),
            new EnumerationEntry(-5, T("Reserved")),
            new EnumerationEntry(-4, T("Unknown")),
            new EnumerationEntry(-3, T("Special"))
        };

        /// <summary>
        /// The longest run without gaps: every code from 0 to 37 has an entry, 38 in all, before
        /// the four negative codes, giving 42 entries. Some codes are given an empty key, so the
        /// table has a slot for them while their label differs from the others.
        /// </summary>
        public static List<EnumerationEntry> NominalMeasuringRangeEntries { get; } = new List<EnumerationEntry>() {
            new EnumerationEntry(0, T("Not_used")),
            new EnumerationEntry(1, T("Minus250_250Pa")),
            new EnumerationEntry(2, T("Minus700_700Pa")),
            new EnumerationEntry(3, T("Minus2500_2500Pa")),
            new EnumerationEntry(4, T("_0_2500Pa")),
            new EnumerationEntry(5, T("")),
            new EnumerationEntry(6, T("Minus0_7_0_7kPa")),
            new EnumerationEntry(7, T("Minus2_5_2_5kPa")),
            new EnumerationEntry(8, T("")),
            new EnumerationEntry(9, T("Minus0_5_7_kPa")),
            new EnumerationEntry(10, T("Minus1_5_7_kPa")),
            new EnumerationEntry(11, T("Minus10_10_kPa")),
            new EnumerationEntry(12, T("Minus16_16_kPa")),
            new EnumerationEntry(13, T("_0_25_kPa")),
            new EnumerationEntry(14, T("Minus50_50_kPa")),
            new EnumerationEntry(15, T("Minus100_600_kPa")),
            new EnumerationEntry(16, T("Minus160_200_kPa")),
            new EnumerationEntry(17, T("Minus160_1600_kPa")),
            new EnumerationEntry(18, T("_0_100_kPa")),
            new EnumerationEntry(19, T("_0_200_kPa")),
            new EnumerationEntry(20, T("Minus100_150_kPa")),
            new EnumerationEntry(21, T("")),
            new EnumerationEntry(22, T("")),
            new EnumerationEntry(23, T("")),
            new EnumerationEntry(24, T("_0_7_MPa")),
            new EnumerationEntry(25, T("_0_16_MPa")),
            new EnumerationEntry(26, T("_0_30_MPa")),
            new EnumerationEntry(27, T("_0_60_MPa")),
            new EnumerationEntry(28, T("_0_100_MPa")),
            new EnumerationEntry(29, T("_0_110_kPa_ABS")),
            new EnumerationEntry(30, T("_0_0_7_MPa_ABS")),
            new EnumerationEntry(31, T("_0_2_5_MPa_ABS")),
            new EnumerationEntry(32, T("_0_7_MPa_ABS")),
            new EnumerationEntry(33, T("")),
            new EnumerationEntry(34, T("")),
            new EnumerationEntry(35, T("")),
            new EnumerationEntry(36, T("")),
            new EnumerationEntry(37, T("")),
            new EnumerationEntry(-6, T("Not_used")),
            new EnumerationEntry(-5, T("Reserved")),
            new EnumerationEntry(-4, T("Unknown")),
            new EnumerationEntry(-3, T("Special"))
        };

        /// <summary>
        /// Codes 0 to 10 in order plus the negative block, 15 entries. Each key is formed from an
        /// underscore and a pressure value with its unit, so a key can start with an underscore
        /// even when the text it stands for would start with a digit.
        /// </summary>
        public static List<EnumerationEntry> StaticPressureEntries { get; } = new List<EnumerationEntry>() {
            new EnumerationEntry(0, T("Not_used")),
            new EnumerationEntry(1, T("_35kPa")),
            new EnumerationEntry(2, T("_100kPa")),
            new EnumerationEntry(3, T("_1MPa")),
            new EnumerationEntry(4, T("_4MPa")),
            new EnumerationEntry(5, T("_10MPa")),
            new EnumerationEntry(6, T("_16MPa")),
            new EnumerationEntry(7, T("_25MPa")),
            new EnumerationEntry(8, T("_32MPa")),
            new EnumerationEntry(9, T("_40MPa")),
            new EnumerationEntry(10, T("_42MPa")),
            new EnumerationEntry(-6, T("Not_used")),
            new EnumerationEntry(-5, T("Reserved")),
            new EnumerationEntry(-4, T("Unknown")),
            new EnumerationEntry(-3, T("Special"))
        };

        /// <summary>
        /// Codes 0 to 14 without gaps plus the negative block, 19 entries. Keys for codes 8 to 11
        /// follow the same leading-underscore pattern used in the pressure and length tables.
        /// </summary>
        public static List<EnumerationEntry> DiaphragmSealSizeEntries { get; } = new List<EnumerationEntry>() {
            new EnumerationEntry(0, T("Not_used")),
            new EnumerationEntry(1, T("DN25")),
            new EnumerationEntry(2, T("DN40")),
            new EnumerationEntry(3, T("DN50")),
            new EnumerationEntry(4, T("DN65")),
            new EnumerationEntry(5, T("DN80")),
            new EnumerationEntry(6, T("DN100")),
            new EnumerationEntry(7, T("A109")),
            new EnumerationEntry(8, T("_1")),
            new EnumerationEntry(9, T("_1_1_2")),
            new EnumerationEntry(10, T("_2")),
            new EnumerationEntry(11, T("_3")),
            new EnumerationEntry(12, T("Phi_50")),
            new EnumerationEntry(13, T("Phi_75")),
            new EnumerationEntry(14, T("Phi_100")),
            new EnumerationEntry(-6, T("Not_used")),
            new EnumerationEntry(-5, T("Reserved")),
            new EnumerationEntry(-4, T("Unknown")),
            new EnumerationEntry(-3, T("Special"))
        };

        /// <summary>
        /// After code 0 the positive codes begin at 15, not 1, and run to 55 without gaps; codes 1
        /// to 14 have no entry. Code 54 is given an empty key. With the negative block this makes
        /// 46 entries, the most of any table here.
        /// </summary>
        public static List<EnumerationEntry> FlangeTypeEntries { get; } = new List<EnumerationEntry>() {
            new EnumerationEntry(0, T("Not_used")),
            new EnumerationEntry(15, T("SP_acc_DIN2512FormN")),
            new EnumerationEntry(16, T("SP_acc_DIN2526FormE")),
            new EnumerationEntry(17, T("SP_acc_ANSI")),
            new EnumerationEntry(18, T("S_Ch_acc_DIN2526FromB")),
            new EnumerationEntry(19, T("S_Ch_acc_ANSI")),
            new EnumerationEntry(20, T("S_T_T_50_acc_DIN2512FormN")),
            new EnumerationEntry(21, T("S_T_T_50_acc_DIN2526FormE")),
            new EnumerationEntry(22, T("S_T_T_50_acc_ANSI")),
            new EnumerationEntry(23, T("S_T_T_100_acc_DIN2512FormN")),
            new EnumerationEntry(24, T("S_T_T_100_acc_DIN2526FormE")),
            new EnumerationEntry(25, T("S_T_T_100_acc_ANSI")),
            new EnumerationEntry(26, T("S_T_T_150_acc_DIN2512FormN")),
            new EnumerationEntry(27, T("S_T_T_150_acc_DIN2526FormE")),
            new EnumerationEntry(28, T("S_T_T_150_acc_ANSI")),
            new EnumerationEntry(29, T("S_T_T_200_acc_DIN2512FormN")),
            new EnumerationEntry(30, T("S_T_T_200_acc_DIN2526FormE")),
            new EnumerationEntry(31, T("S_T_T_200_acc_ANSI")),
            new EnumerationEntry(32, T("S_TK_P")),
            new EnumerationEntry(33, T("S_TK_P2")),
            new EnumerationEntry(34, T("S_Comp")),
            new EnumerationEntry(35, T("S_CompCh")),
            new EnumerationEntry(36, T("S_Mazut")),
            new EnumerationEntry(37, T("S_Clamp")),
            new EnumerationEntry(38, T("S_DIN")),
            new EnumerationEntry(39, T("S_SMS_38")),
            new EnumerationEntry(40, T("S_SMS_50")),
            new EnumerationEntry(41, T("S_SMSG_38")),
            new EnumerationEntry(42, T("S_SMSG_50")),
            new EnumerationEntry(43, T("S_Homogenizer")),
            new EnumerationEntry(44, T("S_Varivent")),
            new EnumerationEntry(45, T("S_Level_25")),
            new EnumerationEntry(46, T("S_Level_50")),
            new EnumerationEntry(47, T("S_DRD")),
            new EnumerationEntry(48, T("S_CG1")),
            new EnumerationEntry(49, T("S_CGS1")),
            new EnumerationEntry(50, T("S_CGS1_1")),
            new EnumerationEntry(51, T("S_M48x3")),
            new EnumerationEntry(52, T("P_Bitum")),
            new EnumerationEntry(53, T("S_RCM30x2")),
            new EnumerationEntry(54, T("")),
            new EnumerationEntry(55, T("S_RCG1")),
            new EnumerationEntry(-6, T("Not_used")),
            new EnumerationEntry(-5, T("Reserved")),
            new EnumerationEntry(-4, T("Unknown")),
            new EnumerationEntry(-3, T("Special"))
        };

        /// <summary>
        /// Codes 0 to 19 without gaps plus the negative block, 24 entries; codes 1 to 14 use keys
        /// beginning with PN and codes 15 to 19 use underscore-prefixed keys ending in Lb.
        /// </summary>
        public static List<EnumerationEntry> NominalPressureEntries { get; } = new List<EnumerationEntry>()
        {
            new EnumerationEntry(0, T("Not_used")),
            new EnumerationEntry(1, T("PN2_5")),
            new EnumerationEntry(2, T("PN6")),
            new EnumerationEntry(3, T("PN10")),
            new EnumerationEntry(4, T("PN16")),
            new EnumerationEntry(5, T("PN20")),
            new EnumerationEntry(6, T("PN25")),
            new EnumerationEntry(7, T("PN40")),
            new EnumerationEntry(8, T("PN50")),
            new EnumerationEntry(9, T("PN63")),
            new EnumerationEntry(10, T("PN100")),
            new EnumerationEntry(11, T("PN110")),
            new EnumerationEntry(12, T("PN150")),
            new EnumerationEntry(13, T("PN160")),
            new EnumerationEntry(14, T("PN260")),
            new EnumerationEntry(15, T("_150Lb")),
            new EnumerationEntry(16, T("_300Lb")),
            new EnumerationEntry(17, T("_600Lb")),
            new EnumerationEntry(18, T("_1500Lb")),
            new EnumerationEntry(19, T("_2500Lb")),
            new EnumerationEntry(-6, T("Not_used")),
            new EnumerationEntry(-5, T("Reserved")),
            new EnumerationEntry(-4, T("Unknown")),
            new EnumerationEntry(-3, T("Special"))
        };

        /// <summary>
        /// Codes 0 to 27 without gaps plus the negative block, 32 entries. From code 4 up, the
        /// length in each key is two less than the code; for example, code 12 is paired with the 10
        /// m key and code 27 with the 25 m key.
        /// </summary>
        public static List<EnumerationEntry> LengthCapillaryEntries { get; } = new List<EnumerationEntry>() {
            new EnumerationEntry(0, T("Not_used")),
            new EnumerationEntry(1, T("_0_5m")),
            new EnumerationEntry(2, T("_1m")),
            new EnumerationEntry(3, T("_1_5m")),
            new EnumerationEntry(4, T("_2m")),
            new EnumerationEntry(5, T("_3m")),
            new EnumerationEntry(6, T("_4m")),
            new EnumerationEntry(7, T("_5m")),
            new EnumerationEntry(8, T("_6m")),
            new EnumerationEntry(9, T("_7m")),
            new EnumerationEntry(10, T("_8m")),
            new EnumerationEntry(11, T("_9m")),
            new EnumerationEntry(12, T("_10m")),
            new EnumerationEntry(13, T("_11m")),
            new EnumerationEntry(14, T("_12m")),
            new EnumerationEntry(15, T("_13m")),
            new EnumerationEntry(16, T("_14m")),
            new EnumerationEntry(17, T("_15m")),
            new EnumerationEntry(18, T("_16m")),
            new EnumerationEntry(19, T("_17m")),
            new EnumerationEntry(20, T("_18m")),
            new EnumerationEntry(21, T("_19m")),
            new EnumerationEntry(22, T("_20m")),
            new EnumerationEntry(23, T("_21m")),
            new EnumerationEntry(24, T("_22m")),
            new EnumerationEntry(25, T("_23m")),
            new EnumerationEntry(26, T("_24m")),
            new EnumerationEntry(27, T("_25m")),
            new EnumerationEntry(-6, T("Not_used")),
            new EnumerationEntry(-5, T("Reserved")),
            new EnumerationEntry(-4, T("Unknown")),
            new EnumerationEntry(-3, T("Special"))
        };

        /// <summary>
        /// Codes 0 to 5 plus the negative block, 10 entries; codes 1 and 2 name a single side and
        /// codes 3 to 5 name both sides in their keys.
        /// </summary>
        public static List<EnumerationEntry> ConfigurationOfSealEntries { get; } = new List<EnumerationEntry>() {
            new EnumerationEntry(0, T("Not_used")),
            new EnumerationEntry(1, T("H")),
            new EnumerationEntry(2, T("L")),
            new EnumerationEntry(3, T("H_L_remote_seal")),
            new EnumerationEntry(4, T("H_remote_seal_L")),
            new EnumerationEntry(5, T("H_remote_seal_L_remote_seal")),
            new EnumerationEntry(-6, T("Not_used")),
            new EnumerationEntry(-5, T("Reserved")),
            new EnumerationEntry(-4, T("Unknown")),
            new EnumerationEntry(-3, T("Special"))
        };

        /// <summary>
        /// Codes 0 to 8 are paired with keys that appear in alphabetical order, so the code follows
        /// the key's alphabetical rank; adding a key in the middle would shift every later code
        /// unless the existing codes are kept as written. No negative codes are present.
        /// </summary>
        public static List<EnumerationEntry> DeviceVariableAssignmentsEntires { get; } = new List<EnumerationEntry>()
        {
            new EnumerationEntry(0, T("BatteryLife")),
            new EnumerationEntry(1, T("BatteryVoltage")),
            new EnumerationEntry(2, T("LoopCurrent")),
            new EnumerationEntry(3, T("NotUsed")),
            new EnumerationEntry(4, T("PercentRange")),
            new EnumerationEntry(5, T("PrimaryVariable")),
            new EnumerationEntry(6, T("QuaternaryVariable")),
            new EnumerationEntry(7, T("SecondaryVariable")),
            new EnumerationEntry(8, T("TertiaryVariable"))
        };

        /// <summary>
        /// The same pattern as the assignment table: 12 entries, codes 0 to 11, keys in
        /// alphabetical order, no negative block.
        /// </summary>
        public static List<EnumerationEntry> DeviceVariableFamilyEntires { get; } = new List<EnumerationEntry>()
        {
            new EnumerationEntry(0, T("Conductivity")),
            new EnumerationEntry(1, T("CoriolisFlow")),
            new EnumerationEntry(2, T("Level")),
            new EnumerationEntry(3, T("MagFlow")),
            new EnumerationEntry(4, T("NotUsed")),
            new EnumerationEntry(5, T("pH")),
            new EnumerationEntry(6, T("Pressure")),
            new EnumerationEntry(7, T("SimplePidControl")),
            new EnumerationEntry(8, T("Temperature")),
            new EnumerationEntry(9, T("Totalizer")),
            new EnumerationEntry(10, T("ValveActuator")),
            new EnumerationEntry(11, T("VortexFlow"))
        };

        /// <summary>
        /// Three entries, and they are not in ascending code order, since 65 comes before 64; any
        /// reader that assumes sorted codes, such as a binary search, would miss entries here.
        /// Codes 1 to 63 have no entry.
        /// </summary>
        public static List<EnumerationEntry> DeviceVariableClassificationEntires { get; } = new List<EnumerationEntry>()
        {
            new EnumerationEntry(0, T("NotClassified")),
            new EnumerationEntry(65, T("Pressure")),
            new EnumerationEntry(64, T("Temperature"))
        };

        /// <summary>
        /// Used only by the filtration table, which passes its digits here instead of through T.
        /// </summary>
        protected static ResourceToken C(string constant)
        {
            // The text goes to the one-argument ResourceToken constructor with nothing else added.
            return new ResourceToken(constant);
        }

        /// <summary>
        /// Every table except the filtration table builds its labels through this helper. Being
        /// static, it can be called from the static property initializers above no matter where it
        /// is written in the class.
        /// </summary>
        protected static ResourceToken T(string constant)
        {
            // The first argument is always the same empty value and only the second, the caller's
            // key, varies, so two calls with equal keys give tokens built from equal arguments.
            return new ResourceToken("", constant);
        }
    }
}
