/*
 * Holds fixed tables of selectable values for the device's configuration parameters, each pairing
 * an enum value, widened to Int64, with text obtained through T or C. The tables are static
 * get-only properties built by initializers, so each is created once, when the class is first
 * used, and every read returns that same list. Because T and C are called only then, the stored
 * text is whatever they returned at that moment. Several tables come as a full list plus _0 and _1
 * subsets that repeat its entries, so an edit to one entry often has to be repeated in each
 * related list.
 */
using System;
using System.Collections.Generic;
using MmSoftware.DtmManager.Parameter.Types;
using MmSoftware.Hart.HartDevices;
using MmSoftware.Hart.HartDevices.UniversalCmd;
using CyraRel.HartUniversal.Dtm;
using static CyraRel.HartUniversal.Dtm.ExtensionBase;

namespace CyraRel.MptSpecific.Dtm
{
	/// <summary>
	/// Has no instance state: every member is a static list, readable without creating an object.
	/// </summary>
	public class ParametersEnumeration
	{
		/// <summary>
		/// Six input ranges: the two ohm-keyed ranges of InputRanges_0_Entries, the two of
		/// InputRanges_1_Entries, and two keyed _zero_ that appear in neither subset. Values come
		/// from MPTTransmitterTypes while InputNamesEntries uses MPTSensorTypes, so equal numbers
		/// in the two lists need not mean the same thing.
		/// </summary>
		public static List<EnumerationEntry> InputRangesEntries { get; } = new List<EnumerationEntry>
			{
				new EnumerationEntry((Int64)MPTTransmitterTypes.TC_MV_LIN, T("_100_mV")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.TC_MV, T("_1_V")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.TC_OHM, T("_400_Ohm")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.TC_OHM_LIN, T("_2200_Ohm")),

				new EnumerationEntry((Int64)MPTTransmitterTypes.TC_ZERO_LIN, T("_zero_100mV")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.TC_ZERO, T("_zero_1V")),
			};

		/// <summary>
		/// Subset of InputRangesEntries holding only its two ohm-keyed ranges, with the parent's
		/// values and text keys repeated, so both places must change together.
		/// </summary>
		public static List<EnumerationEntry> InputRanges_0_Entries { get; } = new List<EnumerationEntry>
			{
				new EnumerationEntry((Int64)MPTTransmitterTypes.TC_OHM, T("_400_Ohm")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.TC_OHM_LIN, T("_2200_Ohm")),
			};

		/// <summary>
		/// Subset of InputRangesEntries with its two ranges keyed in mV and V; the parent's _zero_
		/// entries are left out.
		/// </summary>
		public static List<EnumerationEntry> InputRanges_1_Entries { get; } = new List<EnumerationEntry>
			{
				new EnumerationEntry((Int64)MPTTransmitterTypes.TC_MV_LIN, T("_100_mV")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.TC_MV, T("_1_V")),
			};

		/// <summary>
		/// The first entry, keyed Resistance, uses TC_OHM and the second, keyed Voltage, uses
		/// TC_MV, the same order as the ohm-keyed _0 and mV-keyed _1 range subsets.
		/// </summary>
		public static List<EnumerationEntry> InputNamesEntries { get; } = new List<EnumerationEntry>
			{
				new EnumerationEntry((Int64)MPTSensorTypes.TC_OHM, T("Resistance")),
				new EnumerationEntry((Int64)MPTSensorTypes.TC_MV, T("Voltage")),
			};

		/// <summary>
		/// Five wiring choices from MPTTransmitterTypes: three single-sensor ones followed by two
		/// keyed 2x2 and 2x3.
		/// </summary>
		public static List<EnumerationEntry> SensorConnectionsEntries { get; } = new List<EnumerationEntry>
			{
				new EnumerationEntry((Int64)MPTTransmitterTypes.TC_2_WIRES, T("_2_Wire")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.TC_3_WIRES, T("_3_Wire")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.TC_4_WIRES, T("_4_Wire")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.TC_2X2_WIRES, T("_2x2_Wire")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.TC_2X3_WIRES, T("_2x3_Wire")),

			};

