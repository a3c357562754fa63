namespace CyraRel.HartUniversal.Dtm.Commands
{
    using MmSoftware.DtmManager.Communication.Hart;

    /// <summary>
    ///   "Command 134" represents the HART command 134 for the HART Universal.
    /// It sets the device in a mode that it disables  the bridge between the transmitter channel and the HART channel after a comm failure. The unit remains in this state until an explicit bridge enable is issued, such as a burst mode enable.
    /// </summary>
    internal class Command134 : HartCommand
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref = "Command134" /> class.
        /// Creates a blueprint for HART command 134.
        /// </summary>
        public Command134()
            : base(134, CommandType.Write)
        {
            // Response Data
            #region Response Data

            var hartSwitchModeResponse = new HartParameterCommandData(0, 8, HartCommandDataFormat.MultiStateEnumeration, ParameterIds.HartSwitchModeId);
            this.ResponseData.Add(hartSwitchModeResponse);

            // Request Data
            #region Request Data
            this.RequestData.Add(hartSwitchModeResponse);
            #endregion

            #endregion
        }
    }
}
