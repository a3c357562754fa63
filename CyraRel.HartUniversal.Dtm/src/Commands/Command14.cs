namespace CyraRel.HartUniversal.Dtm.Commands
{
    using MmSoftware.DtmManager.Communication.Hart;

    /// <summary>
    ///   "Command 14" represents the HART command 14 for the HART Universal.
    /// It reads the sensors serial-number, units and its upper, lower, & minimum span.
    /// </summary>
    internal class Command14 : HartCommand
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref = "Command14" /> class.
        /// Creates a blueprint for HART command 14.
        /// </summary>
        public Command14()
            : base(14, CommandType.Read)
        {
        // Response Data
            #region Response Data
            var sensorSerialNumberResponse = new HartParameterCommandData(0, 24, HartCommandDataFormat.MinMaxValueUnsignedIntegerEnterable, ParameterIds.SensorSerialNumberId);
            this.ResponseData.Add(sensorSerialNumberResponse);

            var sensorLimitUnitsCodeResponse = new HartParameterCommandData(24, 8, HartCommandDataFormat.MultiStateEnumeration, ParameterIds.SensorLimitUnitsCodeId);
            this.ResponseData.Add(sensorLimitUnitsCodeResponse);

            var upperRangeLimitResponse = new HartParameterCommandData(32, 32, HartCommandDataFormat.FloatingPoint, ParameterIds.UpperSensorLimitId);
            this.ResponseData.Add(upperRangeLimitResponse);

            var lowerRangeLimitResponse = new HartParameterCommandData(64, 32, HartCommandDataFormat.FloatingPoint, ParameterIds.LowerSensorLimitId);
            this.ResponseData.Add(lowerRangeLimitResponse);

            var minSpanResponse = new HartParameterCommandData(96, 32, HartCommandDataFormat.FloatingPoint, ParameterIds.MinimumSpanId);
            this.ResponseData.Add(minSpanResponse);
            #endregion
        }
    }
}
