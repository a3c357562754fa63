namespace CyraRel.HartUniversal.Dtm.Commands
{
    using MmSoftware.DtmManager.Communication.Hart;

    /// <summary>
    /// "Command 17" represents the HART command 17 for the HART Universal.
    /// It writes a user description for this instrument (24-bytes).
    /// </summary>
    internal class Command17 : HartCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Command17" /> class.
        /// Creates a blueprint for HART command 17.
        /// </summary>
        public Command17()
            : base(17, CommandType.Write)
        {
            // Response Data
            #region Response Data

            var messageResponse = new HartParameterCommandData(0, 24 * 8, HartCommandDataFormat.ExtendedAsciiText, ParameterIds.MessageId);
            this.ResponseData.Add(messageResponse);

            // Request Data
            #region Request Data
            this.RequestData.Add(messageResponse);
            #endregion

            #endregion
        }
    }
}
