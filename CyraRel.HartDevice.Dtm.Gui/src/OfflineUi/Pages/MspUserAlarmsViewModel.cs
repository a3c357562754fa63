/*
 * Backs the page for eight user alarms. CreateControlData adds five controls per alarm, each keyed
 * by a base id plus the alarm index. CustomInitialize gathers all five kinds into
 * index-aligned collections that the view binds to, so it needs those controls to exist already,
 * and the ids built in both loops must stay identical. Values are reloaded from offline data when
 * the page control loads and on every offline-data update message.
 */
using CyraRel.MspSpecific.Dtm;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages
{
    /// <summary>
    /// View model of MspUserAlarms page.
    /// </summary>
    public class MspUserAlarmsViewModel : PageViewModel
    {
        /// <summary>
        /// Both loops share this constant, so the id suffixes that are created and those that are
        /// looked up both run from 0 to 7.
        /// </summary>
        private const int numberOfAlarms = 8;

        /// <summary>
        /// Initializes the page, collects the alarm controls and registers for DtmSpecific messages.
        /// </summary>
        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
            // The collections are created anew on each call, which replaces any earlier instances
            // rather than appending to them.
            this.UserAlarms = new ObservableCollection<CheckBoxControlViewModel>();
            this.UserLowerLimits = new ObservableCollection<TextBoxControlViewModel>();
            this.UserUpperLimits = new ObservableCollection<TextBoxControlViewModel>();
            this.Hysteresis = new ObservableCollection<TextBoxControlViewModel>();
            this.UserLimitUnits = new ObservableCollection<ComboBoxControlViewModel>();
            for (int i = 0; i < numberOfAlarms; i++)
            {
                // Position i in each collection is alarm i: for i = 3 the id is UserAlarmId
                // followed by "3", the same id created in CreateControlData.
                this.UserAlarms.Add(GetControlById<CheckBoxControlViewModel>(ParameterIds.UserAlarmId + Convert.ToString(i)));
                this.UserLowerLimits.Add(GetControlById<TextBoxControlViewModel>(ParameterIds.UserLowerLimitId + Convert.ToString(i)));
                this.UserUpperLimits.Add(GetControlById<TextBoxControlViewModel>(ParameterIds.UserUpperLimitId + Convert.ToString(i)));
                this.Hysteresis.Add(GetControlById<TextBoxControlViewModel>(ParameterIds.HysteresisId + Convert.ToString(i)));
                this.UserLimitUnits.Add(GetControlById<ComboBoxControlViewModel>(ParameterIds.UserLimitUnitsId + Convert.ToString(i)));
             }

            // The handler is attached only after the collections are filled.
            GetDtmUiMessaging().DtmSpecificEventOccured += new DtmUiEventOccuredEventHandler(HandleDtmSpecificEvent);
        }

        /// <summary>
        /// Gets called when the Gui of the UiPage is loaded (subscribecall to controlloaded event)
        /// If enabled will be called after each activate operation by the hostingenvironment
        /// </summary>
        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            // Reloads all controls from the offline data source each time the page control loads.
            RefreshControlData(DataSource.Offline);
        }

        /// <summary>
        /// Gets called when the Gui of the UiPage is unloaded.
        /// </summary>
        public override void PageControlUnloaded()
        {
            base.PageControlUnloaded();
        }

      
        /// <summary>
        /// Create control data. Control data are representated data exposed to Gui.
        /// We recommend to bind this data to controls.
        /// Create one control data per one dtm parameter.
        /// </summary>
        protected override void CreateControlData()
        {
            for (int i = 0; i < numberOfAlarms; i++)
            {
                // For each alarm the controls are added as check box, lower limit, upper limit,
                // hysteresis and unit combo box, so ControlData ends with 40 entries in alarm
                // order.
                ControlData.Add(new CheckBoxControlViewModel(ParameterIds.UserAlarmId + Convert.ToString(i)));
                ControlData.Add(new TextBoxControlViewModel(ParameterIds.UserLowerLimitId + Convert.ToString(i), TextBoxType.UnsignedRealNumber));
                ControlData.Add(new TextBoxControlViewModel(ParameterIds.UserUpperLimitId + Convert.ToString(i), TextBoxType.UnsignedRealNumber));
                ControlData.Add(new TextBoxControlViewModel(ParameterIds.HysteresisId + Convert.ToString(i), TextBoxType.UnsignedRealNumber));
                ControlData.Add(new ComboBoxControlViewModel(ParameterIds.UserLimitUnitsId + Convert.ToString(i)));
            }
        }

        /// <summary>
        /// CustomInitialize fills these, and each then holds numberOfAlarms entries aligned by
        /// alarm index.
        /// </summary>
        public ObservableCollection<CheckBoxControlViewModel> UserAlarms { get; set; }
        public ObservableCollection<TextBoxControlViewModel> UserLowerLimits { get; set; }
        public ObservableCollection<TextBoxControlViewModel> UserUpperLimits { get; set; }
        public ObservableCollection<TextBoxControlViewModel> Hysteresis { get; set; }
        public ObservableCollection<ComboBoxControlViewModel> UserLimitUnits { get; set; }

        /// <summary>
        /// Called whenever a new DtmSpecific message has been broadcasted.
        /// </summary>
        /// <param name="eventMessages">List of new messages.</param>
        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);

            foreach (var message in eventMessages)
            {
                // Each offline-data update message in the batch triggers its own reload of all
                // alarm controls; other messages get only the base handling.
                if (message is MmSoftware.DtmManager.DtmUiMessages.OfflineDataUpdateMessage)
                {
                    RefreshControlData(DataSource.Offline);
                }
            }
        }
    }
}
