namespace CyraRel.HartUniversal.Dtm.Commands
{
    using MmSoftware.DtmManager.Communication.Hart;

    /// <summary>
    ///   "Command 1" represents the HART command 1 for the HART Universal.
    /// It reads the primary variable and its units.
    /// </summary>
    internal class Command1 : HartCommand
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref = "Command1" /> class.
        /// Creates a blueprint for HART command 1.
        /// </summary>
        public Command1()
            : base(1, CommandType.Read)
        {
        // Response Data
            #region Response Data
            var pvUnitsResponse = new HartParameterCommandData(0, 8, HartCommandDataFormat.MultiStateEnumeration, ParameterIds.PVUnitsCodeId);
            this.ResponseData.Add(pvUnitsResponse);

            var primaryVariableResponse = new HartParameterCommandData(8, 32, HartCommandDataFormat.FloatingPoint, ParameterIds.PrimaryVariableId);
            this.ResponseData.Add(primaryVariableResponse);
            #endregion
        }
    }
}
