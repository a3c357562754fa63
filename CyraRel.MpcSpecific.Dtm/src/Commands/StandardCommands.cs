/*
 * Maps two standard HART commands onto parameter IDs using the same HartCommand pattern: each
 * constructor builds HartParameterCommandData entries by bit offset and width, then adds them to
 * the request or response list. Command8 only reads. Command54 sends a one-byte device variable
 * code and decodes a 224-bit (28-byte) description of that variable.
 */
using MmSoftware.DtmManager.Communication.Hart;
using CyraRel.HartUniversal.Dtm.Commands;

namespace CyraRel.MpcSpecific.Dtm.Commands
{
  /// <summary>
  /// Command 8 Read Dynamic Variable Classifications
  /// </summary>
  public class Command8 : HartCommand
  {
    public Command8()
      : base(8, CommandType.Read)
    {
      // The four classifications take one byte each, at bits 0, 8, 16 and 24, in the order
      // primary, secondary, tertiary, quaternary.
      HartParameterCommandData classificationCommandData =
        new HartParameterCommandData(0, 8, HartCommandDataFormat.Unsigned, ParameterIds.PrimaryVariableClassificationId);
      HartParameterCommandData classification2CommandData =
        new HartParameterCommandData(8, 8, HartCommandDataFormat.Unsigned, ParameterIds.SecondaryVariableClassificationId);
      HartParameterCommandData classification3CommandData =
        new HartParameterCommandData(16, 8, HartCommandDataFormat.Unsigned, ParameterIds.TertiaryVariableClassificationId);
      HartParameterCommandData classification4CommandData =
        new HartParameterCommandData(24, 8, HartCommandDataFormat.Unsigned, ParameterIds.QuaternaryVariableClassificationId);
      ResponseData.Add(classificationCommandData);
      ResponseData.Add(classification2CommandData);
      ResponseData.Add(classification3CommandData);
      ResponseData.Add(classification4CommandData);
    }
  }
  /// <summary>
  /// Command 54 Read Device Variable Information
  /// </summary>
  public class Command54 : HartCommand
  {
    public Command54()
      : base(54, CommandType.Read)
    {
      // The response echoes the variable code in byte 0, ahead of all other fields.
      HartParameterCommandData deviceVariableCodeCommandData =
        new HartParameterCommandData(0, 8, HartCommandDataFormat.Unsigned, ParameterIds.DeviceVariableCodeId);
      // A 24-bit field at bits 8–31 handled as bit-enumerated data, not as an unsigned number; the
      // units byte follows at bit 32.
      HartParameterCommandData transducerSerialNumberCommandData =
        new HartParameterCommandData(8, 24, HartCommandDataFormat.BitEnumerated, ParameterIds.DeviceVariableTransducerSerialNumberId);
      HartParameterCommandData limitsUnitsCodeCommandData =
        new HartParameterCommandData(32, 8, HartCommandDataFormat.Enumeration, ParameterIds.DeviceVariableLimitsMinimumSpanUnitsCodeId);
      // The three floats after the units byte fill bits 40–71, 72–103 and 104–135, and the minimum
      // span fills 136–167.
      HartParameterCommandData upperTransducerLimitCommandData =
        new HartParameterCommandData(40, 32, HartCommandDataFormat.Float, ParameterIds.DeviceVariableUpperTransducerLimitId);
      HartParameterCommandData lowerTransducerLimitCommandData =
        new HartParameterCommandData(72, 32, HartCommandDataFormat.Float, ParameterIds.DeviceVariableLowerTransducerLimitId);
      HartParameterCommandData dampingCommandData =
        new HartParameterCommandData(104, 32, HartCommandDataFormat.Float, ParameterIds.DeviceVariablDampingValueId);
      HartParameterCommandData minSpanCommandData =
        new HartParameterCommandData(136, 32, HartCommandDataFormat.Float, ParameterIds.DeviceVariableMinimumSpanId);
      HartParameterCommandData classificationCommandData =
        new HartParameterCommandData(168, 8, HartCommandDataFormat.Unsigned, ParameterIds.DeviceVariableClassificationId);
      HartParameterCommandData familyCommandData =
        new HartParameterCommandData(176, 8, HartCommandDataFormat.Unsigned, ParameterIds.DeviceVariableFamilyId);
      // The only Time-format field here; it takes 32 bits at 184–215. The properties byte at 216
      // ends the response at bit 224.
      HartParameterCommandData updateTimeCommandData =
        new HartParameterCommandData(184, 32, HartCommandDataFormat.Time, ParameterIds.AcquisitionPeriodId);
      HartParameterCommandData propertiesCommandData =
        new HartParameterCommandData(216, 8, HartCommandDataFormat.BitEnumerated, ParameterIds.DeviceVariablePropertiesId);

      //RequestData
      var DVCmDataRequest = new HartParameterCommandData(0, 8, HartCommandDataFormat.Unsigned,
        ParameterIds.RequestedDeviceVariableCodeId);
      // The request carries only this byte at offset 0. Its parameter ID differs from the
      // response's variable code ID, so the requested and the echoed codes are stored separately.
      RequestData.Add(DVCmDataRequest);

      //ResponseData
      ResponseData.Add(updateTimeCommandData);
      // The response list is filled in an order unrelated to the offsets; the update time, at bit
      // 184, is added first.
      ResponseData.Add(dampingCommandData);
      ResponseData.Add(classificationCommandData);
      ResponseData.Add(deviceVariableCodeCommandData);
      ResponseData.Add(familyCommandData);
      ResponseData.Add(limitsUnitsCodeCommandData);
      ResponseData.Add(lowerTransducerLimitCommandData);
      ResponseData.Add(minSpanCommandData);
      ResponseData.Add(propertiesCommandData);
      ResponseData.Add(transducerSerialNumberCommandData);
      ResponseData.Add(upperTransducerLimitCommandData);
    }
  }
}
