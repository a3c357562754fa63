/*
 * Declares the manufacturer-specific HART commands 129–142 as field maps: each constructor passes
 * the command number and a read or write type to HartCommand, then adds HartParameterCommandData
 * entries to RequestData and/or ResponseData. Each entry links a parameter ID to a place in the
 * data bytes, given as a bit offset and a bit width; for example, 0+8 gives offset 8 and 8+32
 * gives offset 40. Read commands fill only ResponseData. Write commands add the same field
 * variables to both lists, so a request and its echoed response share one layout. Commands 141 and
 * 142 describe the same 32-bit layout for writing and reading.
 */
using MmSoftware.DtmManager.Communication.Hart;
using CyraRel.HartUniversal.Dtm.Commands;

namespace CyraRel.MpcSpecific.Dtm.Commands
{
  /// <summary>
  /// Reads the sensor and current trim points as one 144-bit (18-byte) response: sensor unit, lower
  /// and upper sensor points, current unit, and lower and upper current points.
  /// </summary>
  internal class Command129: HartCommand
  {
    public Command129()
      : base(129, CommandType.Read)
    {
      // The fields tile without gaps: unit at bits 0–7, lower sensor point at 8–39, upper sensor
      // point at 40–71, current unit at 72–79, lower current point at 80–111 and upper current
      // point at 112–143.
      HartParameterCommandData unitCommandData =
        new HartParameterCommandData(0, 8, HartCommandDataFormat.Enumeration, ParameterIds.SensorTrimPointUnitId); 
      HartParameterCommandData lowerSensorTrimPointCommandData =
        new HartParameterCommandData(8, 32, HartCommandDataFormat.Float, ParameterIds.SensorLowerTrimPointId);
      HartParameterCommandData upperSensorTrimPointCommandData =
        new HartParameterCommandData(40, 32, HartCommandDataFormat.Float, ParameterIds.SensorUpperTrimPointId);
      HartParameterCommandData lowerCurrentTrimPointCommandData =
        new HartParameterCommandData(80, 32, HartCommandDataFormat.Float, ParameterIds.CurrentLowerTrimPointId);
      HartParameterCommandData upperCurrentTrimPointCommandData =
        new HartParameterCommandData(112, 32, HartCommandDataFormat.Float, ParameterIds.CurrentUpperTrimPointId);
      // Declared last but sits at offset 72, between the upper sensor point (ending at bit 71) and
      // the lower current point (starting at bit 80).
      HartParameterCommandData currentUnitCommandData =
        new HartParameterCommandData(72, 8, HartCommandDataFormat.Enumeration, ParameterIds.CurrentTrimPointUnitId); 

      ResponseData.Add(unitCommandData);
      ResponseData.Add(lowerSensorTrimPointCommandData);
      ResponseData.Add(upperSensorTrimPointCommandData);
      // Added fourth, matching its offset position, even though it is constructed last.
      ResponseData.Add(currentUnitCommandData);
      ResponseData.Add(lowerCurrentTrimPointCommandData);
      ResponseData.Add(upperCurrentTrimPointCommandData);
    }
  }

  internal class Command130 : HartCommand
  {
    public Command130()
      : base(130, CommandType.Write)
    {
      // Starts at bit 8, so this command maps nothing to bits 0–7 of the request; the float
      // follows at bits 16–47.
      HartParameterCommandData unitCommandData =
        new HartParameterCommandData(8, 8, HartCommandDataFormat.Enumeration, ParameterIds.SensorTrimPointUnitId);
      HartParameterCommandData upperSensorTrimPointCommandData =
        new HartParameterCommandData(16, 32, HartCommandDataFormat.Float, ParameterIds.SensorUpperTrimPointId);

      RequestData.Add(unitCommandData);
      RequestData.Add(upperSensorTrimPointCommandData);
      // The same two field variables are listed for the response, so the device's echo is read
      // back at the same offsets that were written.
      ResponseData.Add(unitCommandData);
      ResponseData.Add(upperSensorTrimPointCommandData);
      // Response codes 11 and 14 are registered as errors with text keys. Command131 uses a longer
      // key for code 11 and the same key for code 14.
      this.AddResponseCode(11, ResponseCodeType.Error, "excess_correction");
      this.AddResponseCode(14, ResponseCodeType.Error, "span_too_small");
    }
  }

