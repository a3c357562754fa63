namespace CyraRel.HartUniversal.Dtm.Commands
{
    using MmSoftware.DtmManager.Communication.Hart;

    /// <summary>
    /// "Command 246" represents HART Command 246 for HART Universal.
    /// It reads the current manufacturer specific code from the variable RAM.
    /// </summary>
    public class Command246 : HartCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Command246" /> class.
        /// Creates a blueprint for HART command "246".
        /// </summary>
        public Command246() : base(246, CommandType.Write)
        {
        }
    }
}
