namespace CyraRel.HartUniversal.Dtm.Commands
{
    using MmSoftware.DtmManager.Communication.Hart;

    /// <summary>
    ///   "Command 2" represents the HART command 2 for the HART Universal.
    /// It reads the primary variable's loop current and the % of it's URV
    /// </summary>
    public class Command2 : HartCommand
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref = "Command2" /> class.
        /// Creates a blueprint for HART command 2.
        /// </summary> 
        public Command2()
            : base(2, CommandType.Read)
        {
            // Response Data
            #region Response Data

            var pvLoopCurrentResponse = new HartParameterCommandData(0, 32, HartCommandDataFormat.FloatingPoint, ParameterIds.PrimaryVariableLoopCurrentId);
            this.ResponseData.Add(pvLoopCurrentResponse);

            var percentRangeResponse = new HartParameterCommandData(32, 32, HartCommandDataFormat.FloatingPoint, ParameterIds.PercentRangeId);
            this.ResponseData.Add(percentRangeResponse);

            #endregion

        }
    }
}
