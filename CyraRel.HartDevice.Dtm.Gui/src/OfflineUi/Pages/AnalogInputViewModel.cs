/*
 * Builds the offline page for the output range and transfer function. Four controls are created,
 * each tied to one stored parameter ID, and exposed as properties for the view to bind to. After
 * initialization the page listens for DTM UI events. Both then and whenever the page loads, it
 * reloads its controls from the offline data held in memory, so changes made elsewhere show up
 * without reopening the page.
 */
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;
using CyraRel.HartDevice.Dtm.Shared;
using HartParameterIds = CyraRel.HartUniversal.Dtm.ParameterIds;
using MpcParameterIds = CyraRel.MpcSpecific.Dtm.ParameterIds;

namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages
{
    /// <summary>
    /// В этой категории содержиться информация о настройках выходного сигнала
    /// </summary>
    public class AnalogInputViewModel : PageViewModel
    {
        /// <summary>
        /// Create your controls here
        /// </summary>
        protected override void CreateControlData()
        {
            // Each control is keyed by its parameter ID, and the getters below find it again by
            // that same ID, so changing an ID here means changing the matching getter too.
            ControlData.Add(new ComboBoxControlViewModel(HartParameterIds.TransferFunctionCodeId));
            ControlData.Add(new TextBoxControlViewModel(MpcParameterIds.StartPointRadId, TextBoxType.DoubleSixDigits));
            ControlData.Add(new TextBoxControlViewModel(HartParameterIds.UpperRangeValueId, TextBoxType.DoubleSixDigits));
            ControlData.Add(new TextBoxControlViewModel(HartParameterIds.LowerRangeValueId, TextBoxType.DoubleSixDigits));
        }

        #region Additional initialization

        /// <summary>
        /// Register individual additional initializationers
        /// </summary>
        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
            // This subscription routes every DTM-specific event through HandleDtmSpecificEvent
            // below, which keeps the page in step with offline data changes after it has been
            // shown.
            GetDtmUiMessaging().DtmSpecificEventOccured += HandleDtmSpecificEvent;
        }

        /// <summary>
        /// Initialization which is done whenever the gui page is displayed
        /// </summary>
        public override void PageControlLoaded()
        {
            // Do not forget to call refresh in the customized implementations
            base.PageControlLoaded();
            // Refresh the displayed data
            RefreshControlData(DataSource.FromMemory);
        }

        #endregion

        #region Controls Properties

        public ComboBoxControlViewModel TransferFunctionCode
        {
            get { return GetControlById<ComboBoxControlViewModel>(HartParameterIds.TransferFunctionCodeId); }
        }
        public TextBoxControlViewModel StartPointRad
        {
            get { return GetControlById<TextBoxControlViewModel>(MpcParameterIds.StartPointRadId); }
        }
        public TextBoxControlViewModel UpperRangeValue
        {
            get { return GetControlById<TextBoxControlViewModel>(HartParameterIds.UpperRangeValueId); }
        }

        public TextBoxControlViewModel LowerRangeValue
        {
            get { return GetControlById<TextBoxControlViewModel>(HartParameterIds.LowerRangeValueId); }
        }
        #endregion

        #region Event handling

        /// <summary>
        /// Is called when a DTM UI message was received
        /// </summary>
        /// <param name="eventMessages">event messages</param>
        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);

            foreach (DtmEventMessage eventMessage in eventMessages)
            {
                // Only offline data updates trigger a reload, and other message types get nothing
                // beyond the base call. A batch holding several update messages reloads the
                // controls once per message.
                if (eventMessage is OfflineDataUpdateMessage)
                {
                    RefreshControlData(DataSource.FromMemory);
                }
            }
        }

        #endregion
    }
}
