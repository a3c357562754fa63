using CyraRel.HartDevice.Dtm.ParameterExposure;
using CyraRel.HartDevice.Dtm.Shared;
using MmSoftware.DtmManager.FdtIntegration;

namespace CyraRel.HartDevice.Dtm
{
    /// <summary>
    /// Connects the DTM's user interface functions: 5 (offline parameters) and 6 (online parameters) are the classes of
    /// the GUI assembly that carry [DtmUserInterfaceFunction] with these ids. The GUI assembly references this one, so
    /// its classes are bound by name. Requests of function 5 go to the OfflineUiMessageHandler, those of function 6 to
    /// the OnlineUiMessageHandler, which shares the offline one's preferences and user change log.
    /// </summary>
    public class UserInterfaceConnector : UserInterfaceAdapterBase
    {
        public UserInterfaceConnector(DeviceModelBase deviceModel)
            : base(deviceModel)
        {
            var offlineHandler = new OfflineUiMessageHandler(deviceModel);
            BindUiFunction(Constants.OfflineParameterUiFunctionId, "CyraRel.HartDevice.Dtm.Gui.OfflineUi.OfflineParameterUiFunction, CyraRel.HartDevice.Dtm.Gui", offlineHandler);
            BindUiFunction(Constants.OnlineParameterUiFunctionId, "CyraRel.HartDevice.Dtm.Gui.OnlineUi.OnlineParameterUiFunction, CyraRel.HartDevice.Dtm.Gui", new OnlineUiMessageHandler(deviceModel, offlineHandler));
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
