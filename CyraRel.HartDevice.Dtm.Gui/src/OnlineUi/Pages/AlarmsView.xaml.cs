/*
 * Builds the view model for an alarm page of six combo boxes, AlarmsConfig1 to AlarmsConfig6, with
 * ids from MpcSpecific.Dtm.ParameterIds. The constructor path registers the controls, then
 * CustomInitialize refreshes the page summary and subscribes to DTM-specific events. After the
 * view loads, and again for every OfflineDataUpdateMessage in an event batch, the controls are
 * reloaded from the offline device data.
 */
namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    using Fdt.Dtm;
    using MmSoftware.DtmManager.DtmUiMessages;
    using MmSoftware.DtmManager.Gui.ViewModel;
    using MpcSpecific.Dtm;

    /// <summary>
    /// Class AlarmsConfigViewModel.
    /// </summary>
    public class AlarmsConfigViewModel : PageViewModel
    {
        /// <summary>
        /// Creates the control view model instances and fill the Page Model's ControlData member.
        /// This method is called from the Page Model Constructor.
        /// </summary>
        protected override void CreateControlData()
        {
            // Registers the six combo boxes, one per parameter id. The properties below fetch
            // controls by these ids, so both places must name the same ids.
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.AlarmsConfig1Id));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.AlarmsConfig2Id));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.AlarmsConfig3Id));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.AlarmsConfig4Id));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.AlarmsConfig5Id));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.AlarmsConfig6Id));
        }

        /// <summary>
        /// Custom initialization of the Page View Model. Set the local members according to the requirements.
        /// This method is called from the Page Model constructor.
        /// </summary>
        /// <remarks>
        /// This method is called before PageControlLoaded(), because Constructor pattern was used to create the teh Page Model.
        /// </remarks>
        protected override void CustomInitialize()
        {
            // Should be invoked to get the page summary text from DeviceHelper
            this.RefreshPageSummaryState();
            // Handles Offline data

            GetDtmUiMessaging().DtmSpecificEventOccured += this.HandleDtmSpecificEvent;
        }
        /// <summary>
        /// The control data has been loaded. Start operations that require all data to be loaded.
        /// This method is called from the View after all controls were loaded. In general, this method
        /// is called immediately after the page model constructor, but it is not guaranteed to be called.
        /// </summary>
        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            // Loads every registered combo box from the offline data set, so the page opens
            // showing the stored values and not empty controls.
            RefreshControlData(MmSoftware.DtmManager.ParameterExposure.DataSource.OfflineDevice);
        }

        /// <summary>
        /// Shortcut for ControlData[ParameterIds.AlarmsConfig1Id].
        /// </summary>
        public ComboBoxControlViewModel AlarmsConfig1
        {
            // Each property looks its control up by id in ControlData rather than holding a
            // reference, so the list filled in CreateControlData stays the single store of
            // controls.
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.AlarmsConfig1Id); }
        }

        /// <summary>
        /// Shortcut for ControlData[ParameterIds.AlarmsConfig2Id].
        /// </summary>
        public ComboBoxControlViewModel AlarmsConfig2
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.AlarmsConfig2Id); }
        }

        /// <summary>
        /// AlarmsConfig3 to AlarmsConfig6 follow the same pattern, each returning the combo box
        /// registered for the id with the matching number.
        /// </summary>
        public ComboBoxControlViewModel AlarmsConfig3
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.AlarmsConfig3Id); }
        }

        public ComboBoxControlViewModel AlarmsConfig4
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.AlarmsConfig4Id); }
        }

        public ComboBoxControlViewModel AlarmsConfig5
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.AlarmsConfig5Id); }
        }

        public ComboBoxControlViewModel AlarmsConfig6
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.AlarmsConfig6Id); }
        }

        /// <summary>
        /// Handles page specific DTM events.
        /// </summary>
        /// /// <param name="eventMessages">One or more page specific event messages.Multiple event messages for a registered eventhandler occur, when the DTM methods send multiple event messages to the UI at once. E.g. AllUiParameterChangedMessages on OnlineOpen().</param>
        protected override void HandleDtmSpecificEvent(Fdt.FdtList<DtmEventMessage> eventMessages)
        {
            // The base handler sees the whole batch before this page checks it for offline
            // updates.
            base.HandleDtmSpecificEvent(eventMessages);
            // Since there are usually not so many events raised, foreach is used instead of LINQ ForEach()
            foreach (DtmEventMessage eventMessage in eventMessages)
            {
                // Only OfflineDataUpdateMessage entries trigger a reload; an empty batch or one
                // with only other message types leaves the controls unchanged.
                if (eventMessage is OfflineDataUpdateMessage)
                {
                    // The reload always reads from the offline device source, never from the
                    // online device, and runs once for each matching message in the batch.
                    RefreshControlData(MmSoftware.DtmManager.ParameterExposure.DataSource.OfflineDevice);
                }
            }
        }
    }
}
