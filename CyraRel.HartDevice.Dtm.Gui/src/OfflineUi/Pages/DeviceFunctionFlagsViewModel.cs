/*
 * Presents five stored device function flags as check boxes bound to offline parameters, one per
 * flag id. The controls are registered in CreateControlData and read back by id through the
 * properties, which the view binds to. Loading the page and each offline data update message both
 * reload the check boxes from the offline data set, so their ticks match the stored flags.
 */
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;

namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages {

    public class DeviceFunctionFlagsViewModel : PageViewModel {
        /// <summary>
        /// A new flag needs both an entry here and a matching property below, since the properties
        /// only look up controls registered in this list.
        /// </summary>
        protected override void CreateControlData() {
            ControlData.Add(new CheckBoxControlViewModel(HartUniversal.Dtm.ParameterIds.DeviceFlagsMultisensId));
            ControlData.Add(new CheckBoxControlViewModel(HartUniversal.Dtm.ParameterIds.DeviceFlagsEEPROMId));
            ControlData.Add(new CheckBoxControlViewModel(HartUniversal.Dtm.ParameterIds.DeviceFlagsProtocolBridgeId));
            ControlData.Add(new CheckBoxControlViewModel(HartUniversal.Dtm.ParameterIds.DeviceFlagsPskCapableId));
            ControlData.Add(new CheckBoxControlViewModel(HartUniversal.Dtm.ParameterIds.DeviceFlagsPskLoopCurrentDisabledId));
        }

        protected override void CustomInitialize() {
            RefreshPageSummaryState();
        }

        public override void PageControlLoaded() {
            base.PageControlLoaded();

            // Runs after the base load, so the check boxes show the stored flags each time the
            // page is shown.
            RefreshControlData(DataSource.Offline);
        }

        /// <summary>
        /// Fetched by id on every get, returning the check box registered for that flag in
        /// CreateControlData.
        /// </summary>
        public CheckBoxControlViewModel DeviceFlagsMultisens {
            get { return GetControlById<CheckBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.DeviceFlagsMultisensId); }
        }

        public CheckBoxControlViewModel DeviceFlagsEEPROM {
            get { return GetControlById<CheckBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.DeviceFlagsEEPROMId); }
        }

        public CheckBoxControlViewModel DeviceFlagsProtocolBridge {
            get { return GetControlById<CheckBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.DeviceFlagsProtocolBridgeId); }
        }

        public CheckBoxControlViewModel DeviceFlagsPskCapable {
            get { return GetControlById<CheckBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.DeviceFlagsPskCapableId); }
        }

        public CheckBoxControlViewModel DeviceFlagsPskLoopCurrentDisabled {
            get { return GetControlById<CheckBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.DeviceFlagsPskLoopCurrentDisabledId); }
        }

        /// <summary>
        /// A batch with no OfflineDataUpdateMessage leaves the check boxes unchanged, and each such
        /// message in the batch triggers a full reload.
        /// </summary>
        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages) {
            base.HandleDtmSpecificEvent(eventMessages);

            foreach (DtmEventMessage message in eventMessages) {
                if (message is OfflineDataUpdateMessage) {
                    RefreshControlData(DataSource.Offline);
                }
            }
        }
    }

}
