/*
 * Describes HART write command 132 by placing each LCD display setting at a fixed byte offset and
 * width in the command data. The constructor builds one field descriptor per setting, each with an
 * offset, a byte count, a format and a parameter id. It adds that same descriptor object to both
 * RequestData and ResponseData, so the bytes sent and the bytes answered follow one layout. The
 * parameter ids link each field to a parameter that SetupHartLcdParameters registers on the
 * offline and online models. No field here uses the user unit, shift or amplification ids.
 */
using MmSoftware.DtmManager.Communication.Hart;

namespace CyraRel.HartLcd.Dtm.Commands
{
	/// <summary>
	/// Command 132 - Write LCD display settings
	/// </summary>
	internal class Command132 : HartCommand
	{
	    /// <inheritdoc/>
		public Command132() : base(132, CommandType.Write)
		{
			// Layout sent and answered: control bytes 0-7, configuration 8-15, bias ratio
			// 20, test 21, rotation 22, inversion 23, offset count 24-31, read constant 32-35,
			// unit 36, variable 2 bytes 37-38, variable 1 byte 39, decimal point 40-47. No
			// parameter here covers bytes 16-19.
			HartParameterCommandData lcdLocalControlRespData = new HartParameterCommandData(
				byteIndex: 0,
				byteCount: 8,
				format: HartCommandDataFormat.Enum,
				nameId: ParameterIds.LcdLocalControlId);

			HartParameterCommandData lcdMeterConfigurationRespData = new HartParameterCommandData(
				byteIndex: 8,
				byteCount: 8,
				format: HartCommandDataFormat.Enum,
				nameId: ParameterIds.LcdMeterConfigurationId);

			HartParameterCommandData lcdMeterInversionModeGetRespData = new HartParameterCommandData(
				byteIndex: 23,
				byteCount: 1,
				format: HartCommandDataFormat.Enum,
				nameId: ParameterIds.LcdMeterInversionModeId);

			HartParameterCommandData lcdMeterRotationModeGetRespData = new HartParameterCommandData(
				byteIndex: 22,
				byteCount: 1,
				format: HartCommandDataFormat.Enum,
				nameId: ParameterIds.LcdMeterRotationModeId);

			HartParameterCommandData lcdMeterTestLCDModeGetRespData = new HartParameterCommandData(
				byteIndex: 21,
				byteCount: 1,
				format: HartCommandDataFormat.Enum,
				nameId: ParameterIds.LcdMeterTestLCDModeId);

			HartParameterCommandData lcdMeterLCDBiasRatioModeGetRespData = new HartParameterCommandData(
				byteIndex: 20,
				byteCount: 1,
				format: HartCommandDataFormat.Enum,
				nameId: ParameterIds.LcdMeterLCDBiasRatioModeId);

			// The offset count takes 8 bytes in Int64 format, while both models register this id
			// as an unsigned parameter defaulting to 0.
			HartParameterCommandData lcdMeterDispEBiasCntRespData = new HartParameterCommandData(
				byteIndex: 24,
				byteCount: 8,
				format: HartCommandDataFormat.Int64,
				nameId: ParameterIds.LcdMeterDispEBiasCntId);

			// Display variable 1 has one byte; its enumeration defines only values 0 (Current) and
			// 1 (PercentOfRange).
			HartParameterCommandData lcdMeterDisplayVariable1GetRespData = new HartParameterCommandData(
				byteIndex: 39,
				byteCount: 1,
				format: HartCommandDataFormat.Enum,
				nameId: ParameterIds.LcdMeterDisplayVariable1Id);

			// Display variable 2 gets two bytes. Its enumeration holds values 0 to 3, listed in
			// the order 0, 2, 1, 3, so a value's list position is not its number.
			HartParameterCommandData lcdMeterDisplayVariable2GetRespData = new HartParameterCommandData(
				byteIndex: 37,
				byteCount: 2,
				format: HartCommandDataFormat.Enum,
				nameId: ParameterIds.LcdMeterDisplayVariable2Id);

			// This is a one-byte field in Byte format, while both models register the same id as a
			// bool parameter defaulting to false.
			HartParameterCommandData lcdMeterDisplayUnitGetRespData = new HartParameterCommandData(
				byteIndex: 36,
				byteCount: 1,
				format: HartCommandDataFormat.Byte,
				nameId: ParameterIds.LcdMeterDisplayUnitId);

			HartParameterCommandData lcdMeterDisplayReadedConstGetRespData = new HartParameterCommandData(
				byteIndex: 32,
				byteCount: 4,
				format: HartCommandDataFormat.Int64,
				nameId: ParameterIds.LcdMeterDisplayReadedConstId);

			// The decimal point enumeration runs from value 1 (_XXXXX) to 6 and has no value 0.
			// The models default to its first entry, value 1.
			HartParameterCommandData lcdMeterDisplayDecimalPointGetRespData = new HartParameterCommandData(
				byteIndex: 40,
				byteCount: 8,
				format: HartCommandDataFormat.Enum,
				nameId: ParameterIds.LcdMeterDisplayDecimalPointId);

			// Each descriptor goes into both lists, so changing one field's offset or width
			// changes the request and the response together.
			RequestData.Add(lcdLocalControlRespData);
			ResponseData.Add(lcdLocalControlRespData);

			RequestData.Add(lcdMeterConfigurationRespData);
			ResponseData.Add(lcdMeterConfigurationRespData);

			// The four single-byte mode fields are added from offset 23 down to 20, the reverse of
			// their byte order, and ResponseData below gets them in that same order.
			RequestData.Add(lcdMeterInversionModeGetRespData);
			RequestData.Add(lcdMeterRotationModeGetRespData);
			RequestData.Add(lcdMeterTestLCDModeGetRespData);
			RequestData.Add(lcdMeterLCDBiasRatioModeGetRespData);
			ResponseData.Add(lcdMeterInversionModeGetRespData);
			ResponseData.Add(lcdMeterRotationModeGetRespData);
			ResponseData.Add(lcdMeterTestLCDModeGetRespData);
			ResponseData.Add(lcdMeterLCDBiasRatioModeGetRespData);
			
            RequestData.Add(lcdMeterDispEBiasCntRespData);
			ResponseData.Add(lcdMeterDispEBiasCntRespData);

			RequestData.Add(lcdMeterDisplayVariable1GetRespData);
			ResponseData.Add(lcdMeterDisplayVariable1GetRespData);
			RequestData.Add(lcdMeterDisplayVariable2GetRespData);
			ResponseData.Add(lcdMeterDisplayVariable2GetRespData);
			RequestData.Add(lcdMeterDisplayUnitGetRespData);
			ResponseData.Add(lcdMeterDisplayUnitGetRespData);
			RequestData.Add(lcdMeterDisplayReadedConstGetRespData);
			ResponseData.Add(lcdMeterDisplayReadedConstGetRespData);
			RequestData.Add(lcdMeterDisplayDecimalPointGetRespData);
			ResponseData.Add(lcdMeterDisplayDecimalPointGetRespData);
		}
	}
}
