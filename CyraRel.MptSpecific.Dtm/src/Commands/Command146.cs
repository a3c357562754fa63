/*
 * Defines HART command 146 as read-write, with request and response sharing one layout of five
 * consecutive 8-bit integer fields for the sensor configuration parameters, and registers the
 * device codes for rejected values.
 */
using CyraRel.HartUniversal.Dtm.Commands;
using MmSoftware.DtmManager.Communication.Hart;

namespace CyraRel.MptSpecific.Dtm.Commands
{
    /// <summary>
    /// Command 146.
    /// Reads and writes the values of the MPT sensor type parameters.
    /// </summary>
    public class Command146 : HartCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Command146"/> class. 
        /// </summary>
        public Command146(): base(146, CommandType.ReadWrite)
        {
            // Fields are packed back to back: each offset is the previous one plus the width 8, so
            // the five fields run from 0 to 40.
            var inputRanes = new HartParameterCommandData(0, 8, HartCommandDataFormat.Int8, ParameterIds.InputRangesId);
            var sensorConnection = new HartParameterCommandData(8, 8, HartCommandDataFormat.Int8, ParameterIds.SensorConnectionsId);
            var cjcTypes = new HartParameterCommandData(16, 8, HartCommandDataFormat.Int8, ParameterIds.CJCTypesId);
            var sensorTypes = new HartParameterCommandData(24, 8, HartCommandDataFormat.Int8, ParameterIds.SensorTypesId);
            var measureTypeCodes = new HartParameterCommandData(32, 8, HartCommandDataFormat.Int8, ParameterIds.MeasureTypeCodesId);

            ResponseData.Add(inputRanes);
            ResponseData.Add(sensorConnection);
            ResponseData.Add(cjcTypes);
            ResponseData.Add(sensorTypes);
            ResponseData.Add(measureTypeCodes);

            // The same field objects used for the response are added here, so a write sends
            // exactly the layout a read returns.
            RequestData.Add(inputRanes);
            RequestData.Add(sensorConnection);
            RequestData.Add(cjcTypes);
            RequestData.Add(sensorTypes);
            RequestData.Add(measureTypeCodes);

            // Codes 8 to 11 are registered with type Error, each named after the kind of value
            // rejected.
            this.AddResponseCode(8, ResponseCodeType.Error,     "WRONG_INPUT_RANGE");
            this.AddResponseCode(9, ResponseCodeType.Error,     "WRONG_SENSOR_CONNECTION");
            this.AddResponseCode(10, ResponseCodeType.Error,    "WRONG_RJ_TYPE");
            this.AddResponseCode(11, ResponseCodeType.Error,    "WRONG_SENSOR_TYPE");
        }
    }
}