		/// <summary>
		/// Base list of three CJC choices; internal and remote share one entry here, unlike
		/// CJCTypesMpt910Entries, which lists them separately.
		/// </summary>
		public static List<EnumerationEntry> CJCTypesEntries { get; } = new List<EnumerationEntry>
			{
				new EnumerationEntry((Int64)MPTTransmitterTypes.TC_NO_CJC, T("TC_NO_CJC")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.TC_INTERNAL_REMOTE_CJC, T("TC_INTERNAL_REMOTE_CJC")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.TC_USER_VALUE_CJC, T("TC_USER_VALUE_CJC")),
			};

		/// <summary>
		/// The three CJCTypesEntries entries followed by their TCX2 counterparts, six in all, each
		/// with a text key equal to its enum member name.
		/// </summary>
		public static List<EnumerationEntry> MyCJCTypesEntries { get; } = new List<EnumerationEntry>
			{
				new EnumerationEntry((Int64)MPTTransmitterTypes.TC_NO_CJC, T("TC_NO_CJC")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.TC_INTERNAL_REMOTE_CJC, T("TC_INTERNAL_REMOTE_CJC")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.TC_USER_VALUE_CJC, T("TC_USER_VALUE_CJC")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.TCX2_NO_CJC, T("TCX2_NO_CJC")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.TCX2_INTERNAL_REMOTE_CJC, T("TCX2_INTERNAL_REMOTE_CJC")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.TCX2_USER_VALUE_CJC, T("TCX2_USER_VALUE_CJC")),
			};

		/// <summary>
		/// Four CJC choices using the Mpt910_ enum members, but the text keys keep the TC_ prefix,
		/// so keys are shared with other lists while the stored numbers come from different
		/// members.
		/// </summary>
		public static List<EnumerationEntry> CJCTypesMpt910Entries { get; } = new List<EnumerationEntry>
			{
				new EnumerationEntry((Int64)MPTTransmitterTypes.Mpt910_NO_CJC, T("TC_NO_CJC")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.Mpt910_INTERNAL_CJC, T("TC_INTERNAL_CJC")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.Mpt910_USER_VALUE_CJC, T("TC_USER_VALUE_CJC")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.Mpt910_REMOTE_CJC, T("TC_REMOTE_CJC")),
			};

		/// <summary>
		/// Eight entries: four single-sensor CJC choices, then four TCX2 ones, both halves in the
		/// same no, internal, user-value, remote order.
		/// </summary>
		public static List<EnumerationEntry> MyCJCTypesMpt910Entries { get; } = new List<EnumerationEntry>
			{
				new EnumerationEntry((Int64)MPTTransmitterTypes.Mpt910_NO_CJC, T("TC_NO_CJC")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.Mpt910_INTERNAL_CJC, T("TC_INTERNAL_CJC")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.Mpt910_USER_VALUE_CJC, T("TC_USER_VALUE_CJC")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.TC_REMOTE_CJC, T("TC_REMOTE_CJC")),

				new EnumerationEntry((Int64)MPTTransmitterTypes.TCX2_NO_CJC, T("TCX2_NO_CJC")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.TCX2_INTERNAL_CJC, T("TCX2_INTERNAL_CJC")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.TCX2_USER_VALUE_CJC, T("TCX2_USER_VALUE_CJC")),
				new EnumerationEntry((Int64)MPTTransmitterTypes.TCX2_REMOTE_CJC, T("TCX2_REMOTE_CJC")),
			};

