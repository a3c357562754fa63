/*
 * Sets up command 222, of type Command, for input 2's lower trim point. Its request and response
 * each carry an Enum unit taking 0 with 8, then a Float value taking 8 with 32 (0+8=8). Both lists
 * share the same two instances in the same order, followed by error codes 9 to 11.
 */
using System;
using CyraRel.HartUniversal.Dtm.Commands;
using MmSoftware.DtmManager.Communication.Hart;


namespace CyraRel.MptSpecific.Dtm.Commands
{
  /// <summary> 
  /// WriteSensorLowerTrimPointInput2
  /// </summary>
  public class Command222 : HartCommand
  {
    public Command222() : base(222, (byte)CommandType.Command)
    {
        HartParameterCommandData sensorLowerTrimPointUnitParameterCommandDataInput2 = new HartParameterCommandData(0,8,HartCommandDataFormat.Enum,ParameterIds.SensorLowerTrimPointUnitInput2Id);
        HartParameterCommandData sensorLowerTrimPointParameterCommandDataInput2 = new HartParameterCommandData(8,32,HartCommandDataFormat.Float,ParameterIds.SensorLowerTrimPointInput2Id);
        
        RequestData.Add(sensorLowerTrimPointUnitParameterCommandDataInput2);
        RequestData.Add(sensorLowerTrimPointParameterCommandDataInput2);
        
        ResponseData.Add(sensorLowerTrimPointUnitParameterCommandDataInput2);
        ResponseData.Add(sensorLowerTrimPointParameterCommandDataInput2);
        
      
     
      // These match the codes registered by commands 221 and 223, so a rejected trim point yields
      // the same names whichever of the three commands was sent.
      this.AddResponseCode(9, ResponseCodeType.Error, "DS33_IN_MEASURE_NOT_GOOD");
      this.AddResponseCode(10, ResponseCodeType.Error, "ZERO_SPAN_EQUAL");
      this.AddResponseCode(11, ResponseCodeType.Error, "CALIBRATION_ERROR");
      }
    }
  }
