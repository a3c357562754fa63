/*
 * Gives the write-protection page its two actions and keeps its loop-current and protection-state
 * controls up to date. Both command buttons only ask the shared online UI view model to open a
 * named popup with no arguments. Values are read from the data model when the page loads and after
 * an offline data update. A finished device command makes the page read them again from the
 * device.
 */
namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    using System;
    using System.Collections.Generic;
    using CyraRel.HartDevice.Dtm.Gui.OnlineUi;
    using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
    using CyraRel.HartUniversal.Dtm;
    using CyraRel.SharedLib.Dtm;
    using Fdt;
    using Fdt.Dtm;
    using MmSoftware.DtmManager.Gui.ViewModel;
    using MmSoftware.DtmManager.DtmUiMessages;
    using MmSoftware.DtmManager.ParameterExposure;

    public class ProtectionViewModel : PageViewModel
    {
        public ProtectionViewModel()
        {
        }

        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
        }

        public CommandHandler SetWriteProtectCommand { get; set; }

        public CommandHandler ChangeProtectCodeCommand { get; set; }

        public TextBoxControlViewModel PrimaryVariableLoopCurrent
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.PrimaryVariableLoopCurrentId); }
        }

        public ComboBoxControlViewModel ProtectionState
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.ProtectStateId); }
        }

        /// <summary>
        /// The commands are created only after the base load and the first data-model refresh, so
        /// both properties stay null until the page has been loaded once.
        /// </summary>
        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            RefreshControlData(DataSource.DataModel);
            SetWriteProtectCommand = new CommandHandler(SetWriteProtect, true);
            ChangeProtectCodeCommand = new CommandHandler(ChangeProtectCode, true);
        }

        public override void PageControlUnloaded()
        {
            base.PageControlUnloaded();
        }

        /// <summary>
        /// Registers the two controls under the ids that the PrimaryVariableLoopCurrent and
        /// ProtectionState getters later look up, so those getters depend on this list.
        /// </summary>
        protected override void CreateControlData()
        {
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.PrimaryVariableLoopCurrentId, TextBoxType.FLOAT));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.ProtectStateId));
        }

        /// <summary>
        /// The page sends no device request here; it only asks the online UI view model for the
        /// popup named "SetWriteProtect", with an empty argument list.
        /// </summary>
        private void SetWriteProtect()
        {
            ((OnlineParameterUiViewModel) DtmUiViewModel).AddPopup("SetWriteProtect", new List<string>());
        }

        private void ChangeProtectCode()
        {
            ((OnlineParameterUiViewModel) DtmUiViewModel).AddPopup("ChangeProtectCode", new List<string>());
        }


        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);

            // Each OfflineDataUpdateMessage in the batch starts its own refresh, so a batch
            // holding two of them refreshes twice.
            foreach (DtmEventMessage dtmEventMessage in eventMessages)
            {
                if (dtmEventMessage is OfflineDataUpdateMessage)
                {
                    RefreshControlData(DataSource.DataModel);
                }
            }
        }

        protected override void ProcessMessage(DtmResponseMessage dtmResponseMessage)
        {
            try
            {
                // An ExecuteCommandResponse is answered by re-reading the controls from the
                // device, and the return keeps the base handler from seeing it; if that refresh
                // throws, the exception is logged and the response still falls through to the base
                // handler.
                if (dtmResponseMessage is ExecuteCommandResponse)
                {
                    RefreshControlData(DataSource.Device);
                    return;
                }
            }
            catch (Exception exception)
            {
                LogException("ProcessMessages", exception);
            }
            base.ProcessMessage(dtmResponseMessage);
        }


    }
}
