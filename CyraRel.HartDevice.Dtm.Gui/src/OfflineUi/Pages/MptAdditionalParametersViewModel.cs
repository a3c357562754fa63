/*
 * Builds the page's seven edit controls, one combo box or decimal text box per parameter id, and
 * exposes each one through a property that looks it up by that id. During setup the page refreshes
 * its summary state and subscribes to DTM-specific events. After the page control has loaded, and
 * again whenever an event batch contains an offline data update, every control is refreshed from
 * the database data source. The ids come from the MptSpecific ParameterIds set, so each property
 * getter must name the same id that is added here.
 */
using CyraRel.MptSpecific.Dtm;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;

namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages
{
    /// <summary>
    /// PageViewModel class for Instantiated Offline Pages
    /// </summary>
    public class MptAdditionalParametersViewModel : PageViewModel
    {

		/// <summary>
		/// Creates and adds all Datacontrol-ViewModels to the ControlData-List
		/// </summary>
        protected override void CreateControlData()
        {

            // The properties below find their control by this id, not by position, so an id that
            // is changed or removed here must also be changed in the matching getter.
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.BiasUnitId));
            // The channel 0 and channel 1 values are separate parameters, and each one gets its
            // own decimal text box.
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.BiasChan0Id, TextBoxType.DecimalDataField));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.BiasChan1Id, TextBoxType.DecimalDataField));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.WireResComp0Id, TextBoxType.DecimalDataField));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.WireResComp1Id, TextBoxType.DecimalDataField));
            // The external CJC unit and value are separate parameters: a combo box for the unit
            // and a decimal text box for the value.
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.ExternalCJCUnitId));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.ExternalCJCValueId, TextBoxType.DecimalDataField));
        }

        /// <summary>
        /// Additional initialization
        /// </summary>
		protected override void CustomInitialize()
        {

            // Runs once at setup, whether or not any event arrives later.
            RefreshPageSummaryState();

            // Attaches the override below to the DTM UI messaging, so every later event batch
            // reaches HandleDtmSpecificEvent, which then picks out the messages it needs.
            GetDtmUiMessaging().DtmSpecificEventOccured += HandleDtmSpecificEvent;

        }

		/// <summary>
		/// Will be executed after Page was fully initialized
		/// </summary>
        public override void PageControlLoaded()
        {

            base.PageControlLoaded();

            // Reads every control's value from the database source; this runs only after the base
            // load step has finished.
            RefreshControlData(DataSource.Database);
        }

		/// <summary>
		/// Provides the Datacontrol-ViewModel for BiasUnit
		/// </summary>
        public ComboBoxControlViewModel BiasUnit
        {
            get
            {
                // Returns the combo box that CreateControlData registered for BiasUnitId; this
                // getter and the ones below only look controls up and never create them.
                return GetControlById<ComboBoxControlViewModel>(ParameterIds.BiasUnitId);
            }
        }

		/// <summary>
		/// Provides the Datacontrol-ViewModel for BiasChan0
		/// </summary>
        public TextBoxControlViewModel BiasChan0
        {
            get
            {
                return GetControlById<TextBoxControlViewModel>(ParameterIds.BiasChan0Id);
            }
        }

		/// <summary>
		/// Provides the Datacontrol-ViewModel for BiasChan1
		/// </summary>
        public TextBoxControlViewModel BiasChan1
        {
            get
            {
                return GetControlById<TextBoxControlViewModel>(ParameterIds.BiasChan1Id);
            }
        }

		/// <summary>
		/// Provides the Datacontrol-ViewModel for WireResComp0
		/// </summary>
        public TextBoxControlViewModel WireResComp0
        {
            get
            {
                return GetControlById<TextBoxControlViewModel>(ParameterIds.WireResComp0Id);
            }
        }

		/// <summary>
		/// Provides the Datacontrol-ViewModel for WireResComp1
		/// </summary>
        public TextBoxControlViewModel WireResComp1
        {
            get
            {
                return GetControlById<TextBoxControlViewModel>(ParameterIds.WireResComp1Id);
            }
        }

		/// <summary>
		/// Provides the Datacontrol-ViewModel for ExternalCJCUnit
		/// </summary>
        public ComboBoxControlViewModel ExternalCJCUnit
        {
            get
            {
                return GetControlById<ComboBoxControlViewModel>(ParameterIds.ExternalCJCUnitId);
            }
        }

		/// <summary>
		/// Provides the Datacontrol-ViewModel for ExternalCJCValue
		/// </summary>
        public TextBoxControlViewModel ExternalCJCValue
        {
            get
            {
                return GetControlById<TextBoxControlViewModel>(ParameterIds.ExternalCJCValueId);
            }
        }

        /// <summary>
        /// Processes incoming DTM specific events
        /// </summary>
        /// <param name="eventMessages">Messages containing information about the events that occured in the DTM</param>
        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {

            // The base handler sees the whole batch first; this override only adds the refresh
            // step.
            base.HandleDtmSpecificEvent(eventMessages);

            foreach (DtmEventMessage message in eventMessages)
            {

                // Only offline data updates trigger a refresh, and other message types are left to
                // the base handler. The loop does not stop at the first match, so a batch that
                // holds two update messages refreshes the page twice.
                if (message is OfflineDataUpdateMessage)
                {

                    RefreshControlData(DataSource.Database);

                }
            }
        }
    }
}
