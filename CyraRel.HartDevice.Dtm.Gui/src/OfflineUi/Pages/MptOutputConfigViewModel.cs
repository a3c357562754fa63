/*
 * Builds an offline page with three controls: combo boxes for the measurement type code and the
 * transfer function code, and a decimal text box for damping, each exposed as a property looked up
 * by its parameter id. Setup refreshes the summary state and subscribes to DTM-specific events.
 * After the page control loads, and for every offline data update message in an event batch, all
 * controls are reloaded from the database data source.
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
    public class MptOutputConfigViewModel : PageViewModel
    {

		/// <summary>
		/// Creates and adds all Datacontrol-ViewModels to the ControlData-List
		/// </summary>
        protected override void CreateControlData()
        {

            // MeasureTypeCodesId is written with its full namespace because only the HartUniversal
            // namespace is imported; the unqualified ids below resolve to the HartUniversal
            // ParameterIds.
            ControlData.Add(new ComboBoxControlViewModel(CyraRel.MptSpecific.Dtm.ParameterIds.MeasureTypeCodesId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.TransferFunctionCodeId));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.DampingValueId, TextBoxType.DecimalDataField));
        }

        /// <summary>
        /// Additional initialization
        /// </summary>
		protected override void CustomInitialize()
        {

            RefreshPageSummaryState();

            // From here on, each event batch is passed to the HandleDtmSpecificEvent override
            // below.
            GetDtmUiMessaging().DtmSpecificEventOccured += HandleDtmSpecificEvent;

        }

		/// <summary>
		/// Will be executed after Page was fully initialized
		/// </summary>
        public override void PageControlLoaded()
        {

            base.PageControlLoaded();

            // Fills the three controls from stored data once the base load step has run.
            RefreshControlData(DataSource.Database);
        }

		/// <summary>
		/// Provides the Datacontrol-ViewModel for MeasureTypeCodes
		/// </summary>
        public ComboBoxControlViewModel MeasureTypeCodes
        {
            get
            {
                // Uses the same fully qualified MptSpecific id as CreateControlData, since the
                // lookup matches the id that the control was registered with.
                return GetControlById<ComboBoxControlViewModel>(CyraRel.MptSpecific.Dtm.ParameterIds.MeasureTypeCodesId);
            }
        }

		/// <summary>
		/// Provides the Datacontrol-ViewModel for TransferFunctionCode
		/// </summary>
        public ComboBoxControlViewModel TransferFunctionCode
        {
            get
            {
                return GetControlById<ComboBoxControlViewModel>(ParameterIds.TransferFunctionCodeId);
            }
        }

		/// <summary>
		/// Provides the Datacontrol-ViewModel for DampingValue
		/// </summary>
        public TextBoxControlViewModel DampingValue
        {
            get
            {
                return GetControlById<TextBoxControlViewModel>(ParameterIds.DampingValueId);
            }
        }

        /// <summary>
        /// Processes incoming DTM specific events
        /// </summary>
        /// <param name="eventMessages">Messages containing information about the events that occured in the DTM</param>
        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {

            base.HandleDtmSpecificEvent(eventMessages);

            foreach (DtmEventMessage message in eventMessages)
            {

                // The page is refreshed once for each update message, so several updates in one
                // batch reload it several times.
                if (message is OfflineDataUpdateMessage)
                {

                    RefreshControlData(DataSource.Database);

                }
            }
        }
    }
}
