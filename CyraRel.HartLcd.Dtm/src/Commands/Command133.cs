using MmSoftware.DtmManager.Communication.Hart;

namespace CyraRel.HartLcd.Dtm.Commands
{
    public class Command133 : HartCommand
    {
        /// <summary>
        /// 0x85 is 133 decimal, matching the class name. This is a read, so only ResponseData is
        /// filled and nothing is sent in the request.
        /// </summary>
        public Command133() : base(0x85, CommandType.Read)
        {
            var p251 = new HartParameterCommandData(0, 8, HartCommandDataFormat.UNSIGNED8, ParameterIds.LcdLocalControlId);
            var p252 = new HartParameterCommandData(8, 8, HartCommandDataFormat.UNSIGNED8, ParameterIds.LcdMeterConfigurationId);
            // Inversion, rotation, test and bias-ratio modes are one-wide fields at 23 down to 20.
            // They sit between the fields at 8 and 24, so their offsets must not shift when
            // neighbours change.
            var p253 = new HartParameterCommandData(23, 1, HartCommandDataFormat.UNSIGNED8, ParameterIds.LcdMeterInversionModeId);
            var p254 = new HartParameterCommandData(22, 1, HartCommandDataFormat.UNSIGNED8, ParameterIds.LcdMeterRotationModeId);
            var p255 = new HartParameterCommandData(21, 1, HartCommandDataFormat.UNSIGNED8, ParameterIds.LcdMeterTestLCDModeId);
            var p256 = new HartParameterCommandData(20, 1, HartCommandDataFormat.UNSIGNED8, ParameterIds.LcdMeterLCDBiasRatioModeId);
            var p257 = new HartParameterCommandData(24, 8, HartCommandDataFormat.UNSIGNED8, ParameterIds.LcdMeterDispEBiasCntId);
            // Display variable 1, variable 2 (two wide), unit and the read constant together span
            // 32 to 39. They are listed out of offset order, so keep each offset tied to its
            // parameter, not to its list position.
            var p258 = new HartParameterCommandData(39, 1, HartCommandDataFormat.UNSIGNED8, ParameterIds.LcdMeterDisplayVariable1Id);
            var p259 = new HartParameterCommandData(37, 2, HartCommandDataFormat.UNSIGNED8, ParameterIds.LcdMeterDisplayVariable2Id);
            var p260 = new HartParameterCommandData(36, 1, HartCommandDataFormat.ENUM, ParameterIds.LcdMeterDisplayUnitId);
            var p261 = new HartParameterCommandData(32, 4, HartCommandDataFormat.UNSIGNED8, ParameterIds.LcdMeterDisplayReadedConstId);
            var p262 = new HartParameterCommandData(40, 8, HartCommandDataFormat.UNSIGNED8, ParameterIds.LcdMeterDisplayDecimalPointId);

            // Order of adding need not follow offsets; each entry carries its own position.
            ResponseData.Add(p251);
            ResponseData.Add(p252);
            ResponseData.Add(p253);
            ResponseData.Add(p254);
            ResponseData.Add(p255);
            ResponseData.Add(p256);
            ResponseData.Add(p257);
            ResponseData.Add(p258);
            ResponseData.Add(p259);
            ResponseData.Add(p260);
            ResponseData.Add(p261);
            ResponseData.Add(p262);
        }
    }
}
