/*
 * Registers the LCD display parameters on an offline parameter model, one call per parameter id,
 * each with a label, a value list where one applies, and a default. Enum parameters default to the
 * first entry of their enumeration list. Bool, unsigned and float parameters start at false or 0.
 * The registered ids are the twelve that Command132 fields name, plus user unit, shift and
 * amplification. The online model registers the same fifteen ids in the same order with the same
 * defaults.
 */
using MmSoftware.DtmManager.Parameter;
using MmSoftware.DtmManager.Parameter.Types;


using static CyraRel.HartUniversal.Dtm.ExtensionBase;

namespace CyraRel.HartLcd.Dtm
{
	/// <summary>
	/// Extends <see cref="OfflineParameterModel"/> with setup methods for HartLcd specific parameters.
	/// </summary>
	public static class OfflineParameterModelExtensions
	{
		/// <summary>
		/// Setups the HartLcd parameters.
		/// </summary>
		/// <param name="model">The model</param>
		public static void SetupHartLcdParameters(this OfflineParameterModel model)
		{
			// The default is the first list entry, value 0 (Enable).
			model.AddEnumParameter(
				ParameterIds.LcdLocalControlId,
				T(ParameterIds.LcdLocalControlId),
				ParametersEnumeration.LcdLocalControlEntries,
				ParametersEnumeration.LcdLocalControlEntries[0],
				C(""),
				true);

			model.AddEnumParameter(
				ParameterIds.LcdMeterConfigurationId,
				T(ParameterIds.LcdMeterConfigurationId),
				ParametersEnumeration.LcdMeterConfigurationEntries,
				ParametersEnumeration.LcdMeterConfigurationEntries[0],
				C(""),
				true);

			// The final flag is false only for inversion, rotation, test and bias ratio, the four
			// one-byte modes at Command132 offsets 20 to 23. Every other parameter here passes
			// true.
			model.AddEnumParameter(
				ParameterIds.LcdMeterInversionModeId,
				T(ParameterIds.LcdMeterInversionModeId),
				ParametersEnumeration.LcdMeterInversionModeEntries,
				ParametersEnumeration.LcdMeterInversionModeEntries[0],
				C(""),
				false);

			// The first rotation entry is value 0, labelled Rotation, so the default is Rotation,
			// not Normal.
			model.AddEnumParameter(
				ParameterIds.LcdMeterRotationModeId,
				T(ParameterIds.LcdMeterRotationModeId),
				ParametersEnumeration.LcdMeterRotationModeEntries,
				ParametersEnumeration.LcdMeterRotationModeEntries[0],
				C(""),
				false);

			model.AddEnumParameter(
				ParameterIds.LcdMeterTestLCDModeId,
				T(ParameterIds.LcdMeterTestLCDModeId),
				ParametersEnumeration.LcdMeterTestLCDModeEntries,
				ParametersEnumeration.LcdMeterTestLCDModeEntries[0],
				C(""),
				false);

			model.AddEnumParameter(
				ParameterIds.LcdMeterLCDBiasRatioModeId,
				T(ParameterIds.LcdMeterLCDBiasRatioModeId),
				ParametersEnumeration.LcdMeterLCDBiasRatioModeEntries,
				ParametersEnumeration.LcdMeterLCDBiasRatioModeEntries[0],
				C(""),
				false);

			model.AddEnumParameter(
				ParameterIds.LcdMeterDisplayVariable1Id,
				T(ParameterIds.LcdMeterDisplayVariable1Id),
				ParametersEnumeration.LcdMeterDisplayVariable1Entries,
				ParametersEnumeration.LcdMeterDisplayVariable1Entries[0],
				C(""),
				true);

			// Entries[0] is PrimaryValue with value 0. The list order 0, 2, 1, 3 does not change
			// that.
			model.AddEnumParameter(
				ParameterIds.LcdMeterDisplayVariable2Id,
				T(ParameterIds.LcdMeterDisplayVariable2Id),
				ParametersEnumeration.LcdMeterDisplayVariable2Entries,
				ParametersEnumeration.LcdMeterDisplayVariable2Entries[0],
				C(""),
				true);

			// This id is registered as a bool, although Command132 carries it as a one-byte Byte
			// field at offset 36.
			model.AddBoolParameter(
				ParameterIds.LcdMeterDisplayUnitId,
				T(ParameterIds.LcdMeterDisplayUnitId),
				false,
				C(""),
				true);

			model.AddUIntParameter(
				ParameterIds.LcdMeterDisplayReadedConstId,
				T(ParameterIds.LcdMeterDisplayReadedConstId),
				0,
				C(""),
				true);

			// The first entry is value 1 (_XXXXX), so the default decimal point value is 1, not 0.
			model.AddEnumParameter(
				ParameterIds.LcdMeterDisplayDecimalPointId,
				T(ParameterIds.LcdMeterDisplayDecimalPointId),
				ParametersEnumeration.LcdMeterDisplayDecimalPointEntries,
				ParametersEnumeration.LcdMeterDisplayDecimalPointEntries[0],
				C(""),
				true);

			// This id is registered as unsigned, although Command132 maps it to 8 bytes at offsets
			// 24 to 31 in Int64 format.
			model.AddUIntParameter(
				ParameterIds.LcdMeterDispEBiasCntId,
				T(ParameterIds.LcdMeterDispEBiasCntId),
				0,
				C(""),
				true);

			// The user unit text is limited to 7 characters, the width of its command field; longer input is bounded by
			// MaximumLength on the returned parameter.
			model.AddStringParameter(
				ParameterIds.LcdUserUnitId,
				T(ParameterIds.LcdUserUnitId),
				"",
				C(""),
				true).MaximumLength = 7;
            
			// Shift and amplification are float parameters that start at 0. No Command132 field
			// uses these ids.
			model.AddFloatParameter(
				ParameterIds.LcdRearrangeShiftId,
				T(ParameterIds.LcdRearrangeShiftId),
				0,
				C(""),
				true);

			model.AddFloatParameter(
				ParameterIds.LcdRearrangeAmplId,
				T(ParameterIds.LcdRearrangeAmplId),
				0,
				C(""),
				true);
		}
	}
}
