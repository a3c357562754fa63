namespace CyraRel.HartUniversal.Dtm.Commands
{
    using MmSoftware.DtmManager.Communication.Hart;

    /// <summary>
    /// "Command 247" represents HART Command 247 for HART Universal.
    /// It writes the current manufacturer specific code in the variable RAM.
    /// </summary>
    public class Command247 : HartCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Command247" /> class.
        /// Creates a blueprint for HART command "247".
        /// </summary>
        public Command247() : base(247, CommandType.Write)
        {
        }
    }
}
