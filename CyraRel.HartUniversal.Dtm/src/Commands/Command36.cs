namespace CyraRel.HartUniversal.Dtm.Commands
{
    using MmSoftware.DtmManager.Communication.Hart;

    /// <summary>
    ///   "Command 36" represents the HART command 36 for the HART Universal.
    /// </summary>
    internal class Command36 : HartCommand
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref = "Command36" /> class.
        /// Creates a blueprint for HART command 36.
        /// </summary>
        public Command36()
            : base(36, CommandType.Other)
        {
            this.AddResponseCode(9, ResponseCodeType.PROCESS_ERROR, "applied_process_too_high");
            this.AddResponseCode(10, ResponseCodeType.PROCESS_ERROR, "applied_process_too_low");
            this.AddResponseCode(14, ResponseCodeType.PROCESS_ERROR, "span_too_small");
        }
    }
}
