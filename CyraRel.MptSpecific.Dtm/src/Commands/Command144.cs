/*
 * Sets up command 144, of type Command, with the same eight entries and arguments as the read
 * command 143. Each instance goes into both ResponseData and RequestData in the same order. On top
 * of that, it registers three error response codes, 8 to 10. They are named for the external RJ
 * value, the bias unit and the compensation wire unit.
 */
using System;
using CyraRel.HartUniversal.Dtm.Commands;
using MmSoftware.DtmManager.Communication.Hart;


namespace CyraRel.MptSpecific.Dtm.Commands
{
  /// <summary> 
  /// WriteCjcBiasAndWireCompensationParams
  /// </summary>
  public class Command144 : HartCommand
  {
    public Command144() : base(144, (byte)CommandType.Command)
    {
      // This is the same chain as command 143, with each first argument equal to the previous
      // first plus second and the last ending at 152+32=184. Keeping the two classes identical
      // makes read and write describe one layout.
      HartParameterCommandData ExternalCjcUnit = new HartParameterCommandData(0,8,HartCommandDataFormat.Enum,ParameterIds.ExternalCJCUnitId);
      HartParameterCommandData ExternalCjcValueParameterCommandData = new HartParameterCommandData(8,32,HartCommandDataFormat.Float,ParameterIds.ExternalCJCValueId);
      HartParameterCommandData BiasUnitParameterCommandData = new HartParameterCommandData(40,8,HartCommandDataFormat.Enum,ParameterIds.BiasUnitId);
      HartParameterCommandData BiasChan0ParameterCommandData = new HartParameterCommandData(48,32,HartCommandDataFormat.Float,ParameterIds.BiasChan0Id);
      HartParameterCommandData BiasChan1ParameterCommandData = new HartParameterCommandData(80,32,HartCommandDataFormat.Float,ParameterIds.BiasChan1Id);
      HartParameterCommandData WireResCompUnitParameterCommandData = new HartParameterCommandData(112,8,HartCommandDataFormat.Enum,ParameterIds.WireResCompUnitId);
      HartParameterCommandData WireResComp0ParameterCommandData = new HartParameterCommandData(120,32,HartCommandDataFormat.Float,ParameterIds.WireResComp0Id);
      HartParameterCommandData WireResComp1ParameterCommandData = new HartParameterCommandData(152,32,HartCommandDataFormat.Float,ParameterIds.WireResComp1Id);
      
      ResponseData.Add(ExternalCjcUnit);
      ResponseData.Add(ExternalCjcValueParameterCommandData);
      ResponseData.Add(BiasUnitParameterCommandData);
      ResponseData.Add(BiasChan0ParameterCommandData);
      ResponseData.Add(BiasChan1ParameterCommandData);
      ResponseData.Add(WireResCompUnitParameterCommandData);
      ResponseData.Add(WireResComp0ParameterCommandData);
      ResponseData.Add(WireResComp1ParameterCommandData);
      
      // RequestData reuses the instances already in ResponseData, in the same order, so each
      // position in the request matches the same position in the reply.
      RequestData.Add(ExternalCjcUnit);
      RequestData.Add(ExternalCjcValueParameterCommandData);
      RequestData.Add(BiasUnitParameterCommandData);
      RequestData.Add(BiasChan0ParameterCommandData);
      RequestData.Add(BiasChan1ParameterCommandData);
      RequestData.Add(WireResCompUnitParameterCommandData);
      RequestData.Add(WireResComp0ParameterCommandData);
      RequestData.Add(WireResComp1ParameterCommandData);
     
     
      // These error codes are registered after the data lists. Here 9 and 10 name bias and wire
      // unit errors, while commands 221 to 223 use 9 and 10 for other errors. A code number
      // therefore only has meaning together with its command.
      this.AddResponseCode(8, ResponseCodeType.Error, "WRONG_EXT_RJ_VALUE");
      this.AddResponseCode(9, ResponseCodeType.Error, "WRONG_BIAS_UNIT");
      this.AddResponseCode(10, ResponseCodeType.Error, "WRONG_COMP_WIRE_UNIT");
      }
    }
  }
