/*
 * Sets up command 143 as a Read whose reply has eight response entries in three groups. Each group
 * is a unit Enum followed by its Float values: one external CJC value, two bias channels and two
 * wire resistance compensation values. The constructor adds no RequestData entries. Command 144
 * uses the same eight definitions with the same arguments for writing.
 */
using System;
using MmSoftware.DtmManager.Communication.Hart;


namespace CyraRel.MptSpecific.Dtm.Commands
{
  /// <summary> 
  /// ReadCjcBiasAndWireCompensationParams
  /// </summary>
  public class Command143 : HartCommand
  {
    public Command143() : base(143, (byte)CommandType.Read)
    {
      // Each entry's first argument is the previous entry's first plus second argument: 0+8=8,
      // 8+32=40, 40+8=48, 48+32=80, and so on up to 152+32=184. Changing one second argument
      // therefore means shifting every later first argument.
      HartParameterCommandData ExternalCjcUnit = new HartParameterCommandData(0,8,HartCommandDataFormat.Enum,ParameterIds.ExternalCJCUnitId);
      HartParameterCommandData ExternalCjcValueParameterCommandData = new HartParameterCommandData(8,32,HartCommandDataFormat.Float,ParameterIds.ExternalCJCValueId);
      HartParameterCommandData BiasUnitParameterCommandData = new HartParameterCommandData(40,8,HartCommandDataFormat.Enum,ParameterIds.BiasUnitId);
      HartParameterCommandData BiasChan0ParameterCommandData = new HartParameterCommandData(48,32,HartCommandDataFormat.Float,ParameterIds.BiasChan0Id);
      HartParameterCommandData BiasChan1ParameterCommandData = new HartParameterCommandData(80,32,HartCommandDataFormat.Float,ParameterIds.BiasChan1Id);
      HartParameterCommandData WireResCompUnitParameterCommandData = new HartParameterCommandData(112,8,HartCommandDataFormat.Enum,ParameterIds.WireResCompUnitId);
      HartParameterCommandData WireResComp0ParameterCommandData = new HartParameterCommandData(120,32,HartCommandDataFormat.Float,ParameterIds.WireResComp0Id);
      HartParameterCommandData WireResComp1ParameterCommandData = new HartParameterCommandData(152,32,HartCommandDataFormat.Float,ParameterIds.WireResComp1Id);
      
      // ResponseData is filled in declaration order, which is also ascending first-argument order.
      ResponseData.Add(ExternalCjcUnit);
      ResponseData.Add(ExternalCjcValueParameterCommandData);
      ResponseData.Add(BiasUnitParameterCommandData);
      ResponseData.Add(BiasChan0ParameterCommandData);
      ResponseData.Add(BiasChan1ParameterCommandData);
      ResponseData.Add(WireResCompUnitParameterCommandData);
      ResponseData.Add(WireResComp0ParameterCommandData);
      ResponseData.Add(WireResComp1ParameterCommandData);
      }
    }
  }
