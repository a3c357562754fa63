/*
 * Edits the device's polling address and preamble count offline. For devices whose electronic type
 * name contains "Msp", it also adds a loop current mode drop-down that follows the polling
 * address. That extra control is created when the page loads rather than alongside the fixed text
 * boxes. The same step makes it visible and hooks the polling address edit event, and unloading
 * unhooks it. After each address edit, a background task picks the loop current mode from the
 * entered text.
 */
using System.Threading.Tasks;
using System.Windows;
using CyraRel.SharedLib.Dtm;
using CyraRel.HartDevice.Dtm.Configuration;
using CyraRel.SharedLib.Dtm.Gui;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;

namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages {
    public class HartOutputViewModel : PageViewModel {
        /// <summary>
        /// Starts collapsed, so the loop current mode control stays hidden unless PageControlLoaded
        /// adds it.
        /// </summary>
        private Visibility _currentModeVisibility = Visibility.Collapsed;

        private ComboBoxControlViewModel _loopCurrentMode;
        /// <summary>
        /// True while PollAddress_EditFinished is attached, so unloading detaches the handler only
        /// when it was attached.
        /// </summary>
        private bool _currentModeLoaded;

        protected override void CreateControlData() {
            ControlData.Add(new TextBoxControlViewModel(HartUniversal.Dtm.ParameterIds.PollAddressId, TextBoxType.UInt8WithRange));
            ControlData.Add(new TextBoxControlViewModel(HartUniversal.Dtm.ParameterIds.NumberOfPreamblesId, TextBoxType.UInt8WithRange));
        }

        protected override void CustomInitialize() {
            RefreshPageSummaryState();
        }

        public override void PageControlLoaded() {
            base.PageControlLoaded();
            if (IsCurrentModeAvailable() && !_currentModeLoaded) {
                if (LoopCurrentMode == null)
                    ControlData.Add(new ComboBoxControlViewModel(HartUniversal.Dtm.ParameterIds.LoopCurrentModeId));
                LoopCurrentMode = GetControlById<ComboBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.LoopCurrentModeId);
                CurrentModeVisibility = Visibility.Visible;
                PollAddress.EditFinished += PollAddress_EditFinished;
                _currentModeLoaded = true;
            }

            RefreshControlData(DataSource.Offline);
        }

      

        private void PollAddress_EditFinished(object sender, System.EventArgs e) {
            // Does nothing until the drop-down exists and has a selection, so a page without the
            // loop current mode control ignores address edits.
            if (LoopCurrentMode != null && LoopCurrentMode.SelectedValue != null)
                Task.Factory.StartNew(() => {
                System.Threading.Thread.Sleep(50);
                // An address text of exactly "0" selects the second list item and anything else
                // selects the first, so "5" and "00" both give Items[0]. The list needs at least
                // two entries.
                LoopCurrentMode.SelectedValue = PollAddress.Value == "0" ? LoopCurrentMode.Items[1] : LoopCurrentMode.Items[0];

            });

        }

        public override void PageControlUnloaded() {
            if (_currentModeLoaded) {
                _currentModeLoaded = false;
                PollAddress.EditFinished -= PollAddress_EditFinished;
            }
            base.PageControlUnloaded();
        }

        public TextBoxControlViewModel PollAddress {
            get { return GetControlById<TextBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.PollAddressId); }
        }

        public TextBoxControlViewModel NumberOfPreambles {
            get { return GetControlById<TextBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.NumberOfPreamblesId); }
        }

        /// <summary>
        /// Kept in a field rather than looked up per get like PollAddress, because the control
        /// exists only after PageControlLoaded adds it.
        /// </summary>
        public ComboBoxControlViewModel LoopCurrentMode {
            get { return _loopCurrentMode; }
            set {
                SetProperty(ref _loopCurrentMode, value);
            }
        }

        public Visibility CurrentModeVisibility {
            get { return _currentModeVisibility; }
            set {
                SetProperty(ref _currentModeVisibility, value);
            }
        }

        private bool IsCurrentModeAvailable() {
            // The as-cast expects the parent view model to be an OfflineParameterUiViewModel, and
            // the "Msp" match is case-sensitive.
            return DeviceCasing.GetDtmElectrnicType((DtmUiViewModel as OfflineParameterUiViewModel).DeviceName).Contains("Msp");
        }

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
