/*
 * Drives the restore page, which offers trim reset, device reset, flag reset and undo, and shows
 * the loop current. Each command only asks the shared online UI view model to open a popup named
 * after the action. The page reads its value from the data model when it loads and after each
 * offline data update. After a device command response it reads from the device instead. Unlike
 * the protection page, it subscribes its event handler to the UI messaging events on its own
 * during initialization.
 */
namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using CyraRel.HartDevice.Dtm.Gui.OnlineUi;
    using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
    using CyraRel.HartUniversal.Dtm;
    using CyraRel.SharedLib.Dtm;
    using Fdt;
    using Fdt.Dtm;
    using MmSoftware.DtmManager.Gui.ViewModel;
    using MmSoftware.DtmManager.DtmUiMessages;
    using MmSoftware.DtmManager.ParameterExposure;

    public class RestoreViewModel : PageViewModel
    {
        public RestoreViewModel()
        {
        }

        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();

            // This subscription is what routes DtmSpecificEventOccured into the override below;
            // without it, offline data updates would not reach this page through this event.
            GetDtmUiMessaging().DtmSpecificEventOccured += HandleDtmSpecificEvent;

        }

        public CommandHandler ResetTrimCommand { get; set; }

        public CommandHandler ResetDeviceCommand { get; set; }

        public CommandHandler ResetFlagCommand { get; set; }

        public CommandHandler UndoCommand { get; set; }

        public TextBoxControlViewModel PrimaryVariableLoopCurrent
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.PrimaryVariableLoopCurrentId); }
        }

        public Visibility ResetVisibility { get; set; }

        /// <summary>
        /// All four commands are built after the base load step and the data-model refresh; before
        /// the first load their properties are null, so a binding that reads them earlier gets
        /// nothing.
        /// </summary>
        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            RefreshControlData(DataSource.DataModel);
            ResetTrimCommand = new CommandHandler(ResetTrim, true);
            ResetDeviceCommand = new CommandHandler(ResetDevice, true);
            ResetFlagCommand = new CommandHandler(ResetFlag, true);
            UndoCommand = new CommandHandler(Undo, true);
        }

        public override void PageControlUnloaded()
        {
            base.PageControlUnloaded();
        }

        protected override void CreateControlData()
        {
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.PrimaryVariableLoopCurrentId, TextBoxType.FLOAT));
        }

        /// <summary>
        /// Like the three reset actions below, this only requests a popup keyed by a fixed name
        /// ("Undo") with an empty argument list; the popup name must match what the online UI view
        /// model expects.
        /// </summary>
        private void Undo()
        {
            ((OnlineParameterUiViewModel)DtmUiViewModel).AddPopup("Undo", new List<string>());
        }

        private void ResetTrim()
        {
            ((OnlineParameterUiViewModel) DtmUiViewModel).AddPopup("ResetTrim", new List<string>());
        }

        private void ResetDevice()
        {
            ((OnlineParameterUiViewModel) DtmUiViewModel).AddPopup("ResetDevice", new List<string>());
        }

        private void ResetFlag()
        {
            ((OnlineParameterUiViewModel) DtmUiViewModel).AddPopup("ResetFlag", new List<string>());
        }


        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);

            // The refresh runs once per OfflineDataUpdateMessage, so duplicate messages in one
            // batch cause repeated refreshes.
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
                // A command response triggers a device read and skips the base handler through the
                // early return; if the read throws, the exception is logged and the message goes
                // on to the base handler after all.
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
