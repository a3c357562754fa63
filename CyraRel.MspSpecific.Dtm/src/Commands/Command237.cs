/*
 * Constant-length command 0xED (237) whose response holds four working limits, each a one-byte
 * enumerated unit followed by a 32-bit float. Offsets are in bits; the eight fields run back to
 * back and end at bit 160, giving 20 bytes.
 */
namespace CyraRel.MspSpecific.Dtm.Commands
{
    using MmSoftware.DtmManager.Communication.Hart;
    public class Command237 : HartCommand
    {
        public Command237() : 
                base(0xed, MmSoftware.DtmManager.Communication.Hart.CommandType.ConstantLength)
        {
            // Pressure: maximum unit at 0, value at 8 to 39; minimum unit at 40 (0x28), value at
            // 48 (0x30) to 79.
            HartParameterCommandData dataMaxWorkPressUnit = new HartParameterCommandData(0x0, 8, HartCommandDataFormat.Enumerated, ParameterIds.MaxWorkPressureUnitId);
            HartParameterCommandData dataMaxWorkPress = new HartParameterCommandData(0x8, 32, HartCommandDataFormat.Float, ParameterIds.MaxWorkPressureId);
            HartParameterCommandData dataMinWorkPressUnit = new HartParameterCommandData(0x28, 8, HartCommandDataFormat.Enumerated, ParameterIds.MinWorkPressureUnitId);
            HartParameterCommandData dataMinWorkPress = new HartParameterCommandData(0x30, 32, HartCommandDataFormat.Float, ParameterIds.MinWorkPressureId);
            // Temperature puts the minimum first, unit at 80 (0x50) and value at 88 (0x58); the
            // maximum unit sits at 120, which is 0x78, and its value at 0x80.
            HartParameterCommandData dataMinWorkTempUnit = new HartParameterCommandData(0x50, 8, HartCommandDataFormat.Enumerated, ParameterIds.MinWorkTemperatureUnitId);
            HartParameterCommandData dataMinWorkTemp = new HartParameterCommandData(0x58, 32, HartCommandDataFormat.Float, ParameterIds.MinWorkTemperatureId);
            HartParameterCommandData dataMaxWorkTempUnit = new HartParameterCommandData(120, 8, HartCommandDataFormat.Enumerated, ParameterIds.MaxWorkTemperatureUnitId);
            HartParameterCommandData dataMaxWorkTemp = new HartParameterCommandData(0x80, 0x20, HartCommandDataFormat.Float, ParameterIds.MaxWorkTemperatureId);
            this.ResponseData.Add(dataMaxWorkPressUnit);
            this.ResponseData.Add(dataMaxWorkPress);
            this.ResponseData.Add(dataMinWorkPressUnit);
            this.ResponseData.Add(dataMinWorkPress);
            // The maximum temperature pair is added before the minimum pair, the reverse of their
            // offsets.
            this.ResponseData.Add(dataMaxWorkTempUnit);
            this.ResponseData.Add(dataMaxWorkTemp);
            this.ResponseData.Add(dataMinWorkTempUnit);
            this.ResponseData.Add(dataMinWorkTemp);
        }
    }
}
