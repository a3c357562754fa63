/*
 * Defines read command 0x85 (133 decimal), whose reply is split into twelve parameter fields, each
 * given a start, a width, a data format and a parameter id. Nothing is added to RequestData, so
 * the request carries none of these fields and every value comes back only in the reply.
 */
using MmSoftware.DtmManager.Communication.Hart;

namespace CyraRel.HartLcd.Dtm.Commands
{
    public class Command133 : HartCommand
    {
        public Command133() : base(0x85, CommandType.Read)
        {
            // Each start plus width gives where a field ends: this one covers 0 to 8, and the next
            // field begins at 8; the last field, at 40 with width 8, ends at 48.
            var lcdLocalControlRespData = new HartParameterCommandData(0, 8, HartCommandDataFormat.UNSIGNED8, ParameterIds.LcdLocalControlId);
            var lcdMeterConfigurationRespData = new HartParameterCommandData(8, 8, HartCommandDataFormat.UNSIGNED8, ParameterIds.LcdMeterConfigurationId);
            // The four width-1 fields at 23, 22, 21 and 20 are declared from the highest start
            // down, so declaration order does not follow position.
            var lcdMeterInversionModeRespData = new HartParameterCommandData(23, 1, HartCommandDataFormat.UNSIGNED8, ParameterIds.LcdMeterInversionModeId);
            var lcdMeterRotationModeRespData = new HartParameterCommandData(22, 1, HartCommandDataFormat.UNSIGNED8, ParameterIds.LcdMeterRotationModeId);
            var lcdMeterTestLCDModeRespData = new HartParameterCommandData(21, 1, HartCommandDataFormat.UNSIGNED8, ParameterIds.LcdMeterTestLCDModeId);
            var lcdMeterLCDBiasRatioModeRespData = new HartParameterCommandData(20, 1, HartCommandDataFormat.UNSIGNED8, ParameterIds.LcdMeterLCDBiasRatioModeId);
            var lcdMeterDispEBiasCntRespData = new HartParameterCommandData(24, 8, HartCommandDataFormat.UNSIGNED8, ParameterIds.LcdMeterDispEBiasCntId);
            var lcdMeterDisplayVariable1RespData = new HartParameterCommandData(39, 1, HartCommandDataFormat.UNSIGNED8, ParameterIds.LcdMeterDisplayVariable1Id);
            // Display variable 2 spans 37 and 38 (37+2=39), and display variable 1 starts right
            // after it at 39.
            var lcdMeterDisplayVariable2RespData = new HartParameterCommandData(37, 2, HartCommandDataFormat.UNSIGNED8, ParameterIds.LcdMeterDisplayVariable2Id);
            // The display unit is the only field here with ENUM format; every other field uses
            // UNSIGNED8.
            var lcdMeterDisplayUnitRespData = new HartParameterCommandData(36, 1, HartCommandDataFormat.ENUM, ParameterIds.LcdMeterDisplayUnitId);
            // This field starts at 32 with width 4, ending at 36, where the display unit field
            // begins.
            var lcdMeterDisplayReadedConstRespData = new HartParameterCommandData(32, 4, HartCommandDataFormat.UNSIGNED8, ParameterIds.LcdMeterDisplayReadedConstId);
            var lcdMeterDisplayDecimalPointRespData = new HartParameterCommandData(40, 8, HartCommandDataFormat.UNSIGNED8, ParameterIds.LcdMeterDisplayDecimalPointId);

            // Fields are added in the order they were declared, not sorted by their start
            // positions.
            ResponseData.Add(lcdLocalControlRespData);
            ResponseData.Add(lcdMeterConfigurationRespData);
            ResponseData.Add(lcdMeterInversionModeRespData);
            ResponseData.Add(lcdMeterRotationModeRespData);
            ResponseData.Add(lcdMeterTestLCDModeRespData);
            ResponseData.Add(lcdMeterLCDBiasRatioModeRespData);
            ResponseData.Add(lcdMeterDispEBiasCntRespData);
            ResponseData.Add(lcdMeterDisplayVariable1RespData);
            ResponseData.Add(lcdMeterDisplayVariable2RespData);
            ResponseData.Add(lcdMeterDisplayUnitRespData);
            ResponseData.Add(lcdMeterDisplayReadedConstRespData);
            ResponseData.Add(lcdMeterDisplayDecimalPointRespData);
        }
    }
}
