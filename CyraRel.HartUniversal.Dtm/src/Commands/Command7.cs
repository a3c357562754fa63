namespace CyraRel.HartUniversal.Dtm.Commands
{
    using MmSoftware.DtmManager.Communication.Hart;

    /// <summary>
    ///   "Command 7" represents the HART command 7 for the HART Universal.
    /// It asks the device for its network address and its loop current mode.
    /// </summary>
    public class Command7 : HartCommand
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref = "Command7" /> class.
        /// Creates a blueprint for HART command 7.
        /// </summary>
        public Command7()
            : base(7, CommandType.Read)
        {  
        // Response Data
            #region Response data

            var pollingAddressResponse = new HartParameterCommandData(0, 8, HartCommandDataFormat.MinMaxValueUnsignedIntegerEnterable, ParameterIds.PollAddressId);
            this.ResponseData.Add(pollingAddressResponse);

            var loopCurrentModeResponse = new HartParameterCommandData(8, 8, HartCommandDataFormat.MultiStateEnumeration, ParameterIds.LoopCurrentModeId);
            this.ResponseData.Add(loopCurrentModeResponse);
            #endregion
        }
    }
}
