using MmSoftware.DtmManager.FdtIntegration;

namespace CyraRel.HartDevice.Dtm.Functions
{
    /// <summary>
    /// The DTM's command functions (functions without a user interface). It offers none: the DTM's functions are its
    /// two user interfaces, offline parameters (5) and online parameters (6).
    /// </summary>
    internal class CommandFunctionProvider : CommandFunctionProviderBase
    {
        public CommandFunctionProvider(DeviceModelBase deviceModel)
            : base(deviceModel)
        {
        }
    }
}
