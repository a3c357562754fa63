using CyraRel.HartUniversal.Dtm.Commands;
using MmSoftware.DtmManager.Communication.Hart;

namespace CyraRel.MptSpecific.Dtm.Commands
{
    /// <summary>
    /// Command 220.
    /// Reads and writes the lower sensor calibration value with unit.
    /// </summary>
    public class Command220 : HartCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Command220"/> class. 
        /// </summary>
        public Command220(): base(220, CommandType.ReadWrite)
        {
            // The payload is a one-byte unit code followed by a 32-bit float at bit 8, five bytes
            // in total.
            var unit = new HartParameterCommandData(0, 8, HartCommandDataFormat.Int8, ParameterIds.SensorLowerTrimPointUnitInput1Id);
            var value = new HartParameterCommandData(8, 32, HartCommandDataFormat.Float, ParameterIds.SensorLowerTrimPointInput1Id);
            // The same objects serve request and response, so the reply is parsed with the layout
            // used for the write.
            RequestData.Add(unit);
            RequestData.Add(value);
            ResponseData.Add(unit);
            ResponseData.Add(value);
            // Codes 9 to 11 mark calibration attempts the device refused, and they are treated as
            // errors.
            this.AddResponseCode(9, ResponseCodeType.Error, "DS33_IN_MEASURE_NOT_GOOD");
            this.AddResponseCode(10, ResponseCodeType.Error, "ZERO_SPAN_EQUAL");
            this.AddResponseCode(11, ResponseCodeType.Error, "CALIBRATION_ERROR");
        }
    }
}
