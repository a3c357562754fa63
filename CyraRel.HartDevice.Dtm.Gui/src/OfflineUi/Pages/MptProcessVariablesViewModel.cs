/*
 * Builds an offline page with a units combo box and decimal text boxes for the upper and lower
 * sensor limits, the upper and lower range values and the minimum span. Each control is exposed as
 * a property that looks it up by its HartUniversal parameter id. Setup refreshes the summary state
 * and subscribes to DTM-specific events. The controls are filled from the database data source
 * after the page control loads, and again for each offline data update message, so the fields
 * follow changes to the stored offline data while the page is open.
 */
using CyraRel.HartUniversal.Dtm;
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
    public class MptProcessVariablesViewModel : PageViewModel
    {

		/// <summary>
		/// Creates and adds all Datacontrol-ViewModels to the ControlData-List
		/// </summary>
        protected override void CreateControlData()
        {

            // Controls are appended to ControlData in this order, but the properties find them by
            // id, so reordering these lines does not change which control a property returns.
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.PVUnitsCodeId));
            // All five limit and range values use decimal text boxes; the page adds no check of
            // its own on how these values relate to each other.
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.UpperSensorLimitId, TextBoxType.DecimalDataField));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.UpperRangeValueId, TextBoxType.DecimalDataField));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.LowerRangeValueId, TextBoxType.DecimalDataField));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.LowerSensorLimitId, TextBoxType.DecimalDataField));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.MinimumSpanId, TextBoxType.DecimalDataField));
        }

        /// <summary>
        /// Additional initialization
        /// </summary>
		protected override void CustomInitialize()
        {

            // Called once at setup, before any event can arrive through the subscription below.
            RefreshPageSummaryState();

            // Routes every later event batch to the HandleDtmSpecificEvent override, which filters
            // for offline data updates.
            GetDtmUiMessaging().DtmSpecificEventOccured += HandleDtmSpecificEvent;

        }

		/// <summary>
		/// Will be executed after Page was fully initialized
		/// </summary>
        public override void PageControlLoaded()
        {

            base.PageControlLoaded();

            // Loads all six controls from the database source after the base load step.
            RefreshControlData(DataSource.Database);
        }

		/// <summary>
		/// Provides the Datacontrol-ViewModel for PVUnitsCode
		/// </summary>
        public ComboBoxControlViewModel PVUnitsCode
        {
            get
            {
                // Returns the combo box that CreateControlData registered for PVUnitsCodeId; this
                // getter and the others only look controls up and never create them.
                return GetControlById<ComboBoxControlViewModel>(ParameterIds.PVUnitsCodeId);
            }
        }

		/// <summary>
		/// Provides the Datacontrol-ViewModel for UpperSensorLimit
		/// </summary>
        public TextBoxControlViewModel UpperSensorLimit
        {
            get
            {
                return GetControlById<TextBoxControlViewModel>(ParameterIds.UpperSensorLimitId);
            }
        }

		/// <summary>
		/// Provides the Datacontrol-ViewModel for UpperRangeValue
		/// </summary>
        public TextBoxControlViewModel UpperRangeValue
        {
            get
            {
                return GetControlById<TextBoxControlViewModel>(ParameterIds.UpperRangeValueId);
            }
        }

		/// <summary>
		/// Provides the Datacontrol-ViewModel for LowerRangeValue
		/// </summary>
        public TextBoxControlViewModel LowerRangeValue
        {
            get
            {
                return GetControlById<TextBoxControlViewModel>(ParameterIds.LowerRangeValueId);
            }
        }

		/// <summary>
		/// Provides the Datacontrol-ViewModel for LowerSensorLimit
		/// </summary>
        public TextBoxControlViewModel LowerSensorLimit
        {
            get
            {
                return GetControlById<TextBoxControlViewModel>(ParameterIds.LowerSensorLimitId);
            }
        }

		/// <summary>
		/// Provides the Datacontrol-ViewModel for MinimumSpan
		/// </summary>
        public TextBoxControlViewModel MinimumSpan
        {
            get
            {
                return GetControlById<TextBoxControlViewModel>(ParameterIds.MinimumSpanId);
            }
        }

        /// <summary>
        /// Processes incoming DTM specific events
        /// </summary>
        /// <param name="eventMessages">Messages containing information about the events that occured in the DTM</param>
        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {

            // The base handler processes the whole batch before this override adds its refresh.
            base.HandleDtmSpecificEvent(eventMessages);

            foreach (DtmEventMessage message in eventMessages)
            {

                if (message is OfflineDataUpdateMessage)
                {

                    // Runs once per matching message, so a batch with two offline data updates
                    // reloads the page twice.
                    RefreshControlData(DataSource.Database);

                }
            }
        }
    }
}
