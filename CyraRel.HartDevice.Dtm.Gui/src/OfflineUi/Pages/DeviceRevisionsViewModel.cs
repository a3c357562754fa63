/*
 * Shows the device's universal command, transmitter-specific command, software and hardware
 * revision numbers as offline text boxes of type UInt8WithRange. The values are read from the
 * offline data set whenever the page loads and whenever an offline data update message arrives.
 * The properties return the registered controls by id so the view can bind to them.
 */
using CyraRel.SharedLib.Dtm;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;

namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages {
    public class DeviceRevisionsViewModel : PageViewModel {
        protected override void CreateControlData() {
            ControlData.Add(new TextBoxControlViewModel(HartUniversal.Dtm.ParameterIds.UniversalCommandRevisionId, TextBoxType.UInt8WithRange));
            ControlData.Add(new TextBoxControlViewModel(HartUniversal.Dtm.ParameterIds.TransmitterSpecificCmdRevisionId, TextBoxType.UInt8WithRange));
            ControlData.Add(new TextBoxControlViewModel(HartUniversal.Dtm.ParameterIds.SoftwareRevisionId, TextBoxType.UInt8WithRange));
            ControlData.Add(new TextBoxControlViewModel(HartUniversal.Dtm.ParameterIds.HardwareRevisionId, TextBoxType.UInt8WithRange));
        }

        protected override void CustomInitialize() {
            RefreshPageSummaryState();
        }

        /// <summary>
        /// Base handling runs first, then the controls are reloaded, so each visit shows the
        /// currently stored revisions.
        /// </summary>
        public override void PageControlLoaded() {
            base.PageControlLoaded();
            RefreshControlData(DataSource.Offline);
        }

        /// <summary>
        /// Fetched by id on each get, so the id must be one added in CreateControlData.
        /// </summary>
        public TextBoxControlViewModel UniversalCommandRevision {
            get { return GetControlById<TextBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.UniversalCommandRevisionId); }
        }

        public TextBoxControlViewModel TransmitterSpecificCmdRevision {
            get { return GetControlById<TextBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.TransmitterSpecificCmdRevisionId); }
        }

        public TextBoxControlViewModel SoftwareRevision {
            get { return GetControlById<TextBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.SoftwareRevisionId); }
        }

        public TextBoxControlViewModel HardwareRevision {
            get { return GetControlById<TextBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.HardwareRevisionId); }
        }

        /// <summary>
        /// Each OfflineDataUpdateMessage in the batch triggers one reload, while other message
        /// types get only the base handling.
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
