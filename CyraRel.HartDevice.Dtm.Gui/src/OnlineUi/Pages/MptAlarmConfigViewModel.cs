/*
 * Builds the view model for a page of alarm settings, all keyed by ids from
 * MptSpecific.Dtm.ParameterIds. The page has a combo box for the custom alarm mode, a
 * decimal-number text box for the custom alarm current, a combo box for IMode and thirteen check
 * boxes for MptAlarmConfig1 to MptAlarmConfig13. The base page model calls CreateControlData to
 * register the controls, then CustomInitialize to fetch the summary and subscribe to DTM events.
 * PageControlLoaded, and every later OfflineDataUpdateMessage, fill the registered controls from
 * the offline device data. The typed properties return each control by the id it was registered
 * under, so the view can bind to them.
 */
namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    using Fdt.Dtm;
    using MmSoftware.DtmManager.DtmUiMessages;
    using MmSoftware.DtmManager.Gui.ViewModel;
    using MptSpecific.Dtm;
 
    /// <summary>
    /// Class MptAlarmConfigViewModel.
    /// </summary>
    public class MptAlarmConfigViewModel : PageViewModel
    {
        /// <summary>
        /// Creates the control view model instances and fill the Page Model's ControlData member.
        /// This method is called from the Page Model Constructor.
        /// </summary>
        protected override void CreateControlData()
        {
            // Each control is created with the parameter id it shows. The properties below fetch
            // controls by these same ids, so a control added or removed here needs a matching
            // property change.
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.CustomAlarmModeId));
            // The text box is typed as DecimalNumber because the custom alarm current is a numeric
            // value rather than a choice from a list.
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.CustomAlarmCurrentId, TextBoxType.DecimalNumber));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.IModeId));
            // The thirteen check boxes map in order to the CB1 to CB13 properties:
            // MptAlarmConfig1Id to CB1, and so on up to MptAlarmConfig13Id to CB13.
            ControlData.Add(new CheckBoxControlViewModel(ParameterIds.MptAlarmConfig1Id));
            ControlData.Add(new CheckBoxControlViewModel(ParameterIds.MptAlarmConfig2Id));
            ControlData.Add(new CheckBoxControlViewModel(ParameterIds.MptAlarmConfig3Id));
            ControlData.Add(new CheckBoxControlViewModel(ParameterIds.MptAlarmConfig4Id));
            ControlData.Add(new CheckBoxControlViewModel(ParameterIds.MptAlarmConfig5Id));
            ControlData.Add(new CheckBoxControlViewModel(ParameterIds.MptAlarmConfig6Id));
            ControlData.Add(new CheckBoxControlViewModel(ParameterIds.MptAlarmConfig7Id));
            ControlData.Add(new CheckBoxControlViewModel(ParameterIds.MptAlarmConfig8Id));
            ControlData.Add(new CheckBoxControlViewModel(ParameterIds.MptAlarmConfig9Id));
            ControlData.Add(new CheckBoxControlViewModel(ParameterIds.MptAlarmConfig10Id));
            ControlData.Add(new CheckBoxControlViewModel(ParameterIds.MptAlarmConfig11Id));
            ControlData.Add(new CheckBoxControlViewModel(ParameterIds.MptAlarmConfig12Id));
            ControlData.Add(new CheckBoxControlViewModel(ParameterIds.MptAlarmConfig13Id));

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
            // The base implementation runs first so that its own load handling is finished before
            // the controls are filled with values.
            base.PageControlLoaded();
            // Reads values for every registered control from the offline data set, so the page
            // shows the stored configuration as soon as it appears.
            RefreshControlData(MmSoftware.DtmManager.ParameterExposure.DataSource.OfflineDevice);
        }

        /// <summary>
        /// Shortcut for ControlData[ParameterIds.CustomAlarmModeId].
        /// </summary>
        public ComboBoxControlViewModel CustomAlarmMode
        {
            // Looks the control up by its parameter id rather than keeping a field, so the
            // ControlData list is the only place the control lives.
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.CustomAlarmModeId); }
        }

        /// <summary>
        /// Shortcut for ControlData[ParameterIds.CustomAlarmCurrentId].
        /// </summary>
        public TextBoxControlViewModel CustomAlarmCurrent
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.CustomAlarmCurrentId); }
        }
        public ComboBoxControlViewModel IMode
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.IModeId); }
        }

        /// <summary>
        /// The CB properties have no descriptive names; the number of each one matches the number
        /// in its MptAlarmConfig id.
        /// </summary>
        public CheckBoxControlViewModel CB1
        {
            get { return GetControlById<CheckBoxControlViewModel>(ParameterIds.MptAlarmConfig1Id); }
        }
        public CheckBoxControlViewModel CB2
        {
            get { return GetControlById<CheckBoxControlViewModel>(ParameterIds.MptAlarmConfig2Id); }
        }

        public CheckBoxControlViewModel CB3
        {
            get { return GetControlById<CheckBoxControlViewModel>(ParameterIds.MptAlarmConfig3Id); }
        }
        public CheckBoxControlViewModel CB4
        {
            get { return GetControlById<CheckBoxControlViewModel>(ParameterIds.MptAlarmConfig4Id); }
        }
        public CheckBoxControlViewModel CB5
        {
            get { return GetControlById<CheckBoxControlViewModel>(ParameterIds.MptAlarmConfig5Id); }
        }
        public CheckBoxControlViewModel CB6
        {
            get { return GetControlById<CheckBoxControlViewModel>(ParameterIds.MptAlarmConfig6Id); }
        }
        public CheckBoxControlViewModel CB7
        {
            get { return GetControlById<CheckBoxControlViewModel>(ParameterIds.MptAlarmConfig7Id); }
        }
        public CheckBoxControlViewModel CB8
        {
            get { return GetControlById<CheckBoxControlViewModel>(ParameterIds.MptAlarmConfig8Id); }
        }
        public CheckBoxControlViewModel CB9
        {
            get { return GetControlById<CheckBoxControlViewModel>(ParameterIds.MptAlarmConfig9Id); }
        }
        public CheckBoxControlViewModel CB10
        {
            get { return GetControlById<CheckBoxControlViewModel>(ParameterIds.MptAlarmConfig10Id); }
        }

        public CheckBoxControlViewModel CB11
        {
            get { return GetControlById<CheckBoxControlViewModel>(ParameterIds.MptAlarmConfig11Id); }
        }
        public CheckBoxControlViewModel CB12
        {
            get { return GetControlById<CheckBoxControlViewModel>(ParameterIds.MptAlarmConfig12Id); }
        }
        public CheckBoxControlViewModel CB13
        {
            get { return GetControlById<CheckBoxControlViewModel>(ParameterIds.MptAlarmConfig13Id); }
        }

        /// <summary>
        /// Handles page specific DTM events.
        /// </summary>
        /// /// <param name="eventMessages">One or more page specific event messages.Multiple event messages for a registered eventhandler occur, when the DTM methods send multiple event messages to the UI at once. E.g. AllUiParameterChangedMessages on OnlineOpen().</param>
        protected override void HandleDtmSpecificEvent(Fdt.FdtList<DtmEventMessage> eventMessages)
        {
            // The base handler runs first for every batch, whatever message types the batch
            // contains.
            base.HandleDtmSpecificEvent(eventMessages);
            // Since there are usually not so many events raised, foreach is used instead of LINQ ForEach()
            foreach (DtmEventMessage eventMessage in eventMessages)
            {
                // Only offline data updates cause a refresh; other message types in the batch are
                // skipped here. An empty batch causes no refresh at all.
                if (eventMessage is OfflineDataUpdateMessage)
                {
                    // The refresh runs once for each matching message, so a batch holding two
                    // OfflineDataUpdateMessage entries reloads the controls twice.
                    RefreshControlData(MmSoftware.DtmManager.ParameterExposure.DataSource.OfflineDevice);
                }
            }
        }
    }
}
