/*
 * Sets up command 221, of type Command, for input 1's upper trim point. Its request and response
 * each carry an Enum unit taking 0 with 8, then a Float value taking 8 with 32 (0+8=8). Both lists
 * hold the same two instances in the same order, and error codes 9 to 11 are registered afterward.
 */
using System;
using CyraRel.HartUniversal.Dtm.Commands;
using MmSoftware.DtmManager.Communication.Hart;


namespace CyraRel.MptSpecific.Dtm.Commands
{
  /// <summary> 
  /// WriteSensorUpperTrimPointInput1
  /// </summary>
  public class Command221 : HartCommand
  {
    public Command221() : base(221, (byte)CommandType.Command)
    {
        HartParameterCommandData sensorUpperTrimPointUnitInput1ParameterCommandData = new HartParameterCommandData(0,8,HartCommandDataFormat.Enum,ParameterIds.SensorUpperTrimPointUnitInput1Id);
        HartParameterCommandData sensorUpperTrimPointInput1ParameterCommandData = new HartParameterCommandData(8,32,HartCommandDataFormat.Float,ParameterIds.SensorUpperTrimPointInput1Id);
        
        RequestData.Add(sensorUpperTrimPointUnitInput1ParameterCommandData);
        RequestData.Add(sensorUpperTrimPointInput1ParameterCommandData);
        
        ResponseData.Add(sensorUpperTrimPointUnitInput1ParameterCommandData);
        ResponseData.Add(sensorUpperTrimPointInput1ParameterCommandData);
        
      
     
      // Commands 222 and 223 register these same three numbers and names, so this error set is
      // shared across the trim point writes.
      this.AddResponseCode(9, ResponseCodeType.Error, "DS33_IN_MEASURE_NOT_GOOD");
      this.AddResponseCode(10, ResponseCodeType.Error, "ZERO_SPAN_EQUAL");
      this.AddResponseCode(11, ResponseCodeType.Error, "CALIBRATION_ERROR");
      }
    }
  }
