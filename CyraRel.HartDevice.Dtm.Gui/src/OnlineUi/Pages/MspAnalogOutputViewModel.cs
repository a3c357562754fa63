/*
 * Builds the view model for an analog-output page of seven combo boxes: one for the current range
 * mode and six for MspAlarmsConfig1 to MspAlarmsConfig6, with ids from
 * MspSpecific.Dtm.ParameterIds. It follows the same order as the other pages: controls are
 * registered, CustomInitialize subscribes to DTM events, and the controls are filled from offline
 * data on load and on each OfflineDataUpdateMessage.
 */
namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    using Fdt.Dtm;
    using MmSoftware.DtmManager.DtmUiMessages;
    using MmSoftware.DtmManager.Gui.ViewModel;
    using MspSpecific.Dtm;

    public class MspAnalogOutputViewModel : PageViewModel
    {
        protected override void CreateControlData()
        {
            // The current range mode is registered first, ahead of the six alarm settings, and the
            // properties below return each control by its id.
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.CurrentRangeModeId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.MspAlarmsConfig1Id));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.MspAlarmsConfig2Id));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.MspAlarmsConfig3Id));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.MspAlarmsConfig4Id));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.MspAlarmsConfig5Id));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.MspAlarmsConfig6Id));
        }

        protected override void CustomInitialize()
        {
            // Should be invoked to get the page summary text from DeviceHelper
            RefreshPageSummaryState();
            // Handles  Offline data
            GetDtmUiMessaging().DtmSpecificEventOccured += HandleDtmSpecificEvent;
        }

        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            // Fills every registered combo box from the offline data set once the view has loaded
            // its controls.
            RefreshControlData(MmSoftware.DtmManager.ParameterExposure.DataSource.OfflineDevice);
        }

        public ComboBoxControlViewModel CurrentRangeMode
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.CurrentRangeModeId); }
        }

        /// <summary>
        /// AlarmsConfig1 to AlarmsConfig6 return the controls registered for MspAlarmsConfig1Id to
        /// MspAlarmsConfig6Id, in the same order.
        /// </summary>
        public ComboBoxControlViewModel AlarmsConfig1
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.MspAlarmsConfig1Id); }
        }

        public ComboBoxControlViewModel AlarmsConfig2
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.MspAlarmsConfig2Id); }
        }

        public ComboBoxControlViewModel AlarmsConfig3
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.MspAlarmsConfig3Id); }
        }

        public ComboBoxControlViewModel AlarmsConfig4
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.MspAlarmsConfig4Id); }
        }

        public ComboBoxControlViewModel AlarmsConfig5
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.MspAlarmsConfig5Id); }
        }

        public ComboBoxControlViewModel AlarmsConfig6
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.MspAlarmsConfig6Id); }
        }

        /// <summary>
        /// Handles page specific DTM events.
        /// </summary>
        /// /// <param name="eventMessages">One or more page specific event messages.Multiple event messages for a registered eventhandler occur, when the DTM methods send multiple event messages to the UI at once. E.g. AllUiParameterChangedMessages on OnlineOpen().</param>
        protected override void HandleDtmSpecificEvent(Fdt.FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);
            //Since there are usually not so many events raised, foreach is used instead of LINQ ForEach()
            foreach (DtmEventMessage eventMessage in eventMessages)
            {
                // Any other message type is ignored here. A batch holding three offline updates
                // refreshes the controls three times.
                if (eventMessage is OfflineDataUpdateMessage)
                {
                    RefreshControlData(MmSoftware.DtmManager.ParameterExposure.DataSource.OfflineDevice);
                }
            }

        }
    }
}
