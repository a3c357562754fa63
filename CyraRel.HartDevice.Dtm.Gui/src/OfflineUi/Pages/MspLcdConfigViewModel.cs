/*
 * Backs the page for local display and keypad settings. CreateControlData registers combo boxes, a
 * check box and typed text boxes, one per parameter id, and each property fetches its control back
 * by that id for binding. CustomInitialize sets the summary state and attaches the DTM-specific
 * event handler. From then on, every offline-data update message and every load of the page
 * control reloads all controls from the offline data source.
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
    /// View model of MspLcdConfig page.
    /// </summary>
    public class MspLcdConfigViewModel : PageViewModel
    {
        /// <summary>
        /// Create control data. Control data are representated data exposed to Gui.
        /// We recommend to bind this data to controls.
        /// Create one control data per one dtm parameter.
        /// </summary>
        protected override void CreateControlData()
        {
            // The properties below find each control by id, so the order of the adds doesn't
            // affect lookup.
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.LocalControlId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.DisplayId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.Lcd1DisplayVariableId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.Lcd2DisplayVariableId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.DisplayDecimalPointId));
            // The PIN enable flag is a check box and the PIN itself is a text box; this page does
            // not link the two.
            ControlData.Add(new CheckBoxControlViewModel(ParameterIds.PinEnableId));
            // PIN and contrast use the UnsignedNumber text-box type, while the two rearrange
            // values below use UnsignedRealNumber.
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.PinId, TextBoxType.UnsignedNumber));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.ContrastId, TextBoxType.UnsignedNumber));
            // The user unit is the only free-text field on this page.
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.LcdUserUnitId, TextBoxType.Text));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.LcdRearrangeShiftId, TextBoxType.UnsignedRealNumber));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.LcdRearrangeAmplId, TextBoxType.UnsignedRealNumber));
        }

        /// <summary>
        /// Initializes the page and registers for DtmSpecific messages.
        /// </summary>
        protected override void CustomInitialize()
        {
            // The summary state is set before the handler is attached, so it is in place even if
            // no message ever arrives.
            RefreshPageSummaryState();

            // Attaches the handler to the UI messaging so that offline-data update broadcasts
            // reach this page and trigger a reload.
            GetDtmUiMessaging().DtmSpecificEventOccured += new DtmUiEventOccuredEventHandler(HandleDtmSpecificEvent);
        }

        /// <summary>
        /// Gets called when the Gui of the UiPage is loaded (subscribecall to controlloaded event)
        /// If enabled will be called after each activate operation by the hostingenvironment
        /// </summary>
        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            // Reloads after the base handling so each activation shows the current offline values.
            RefreshControlData(DataSource.Offline);
        }

        /// <summary>
        /// Resolved by id on every access; the id and the type argument must match the control
        /// created for that id in CreateControlData.
        /// </summary>
        public ComboBoxControlViewModel LocalControl
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.LocalControlId); }
        }
        public ComboBoxControlViewModel Display
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.DisplayId); }
        }
        public ComboBoxControlViewModel Lcd1DisplayVariable
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.Lcd1DisplayVariableId); }
        }
        public ComboBoxControlViewModel Lcd2DisplayVariable
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.Lcd2DisplayVariableId); }
        }
        public ComboBoxControlViewModel DisplayDecimalPoint
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.DisplayDecimalPointId); }
        }
        /// <summary>
        /// This is the only check-box lookup here, so its type argument differs from the combo and
        /// text-box properties.
        /// </summary>
        public CheckBoxControlViewModel PinEnable
        {
            get { return GetControlById<CheckBoxControlViewModel>(ParameterIds.PinEnableId); }
        }
        public TextBoxControlViewModel Pin
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.PinId); }
        }
        public TextBoxControlViewModel Contrast
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.ContrastId); }
        }
        public TextBoxControlViewModel LcdUserUnit
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.LcdUserUnitId); }
        }
        public TextBoxControlViewModel LcdRearrangeShift
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.LcdRearrangeShiftId); }
        }
        public TextBoxControlViewModel LcdRearrangeAmpl
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.LcdRearrangeAmplId); }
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
                // Only offline-data update messages cause a reload, and each one found reloads
                // every control again, so duplicates in one batch mean repeated refreshes.
                if (message is MmSoftware.DtmManager.DtmUiMessages.OfflineDataUpdateMessage)
                {
                    RefreshControlData(DataSource.Offline);
                }
            }
        }
    }
}
