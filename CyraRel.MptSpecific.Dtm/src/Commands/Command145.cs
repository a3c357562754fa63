using CyraRel.HartUniversal.Dtm.Commands;
using MmSoftware.DtmManager.Communication.Hart;

namespace CyraRel.MptSpecific.Dtm.Commands
{
    /// <summary>
    /// Command 145.
    /// Reads the values of the MPT sensor type parameters (dummy command, only response part used).
    /// </summary>
    public class Command145 : HartCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Command145"/> class. 
        /// </summary>
        public Command145(): base(145, CommandType.Read)
        {
            // Offsets and widths are in bits: five one-byte fields at bit offsets 0, 8, 16, 24 and
            // 32, so the reply is five bytes in this order.
            var inputRanes = new HartParameterCommandData(0, 8, HartCommandDataFormat.Int8, ParameterIds.InputRangesId);
            var sensorConnection = new HartParameterCommandData(8, 8, HartCommandDataFormat.Int8, ParameterIds.SensorConnectionsId);
            var cjcTypes = new HartParameterCommandData(16, 8, HartCommandDataFormat.Int8, ParameterIds.CJCTypesId);
            var sensorTypes = new HartParameterCommandData(24, 8, HartCommandDataFormat.Int8, ParameterIds.SensorTypesId);
            var measureTypeCodes = new HartParameterCommandData(32, 8, HartCommandDataFormat.Int8, ParameterIds.MeasureTypeCodesId);

            // Only ResponseData is filled because the command is read-only, so no request payload
            // is sent.
            ResponseData.Add(inputRanes);
            ResponseData.Add(sensorConnection);
            ResponseData.Add(cjcTypes);
            ResponseData.Add(sensorTypes);
            ResponseData.Add(measureTypeCodes);
        }
    }
}
