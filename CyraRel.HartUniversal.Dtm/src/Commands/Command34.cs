namespace CyraRel.HartUniversal.Dtm.Commands
{
    using MmSoftware.DtmManager.Communication.Hart;

    /// <summary>
    ///   "Command 34" represents the HART command 34 for the HART Universal.
    /// It reads & writes the damping value
    /// </summary>
    internal class Command34 : HartCommand
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref = "Command34" /> class.
        /// Requests damping value in seconds.
        /// Creates a blueprint for HART command 34.
        /// </summary>
        public Command34()
            : base(34, CommandType.Write)
        {
        // Response & Request Data
            #region Response & Request Data
            var dampingResponse = new HartParameterCommandData(0, 32, HartCommandDataFormat.FloatingPoint, ParameterIds.DampingValueId);
            this.ResponseData.Add(dampingResponse);
            this.RequestData.Add(dampingResponse);
            #endregion

            this.AddResponseCode(8, ResponseCodeType.DATA_ENTRY_WARNING, "set_to_nearest_possible_value");
        }
    }
}