		/// <summary>
		/// Complete sensor list of 41 entries: None and UserTable, then 21 RTD types, then 18
		/// thermocouple types. Text goes through C rather than the T used by the range, wiring and
		/// CJC lists. The RTD block is repeated in SensorTypesEntries_0_Entries and the
		/// thermocouple block in SensorTypesEntries_1_Entries. To keep the lists in step, a sensor
		/// added here also needs adding there, at the same position.
		/// </summary>
		public static List<EnumerationEntry> SensorTypesEntries { get; } = new List<EnumerationEntry>
			{
				//MpT Values
				new EnumerationEntry((Int64)MPTSensorTypes.MPTSensor_NONE, C("None")),
				new EnumerationEntry((Int64)MPTSensorTypes.MPTSensor_USER, C("UserTable")),
			
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT10_3850, C("PT10_3850")),
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT10_3916, C("PT10_3916")),
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT10_391, C("PT10_391")),
		
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT50_3850, C("PT50_3850")),
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT50_3916, C("PT50_3916")),
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT50_391, C("PT50_391")),
		
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT100_3850, C("PT100_3850")),
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT100_3916, C("PT100_3916")),
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT100_391, C("PT100_391")),
		
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT200_3850, C("PT200_3850")),
		
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT500_3850, C("PT500_3850")),
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT500_391, C("PT500_391")),
		
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT1000_3850, C("PT1000_3850")),
		
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT98_3923, C("PT98_3923")),

				new EnumerationEntry((Int64)MPTSensorTypes.RTD_NI100, C("Ni100")),
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_NI100_617G, C("Ni100_617G")),

				new EnumerationEntry((Int64)MPTSensorTypes.RTD_CU50_426G, C("Cu50_426G")),
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_CU50_428, C("Cu50_428")),

				new EnumerationEntry((Int64)MPTSensorTypes.RTD_CU100, C("Cu100")),
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_CU100_426G, C("Cu100_426G")),
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_CU100_428, C("Cu100_428")),


				// Thermocouple values
				new EnumerationEntry((Int64)MPTSensorTypes.TC_B, C("TC_B")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_C, C("TC_C")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_D, C("TC_D")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_E, C("TC_E")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_G, C("TC_G")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_J, C("TC_J")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_K, C("TC_K")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_N, C("TC_N")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_R, C("TC_R")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_S, C("TC_S")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_T, C("TC_T")),
			
				new EnumerationEntry((Int64)MPTSensorTypes.TC_L, C("TC_L")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_Lgost, C("TC_Lgost")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_U, C("TC_U")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_W5_26, C("TC_PT20_PT40")),
				new EnumerationEntry((Int64)MPTSensorTypes.TC_Ir_Ir40, C("TC_Ir_Ir40")),
              new EnumerationEntry((Int64)MPTSensorTypes.TC_PLATINEL, C("TC_Platinel")),
              new EnumerationEntry((Int64)MPTSensorTypes.TC_NiMo, C("TC_Ni_NiMo")),

        };

		/// <summary>
		/// None, UserTable and the 21 RTD entries of SensorTypesEntries, 23 in all. The two leading
		/// entries also head SensorTypesEntries_1_Entries, so both subsets offer no sensor and a
		/// user table.
		/// </summary>
		public static List<EnumerationEntry> SensorTypesEntries_0_Entries { get; } = new List<EnumerationEntry>
			{

				//MpT RTD values	
				new EnumerationEntry((Int64)MPTSensorTypes.MPTSensor_NONE, C("None")),
				new EnumerationEntry((Int64)MPTSensorTypes.MPTSensor_USER, C("UserTable")),
			
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT10_3850, C("PT10_3850")),
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT10_3916, C("PT10_3916")),
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT10_391, C("PT10_391")),
		
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT50_3850, C("PT50_3850")),
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT50_3916, C("PT50_3916")),
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT50_391, C("PT50_391")),
		
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT100_3850, C("PT100_3850")),
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT100_3916, C("PT100_3916")),
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT100_391, C("PT100_391")),
		
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT200_3850, C("PT200_3850")),
		
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT500_3850, C("PT500_3850")),
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT500_391, C("PT500_391")),
		
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT1000_3850, C("PT1000_3850")),

				new EnumerationEntry((Int64)MPTSensorTypes.RTD_PT98_3923, C("PT98_3923")),

				new EnumerationEntry((Int64)MPTSensorTypes.RTD_NI100, C("Ni100")),
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_NI100_617G, C("Ni100_617G")),

				new EnumerationEntry((Int64)MPTSensorTypes.RTD_CU50_426G, C("Cu50_426G")),
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_CU50_428, C("Cu50_428")),

				new EnumerationEntry((Int64)MPTSensorTypes.RTD_CU100, C("Cu100")),
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_CU100_426G, C("Cu100_426G")),
				new EnumerationEntry((Int64)MPTSensorTypes.RTD_CU100_428, C("Cu100_428")),
			};

		/// <summary>
		/// None, UserTable and the 18 thermocouple entries of SensorTypesEntries, 20 in all.
		/// TC_W5_26 appears under the text key TC_PT20_PT40, so searching the text keys by enum
		/// name will not find it.
		/// </summary>
		public static List<EnumerationEntry> SensorTypesEntries_1_Entries { get; } = new List<EnumerationEntry>
			{
				//TC values
				new EnumerationEntry((Int64)MPTSensorTypes.MPTSensor_NONE, C("None")),
				new EnumerationEntry((Int64)MPTSensorTypes.MPTSensor_USER, C("UserTable")),
			
				new EnumerationEntry((Int64)MPTSensorTypes.TC_B, C("TC_B")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_C, C("TC_C")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_D, C("TC_D")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_E, C("TC_E")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_G, C("TC_G")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_J, C("TC_J")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_K, C("TC_K")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_N, C("TC_N")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_R, C("TC_R")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_S, C("TC_S")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_T, C("TC_T")),
			
				new EnumerationEntry((Int64)MPTSensorTypes.TC_L, C("TC_L")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_Lgost, C("TC_Lgost")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_U, C("TC_U")),

				new EnumerationEntry((Int64)MPTSensorTypes.TC_W5_26, C("TC_PT20_PT40")),
				new EnumerationEntry((Int64)MPTSensorTypes.TC_Ir_Ir40, C("TC_Ir_Ir40")),
              new EnumerationEntry((Int64)MPTSensorTypes.TC_PLATINEL, C("TC_Platinel")),
              new EnumerationEntry((Int64)MPTSensorTypes.TC_NiMo, C("TC_Ni_NiMo")),
      };

		/// <summary>
		/// Eight ways to form the measured value from SV1 and SV2: either alone, the two
		/// differences, two kinds of average, the minimum or the maximum.
		/// </summary>
		public static List<EnumerationEntry> MeasureTypeEntries { get; } = new List<EnumerationEntry>
			{
				new EnumerationEntry((Int64)MPTMeasureTypes.MEASURE_SV1, T("SV1")),
				new EnumerationEntry((Int64)MPTMeasureTypes.MEASURE_SV2, T("SV2")),
				new EnumerationEntry((Int64)MPTMeasureTypes.MEASURE_SV1_MINUS_SV2, T("SV1_minus_SV2")),
				new EnumerationEntry((Int64)MPTMeasureTypes.MEASURE_SV2_MINUS_SV1, T("SV2_minus_SV1")),
				new EnumerationEntry((Int64)MPTMeasureTypes.MEASURE_AVERAGE, T("Average")),
				new EnumerationEntry((Int64)MPTMeasureTypes.MEASURE_AVERAGE_IF_BOTH_VALID, T("AverageIfBothValid")),
				new EnumerationEntry((Int64)MPTMeasureTypes.MEASURE_MIN, T("Min")),
				new EnumerationEntry((Int64)MPTMeasureTypes.MEASURE_MAX, T("Max")),
			};

		/// <summary>
		/// Two range modes; the 0 and 1 in the text keys follow list order, with NOT_ADAPT_RANGE
		/// first.
		/// </summary>
		public static List<EnumerationEntry> IModeEntries { get; } = new List<EnumerationEntry>
			{
				new EnumerationEntry((Int64)SensorPVModeEnum.NOT_ADAPT_RANGE, T("current_range_mode_0_EnumDescr")),
				new EnumerationEntry((Int64)SensorPVModeEnum.ADAPT_RANGE, T("current_range_mode_1_EnumDescr"))
			};

		/// <summary>
		/// The text keys here do not follow the enum names: AlarmFixed is keyed ALARM_CURRENT_LO,
		/// SaturationFixed ALARM_CURRENT_HI, CustomFixed ALARM_CURRENT_CUSTOM and Hold
		/// ALARM_CURRENT_LAST_VALUE. Renaming either side means checking the pairing by hand.
		/// </summary>
		public static List<EnumerationEntry> CustomAlarmModeEntries { get; } = new List<EnumerationEntry>
		{
			new EnumerationEntry((Int64)AlarmCurrentSelection.AlarmFixed, T("ALARM_CURRENT_LO")),
			new EnumerationEntry((Int64)AlarmCurrentSelection.SaturationFixed, T("ALARM_CURRENT_HI")),
			new EnumerationEntry((Int64)AlarmCurrentSelection.CustomFixed, T("ALARM_CURRENT_CUSTOM")),
			new EnumerationEntry((Int64)AlarmCurrentSelection.Hold, T("ALARM_CURRENT_LAST_VALUE")),
		};

    }
}