  /// <summary>
  /// The lower-point counterpart of Command130, with the same offsets, lists and response codes.
  /// </summary>
  internal class Command131 : HartCommand
  {
    public Command131()
      : base(131, CommandType.Write)
    {
      HartParameterCommandData unitCommandData =
        new HartParameterCommandData(8, 8, HartCommandDataFormat.Enumeration, ParameterIds.SensorTrimPointUnitId);
      HartParameterCommandData lowerSensorTrimPointCommandData =
        new HartParameterCommandData(16, 32, HartCommandDataFormat.Float, ParameterIds.SensorLowerTrimPointId);

      RequestData.Add(unitCommandData);
      RequestData.Add(lowerSensorTrimPointCommandData);
      ResponseData.Add(unitCommandData);
      ResponseData.Add(lowerSensorTrimPointCommandData);
      this.AddResponseCode(11, ResponseCodeType.Error, "excess_correction_factors_out_of_limits");
      this.AddResponseCode(14, ResponseCodeType.Error, "span_too_small");
    }
  }

  /// <summary>
  /// Registers write command 138 with no request or response fields, so it sends and expects no
  /// mapped data.
  /// </summary>
  class Command138 : HartCommand
  {
    public Command138()
      : base(138, CommandType.Write)
    {
    }
  }

