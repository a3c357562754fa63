/*
 * Sets up command 223, of type Command, for input 2's upper trim point. Its request and response
 * each carry an Enum unit taking 0 with 8, then a Float value taking 8 with 32 (0+8=8). Both lists
 * share the two instances in the same order, and error codes 9 to 11 follow.
 */
using System;
using CyraRel.HartUniversal.Dtm.Commands;
using MmSoftware.DtmManager.Communication.Hart;


namespace CyraRel.MptSpecific.Dtm.Commands
{
  /// <summary> 
  /// WriteSensorUpperTrimPointInput2
  /// </summary>
  public class Command223 : HartCommand
  {
    public Command223() : base(223, (byte)CommandType.Command)
    {
        HartParameterCommandData sensorUpperTrimPointUnitCommandDataInput2 = new HartParameterCommandData(0,8,HartCommandDataFormat.Enum,ParameterIds.SensorUpperTrimPointUnitInput2Id);
        HartParameterCommandData sensorUpperTrimPointCommandDataInput2 = new HartParameterCommandData(8,32,HartCommandDataFormat.Float,ParameterIds.SensorUpperTrimPointInput2Id);
        
        RequestData.Add(sensorUpperTrimPointUnitCommandDataInput2);
        RequestData.Add(sensorUpperTrimPointCommandDataInput2);
        
        ResponseData.Add(sensorUpperTrimPointUnitCommandDataInput2);
        ResponseData.Add(sensorUpperTrimPointCommandDataInput2);
        
      
     
      // These are the same three error codes as commands 221 and 222, kept identical across the
      // trim point writes.
      this.AddResponseCode(9, ResponseCodeType.Error, "DS33_IN_MEASURE_NOT_GOOD");
      this.AddResponseCode(10, ResponseCodeType.Error, "ZERO_SPAN_EQUAL");
      this.AddResponseCode(11, ResponseCodeType.Error, "CALIBRATION_ERROR");
      }
    }
  }
