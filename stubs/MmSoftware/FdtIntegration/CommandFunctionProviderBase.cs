// Stand-in for the DTM framework (MmSoftware.DtmManager.FdtIntegration): base of the DTM part that offers command
// functions (functions without a user interface) to the frame; by default there are none.
using Fdt;
using Fdt.Dtm.Functions;

namespace MmSoftware.DtmManager.FdtIntegration
{
    public abstract class CommandFunctionProviderBase
    {
        protected CommandFunctionProviderBase(DeviceModelBase deviceModel)
        {
            this.DeviceModel = deviceModel;
        }

        public DeviceModelBase DeviceModel { get; }

        public virtual FdtList<FunctionItem> GetCommandFunctions()
        {
            return new FdtList<FunctionItem>();
        }
    }
}