  /// <summary>
  /// Writes one 32-bit block. Bytes 0–2 hold two bit-enumerated values and the filtration byte, and
  /// byte 3 is split into eight single-bit flags.
  /// </summary>
  class Command141 : HartCommand
  {
    public Command141()
      :base(141, CommandType.Write)
    {
      //RequestData/ResponseDatas
      HartParameterCommandData current_ConstCommandData = new HartParameterCommandData(24, 1, HartCommandDataFormat.Unsigned, ParameterIds.CurrentRangeModeId);
      // The single-bit flags fill bits 24–31, and the alarm config numbers run downward as the
      // offset rises: config 6 is at bit 26 and config 1 at bit 31.
      HartParameterCommandData current_AlarmCommandData = new HartParameterCommandData(25, 1, HartCommandDataFormat.Unsigned, ParameterIds.CurrentAlarmId);
      HartParameterCommandData const6CommandData = new HartParameterCommandData(26, 1, HartCommandDataFormat.Unsigned, ParameterIds.AlarmsConfig6Id);
      HartParameterCommandData const5CommandData = new HartParameterCommandData(27, 1, HartCommandDataFormat.Unsigned, ParameterIds.AlarmsConfig5Id);
      HartParameterCommandData const4CommandData = new HartParameterCommandData(28, 1, HartCommandDataFormat.Unsigned, ParameterIds.AlarmsConfig4Id);
      HartParameterCommandData const3CommandData = new HartParameterCommandData(29, 1, HartCommandDataFormat.Unsigned, ParameterIds.AlarmsConfig3Id);
      HartParameterCommandData const2CommandData = new HartParameterCommandData(30, 1, HartCommandDataFormat.Unsigned, ParameterIds.AlarmsConfig2Id);
      HartParameterCommandData const1CommandData = new HartParameterCommandData(31, 1, HartCommandDataFormat.Unsigned, ParameterIds.AlarmsConfig1Id);
      // These two bytes use literal string IDs rather than ParameterIds constants, so a change
      // here must match the string exactly wherever it is looked up.
      HartParameterCommandData const8CommandData = new HartParameterCommandData(0, 8, HartCommandDataFormat.BitEnumerated, "ReadedConst1");
      HartParameterCommandData const9CommandData = new HartParameterCommandData(8, 8, HartCommandDataFormat.BitEnumerated, "ReadedConst2");
      HartParameterCommandData FiltrationCommandData = new HartParameterCommandData(16, 8, HartCommandDataFormat.BitEnumerated, ParameterIds.FiltrationId);
      // Each field is added to RequestData and ResponseData in the same statement, keeping the two
      // lists in the same order.
      RequestData.Add(current_ConstCommandData); ResponseData.Add(current_ConstCommandData);
      RequestData.Add(current_AlarmCommandData); ResponseData.Add(current_AlarmCommandData);
      RequestData.Add(const1CommandData); ResponseData.Add(const1CommandData);
      RequestData.Add(const2CommandData); ResponseData.Add(const2CommandData);
      RequestData.Add(const3CommandData); ResponseData.Add(const3CommandData);
      RequestData.Add(const4CommandData); ResponseData.Add(const4CommandData);
      RequestData.Add(const5CommandData); ResponseData.Add(const5CommandData);
      RequestData.Add(const6CommandData); ResponseData.Add(const6CommandData);
      RequestData.Add(const8CommandData); ResponseData.Add(const8CommandData);
      RequestData.Add(const9CommandData); ResponseData.Add(const9CommandData);
      RequestData.Add(FiltrationCommandData); ResponseData.Add(FiltrationCommandData);
    }
  }
  /// <summary>
  /// Read-only twin of Command141: the same offsets, widths and parameter IDs, placed only in
  /// ResponseData.
  /// </summary>
  public class Command142 : HartCommand
  {
    public Command142()
      :base(142, CommandType.Read)
    {
      //ResponseDatas
      HartParameterCommandData current_ConstCommandData = new HartParameterCommandData(24, 1, HartCommandDataFormat.Unsigned, ParameterIds.CurrentRangeModeId);
      HartParameterCommandData current_AlarmCommandData = new HartParameterCommandData(25, 1, HartCommandDataFormat.Unsigned, ParameterIds.CurrentAlarmId);
      HartParameterCommandData const6CommandData = new HartParameterCommandData(26, 1, HartCommandDataFormat.Unsigned, ParameterIds.AlarmsConfig6Id);
      HartParameterCommandData const5CommandData = new HartParameterCommandData(27, 1, HartCommandDataFormat.Unsigned, ParameterIds.AlarmsConfig5Id);
      HartParameterCommandData const4CommandData = new HartParameterCommandData(28, 1, HartCommandDataFormat.Unsigned, ParameterIds.AlarmsConfig4Id);
      HartParameterCommandData const3CommandData = new HartParameterCommandData(29, 1, HartCommandDataFormat.Unsigned, ParameterIds.AlarmsConfig3Id);
      HartParameterCommandData const2CommandData = new HartParameterCommandData(30, 1, HartCommandDataFormat.Unsigned, ParameterIds.AlarmsConfig2Id);
      HartParameterCommandData const1CommandData = new HartParameterCommandData(31, 1, HartCommandDataFormat.Unsigned, ParameterIds.AlarmsConfig1Id);
      HartParameterCommandData const8CommandData = new HartParameterCommandData(0, 8, HartCommandDataFormat.BitEnumerated, "ReadedConst1");
      HartParameterCommandData const9CommandData = new HartParameterCommandData(8, 8, HartCommandDataFormat.BitEnumerated, "ReadedConst2");
      HartParameterCommandData FiltrationCommandData = new HartParameterCommandData(16, 8, HartCommandDataFormat.BitEnumerated, ParameterIds.FiltrationId);

      // The alarm bit is added before the range-mode bit here, the reverse of Command141's order;
      // the offsets stay the same in both.
      ResponseData.Add(current_AlarmCommandData);
      ResponseData.Add(current_ConstCommandData);
      ResponseData.Add(const1CommandData);
      ResponseData.Add(const2CommandData);
      ResponseData.Add(const3CommandData);
      ResponseData.Add(const4CommandData);
      ResponseData.Add(const5CommandData);
      ResponseData.Add(const6CommandData);
      ResponseData.Add(const8CommandData);
      ResponseData.Add(const9CommandData);
      ResponseData.Add(FiltrationCommandData);
    }
  }
}
