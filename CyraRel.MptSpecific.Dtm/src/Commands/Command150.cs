/*
 * Defines HART command 150 as read-only, with a response of an 8-bit unit code followed by two
 * 32-bit floats for the lower and upper working temperature.
 */
using CyraRel.HartUniversal.Dtm;
using CyraRel.HartUniversal.Dtm.Commands;
using MmSoftware.DtmManager.Communication.Hart;
using MmSoftware.DtmManager.Parameter;

namespace CyraRel.MptSpecific.Dtm.Commands
{
    /// <summary>
    /// Command 150.
    /// Reads the calibration range and engineering units.
    /// </summary>
    public class Command150 : HartCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Command150"/> class. 
        /// </summary>
        public Command150(): base(150, CommandType.Read)
        {
            var lowerRangeUnit = new HartParameterCommandData(0, 8, HartCommandDataFormat.Int8, ParameterIds.MinWorkTemperatureUnitId);
            // The lower value starts right after the 8-bit unit field (0 + 8 = 8) and spans 32, so
            // the upper value starts at 8 + 32 = 40, giving a response 72 wide.
            var lowerRange = new HartParameterCommandData(8, 32, HartCommandDataFormat.Float, ParameterIds.MinWorkTemperatureId);
            var upperRange = new HartParameterCommandData(40, 32, HartCommandDataFormat.Float, ParameterIds.MaxWorkTemperatureId);
            var upperRangeUnit = new HartParameterCommandData(0, 8, HartCommandDataFormat.Int8, ParameterIds.MaxWorkTemperatureUnitId);

            ResponseData.Add(upperRangeUnit);
            ResponseData.Add(upperRange);
            ResponseData.Add(lowerRangeUnit);
            ResponseData.Add(lowerRange);
        }
    }
}
