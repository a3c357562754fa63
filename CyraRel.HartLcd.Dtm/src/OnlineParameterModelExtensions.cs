/*
 * Registers, on an online parameter model, the same fifteen LCD parameters as the offline model,
 * in the same order and with the same labels, value lists and defaults. Each call passes five
 * flags after the C("") argument. Most calls use true, true, true, false, false. The inversion,
 * rotation, test and bias ratio modes use false, true, false, false, false. The last three calls
 * differ in the fourth flag, as noted at the user unit. The fifth flag is false in every call.
 */
using MmSoftware.DtmManager.Parameter;
using MmSoftware.DtmManager.Parameter.Types;


using static CyraRel.HartUniversal.Dtm.ExtensionBase;

namespace CyraRel.HartLcd.Dtm
{
	/// <summary>
	/// Extends <see cref="OnlineParameterModel"/> with setup methods for HartLcd specific parameters.
	/// </summary>
	public static class OnlineParameterModelExtensions
	{
		/// <summary>
		/// Setups the HartLcd parameters.
		/// </summary>
		/// <param name="model">The model</param>
		public static void SetupHartLcdParameters(this OnlineParameterModel model)
		{
			// The first flag equals the single flag the offline model passes for the same id:
			// false only for the four mode parameters, true elsewhere.
			model.AddEnumParameter(
				ParameterIds.LcdLocalControlId,
				T(ParameterIds.LcdLocalControlId),
				ParametersEnumeration.LcdLocalControlEntries,
				ParametersEnumeration.LcdLocalControlEntries[0],
				C(""),
				true,
				true,
				true,
				false,
				false);

			model.AddEnumParameter(
				ParameterIds.LcdMeterConfigurationId,
				T(ParameterIds.LcdMeterConfigurationId),
				ParametersEnumeration.LcdMeterConfigurationEntries,
				ParametersEnumeration.LcdMeterConfigurationEntries[0],
				C(""),
				true,
				true,
				true,
				false,
				false);

			// For the four mode parameters the first and third flags are false, while the second
			// flag stays true as in every other call.
			model.AddEnumParameter(
				ParameterIds.LcdMeterInversionModeId,
				T(ParameterIds.LcdMeterInversionModeId),
				ParametersEnumeration.LcdMeterInversionModeEntries,
				ParametersEnumeration.LcdMeterInversionModeEntries[0],
				C(""),
				false,
				true,
				false,
				false,
				false);

			model.AddEnumParameter(
				ParameterIds.LcdMeterRotationModeId,
				T(ParameterIds.LcdMeterRotationModeId),
				ParametersEnumeration.LcdMeterRotationModeEntries,
				ParametersEnumeration.LcdMeterRotationModeEntries[0],
				C(""),
				false,
				true,
				false,
				false,
				false);

			model.AddEnumParameter(
				ParameterIds.LcdMeterTestLCDModeId,
				T(ParameterIds.LcdMeterTestLCDModeId),
				ParametersEnumeration.LcdMeterTestLCDModeEntries,
				ParametersEnumeration.LcdMeterTestLCDModeEntries[0],
				C(""),
				false,
				true,
				false,
				false,
				false);

			// Bias ratio is the last of the four false, true, false mode parameters. Its default
			// is the first entry, value 0.
			model.AddEnumParameter(
				ParameterIds.LcdMeterLCDBiasRatioModeId,
				T(ParameterIds.LcdMeterLCDBiasRatioModeId),
				ParametersEnumeration.LcdMeterLCDBiasRatioModeEntries,
				ParametersEnumeration.LcdMeterLCDBiasRatioModeEntries[0],
				C(""),
				false,
				true,
				false,
				false,
				false);

			model.AddEnumParameter(
				ParameterIds.LcdMeterDisplayVariable1Id,
				T(ParameterIds.LcdMeterDisplayVariable1Id),
				ParametersEnumeration.LcdMeterDisplayVariable1Entries,
				ParametersEnumeration.LcdMeterDisplayVariable1Entries[0],
				C(""),
				true,
				true,
				true,
				false,
				false);

			// As in the offline model, the default Entries[0] is PrimaryValue, value 0, despite
			// the list order 0, 2, 1, 3.
			model.AddEnumParameter(
				ParameterIds.LcdMeterDisplayVariable2Id,
				T(ParameterIds.LcdMeterDisplayVariable2Id),
				ParametersEnumeration.LcdMeterDisplayVariable2Entries,
				ParametersEnumeration.LcdMeterDisplayVariable2Entries[0],
				C(""),
				true,
				true,
				true,
				false,
				false);

			// This id is a bool here, matching the offline model, while Command132 sends it as a
			// one-byte Byte field.
			model.AddBoolParameter(
				ParameterIds.LcdMeterDisplayUnitId,
				T(ParameterIds.LcdMeterDisplayUnitId),
				false,
				C(""),
				true,
				true,
				true,
				false,
				false);

			model.AddUIntParameter(
				ParameterIds.LcdMeterDisplayReadedConstId,
				T(ParameterIds.LcdMeterDisplayReadedConstId),
				0,
				C(""),
				true,
				true,
				true,
				false,
				false);

			// The default is value 1, the first decimal point entry, because that list has no
			// value 0.
			model.AddEnumParameter(
				ParameterIds.LcdMeterDisplayDecimalPointId,
				T(ParameterIds.LcdMeterDisplayDecimalPointId),
				ParametersEnumeration.LcdMeterDisplayDecimalPointEntries,
				ParametersEnumeration.LcdMeterDisplayDecimalPointEntries[0],
				C(""),
				true,
				true,
				true,
				false,
				false);

			// This id is registered as unsigned with default 0, while Command132 maps it to 8
			// bytes at offsets 24 to 31 in Int64 format.
			model.AddUIntParameter(
				ParameterIds.LcdMeterDispEBiasCntId,
				T(ParameterIds.LcdMeterDispEBiasCntId),
				0,
				C(""),
				true,
				true,
				true,
				false,
				false);

			// The user unit, shift and amplification are the only parameters whose fourth flag is
			// true; all others pass false there. The 7 character limit matches the offline model.
			model.AddStringParameter(
				ParameterIds.LcdUserUnitId,
				T(ParameterIds.LcdUserUnitId),
				"",
				C(""),
				true,
				true,
				true,
				true,
				false).MaximumLength = 7;
            
			// Shift and amplification are float parameters starting at 0. No Command132 field
			// carries them, so that command neither sends nor receives them.
			model.AddFloatParameter(
				ParameterIds.LcdRearrangeShiftId,
				T(ParameterIds.LcdRearrangeShiftId),
				0,
				C(""),
				true,
				true,
				true,
				true,
				false);

			model.AddFloatParameter(
				ParameterIds.LcdRearrangeAmplId,
				T(ParameterIds.LcdRearrangeAmplId),
				0,
				C(""),
				true,
				true,
				true,
				true,
				false);
		}
	}
}
