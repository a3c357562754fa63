/*
 * Backs the page that edits the minimum and maximum working pressure. Two text-box controls are
 * registered by parameter id and exposed to the view through id lookups. Their values are reloaded
 * from the offline data source when the page control loads and whenever an offline-data update
 * message is handled.
 */
using CyraRel.MspSpecific.Dtm;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;
using System.Collections.Generic;

namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages
{
    /// <summary>
    /// View model of PressOperationalLimits page.
    /// </summary>
    public class PressOperationalLimitsViewModel : PageViewModel
    {
        /// <summary>
        /// Create control data. Control data are representated data exposed to Gui.
        /// We recommend to bind this data to controls.
        /// Create one control data per one dtm parameter. 
        /// </summary>
        protected override void CreateControlData()
        {
            // Both limits use the UnsignedRealNumber text-box type, and the parameter id given
            // here is the key the properties below use to find the control.
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.MinWorkPressureId, TextBoxType.UnsignedRealNumber));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.MaxWorkPressureId, TextBoxType.UnsignedRealNumber));
        }

        /// <summary>
        /// Initializes the page.
        /// </summary>
        protected override void CustomInitialize()
        {
            // Only the summary state is set here; control values are loaded later in
            // PageControlLoaded.
            RefreshPageSummaryState();
        }

        /// <summary>
        /// Gets called when the Gui of the UiPage is loaded (subscribecall to controlloaded event)
        /// If enabled will be called after each activate operation by the hostingenvironment
        /// </summary>
        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            // Reloading after the base call means each display of the page shows the current
            // offline values, not those from an earlier activation.
            RefreshControlData(DataSource.Offline);
        }

        /// <summary>
        /// The control is looked up by id on every get rather than stored, so the id must match the
        /// one passed in CreateControlData.
        /// </summary>
        public TextBoxControlViewModel MinWorkPressure
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.MinWorkPressureId); }
        }
        public TextBoxControlViewModel MaxWorkPressure
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.MaxWorkPressureId); }
        }
        /// <summary>
        /// Called whenever a new DtmSpecific message has been broadcasted.
        /// </summary>
        /// <param name="eventMessages">List of new messages.</param>
        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);

            foreach (var message in eventMessages)
            {
                // Each matching message triggers its own full refresh, so two offline-data updates
                // in one batch reload the page twice; other message kinds get only the base
                // handling.
                if (message is OfflineDataUpdateMessage)
                {
                    RefreshControlData(DataSource.Offline);
                }
            }
        }
    }
}
