using CyraRel.HartDevice.Dtm.ParameterExposure;
using CyraRel.HartDevice.Dtm.Shared;
using MmSoftware.DtmManager.FdtIntegration;

namespace CyraRel.HartDevice.Dtm
{
    /// <summary>
    /// Connects the DTM's user interface functions: 5 (offline parameters) and 6 (online parameters) are the classes of
    /// the GUI assembly that carry [DtmUserInterfaceFunction] with these ids. The GUI assembly references this one, so
    /// its classes are bound by name. Requests of function 5 go to the OfflineUiMessageHandler; function 6 has no
    /// message handler yet.
    /// </summary>
    public class UserInterfaceConnector : UserInterfaceAdapterBase
    {
        public UserInterfaceConnector(DeviceModelBase deviceModel)
            : base(deviceModel)
        {
            BindUiFunction(Constants.OfflineParameterUiFunctionId, "CyraRel.HartDevice.Dtm.Gui.OfflineUi.OfflineParameterUiFunction, CyraRel.HartDevice.Dtm.Gui", new OfflineUiMessageHandler(deviceModel));
            BindUiFunction(Constants.OnlineParameterUiFunctionId, "CyraRel.HartDevice.Dtm.Gui.OnlineUi.OnlineParameterUiFunction, CyraRel.HartDevice.Dtm.Gui", null);
        }

        /// <summary>
        /// True once the user interface of the function has been opened.
        /// </summary>
        public override bool HasUiFunctionExecuted(int functionId)
        {
            return ExecutedUiFunctions.Contains(functionId);
        }
    }
}
