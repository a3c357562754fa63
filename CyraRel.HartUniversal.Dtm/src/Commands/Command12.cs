namespace CyraRel.HartUniversal.Dtm.Commands
{
    using MmSoftware.DtmManager.Communication.Hart;

    /// <summary>
    ///   "Command 12" represents the HART command 12 for the HART Universal.
    /// </summary>
    internal class Command12 : HartCommand
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref = "Command12" /> class.
        /// Creates a blueprint for HART command 12.
        /// </summary>
        public Command12()
            : base(12, CommandType.Read)
        {
        // Response Data
            #region Response Data
            var messageResponse = new HartParameterCommandData(0, 24 * 8, HartCommandDataFormat.ExtendedAsciiText, ParameterIds.MessageId);
            this.ResponseData.Add(messageResponse);
            #endregion
        }
    }
}
