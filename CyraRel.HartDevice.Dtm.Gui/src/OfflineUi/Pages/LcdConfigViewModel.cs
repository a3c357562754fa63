/*
 * Shows the local display settings of the offline data set: local control, meter configuration,
 * inversion, rotation, test mode, bias ratio, two display variables, unit display, decimal point,
 * a user unit text and rearrange shift and amplitude values. Controls are registered by parameter
 * id and fetched through properties by the same id. Page load and offline-data update messages
 * reload all controls, and the page also keeps one derived flag, UserSettingsEnabled, which
 * follows the selection in the second display variable.
 */
using System;
using System.Linq;

using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;
using CyraRel.HartDevice.Dtm.Shared;
using CyraRel.HartLcd.Dtm;
using CyraRel.HartDevice.Dtm.Configuration;

namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages
{
    /// <summary>
    /// Computes all relevant properties for the LCD configuration
    /// </summary>
    public class LcdConfigViewModel : PageViewModel
    {
        /// <summary>
        /// Most settings are combo boxes. Unit display is the only check box, the user unit is a
        /// plain text box and the two rearrange values are unit-type text boxes, and each getter
        /// must request the matching type.
        /// </summary>
        protected override void CreateControlData()
        {
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.LcdLocalControlId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.LcdMeterConfigurationId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.LcdMeterInversionModeId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.LcdMeterRotationModeId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.LcdMeterTestLCDModeId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.LcdMeterLCDBiasRatioModeId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.LcdMeterDisplayVariable1Id));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.LcdMeterDisplayVariable2Id));
            ControlData.Add(new CheckBoxControlViewModel(ParameterIds.LcdMeterDisplayUnitId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.LcdMeterDisplayDecimalPointId));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.LcdUserUnitId, TextBoxType.Text));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.LcdRearrangeShiftId, TextBoxType.Unit));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.LcdRearrangeAmplId, TextBoxType.Unit));
        }

        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
            // Only the second display variable is watched, so a change in the first never updates
            // UserSettingsEnabled. Until this control raises its first PropertyChanged, the flag
            // keeps its default of false.
            LcdMeterDisplayVariable2.PropertyChanged += LcdMeterDisplayVariablePropertyChanged;
            // Each call adds one more subscription, so calling this twice runs the handler twice
            // per event batch.
            base.GetDtmUiMessaging().DtmSpecificEventOccured += new DtmUiEventOccuredEventHandler(this.HandleDtmSpecificEvent);
        }

        /// <summary>
        /// e.PropertyName is ignored, so every notification from the control recomputes the flag,
        /// not only a change of selection.
        /// </summary>
        private void LcdMeterDisplayVariablePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            int index = LcdMeterDisplayVariable2.Items.IndexOf(LcdMeterDisplayVariable2.SelectedValue);
            // Only the position decides. For items [A, B, C], selecting B gives index 1 and
            // enables the user settings, while A (0), C (2) or a value not in the list (-1)
            // disables them. Reordering the items changes which choice enables them.
            UserSettingsEnabled = index == 1;
        }

        /// <summary>
        /// Base loading runs first, and then all registered controls, including both display
        /// variables, are reloaded from the offline data.
        /// </summary>
        public override void PageControlLoaded()
        {
            // initialize basic parameters
            base.PageControlLoaded();

            // Refresh from paramterset (from offline data)
            RefreshControlData(DataSource.OfflineData);
        }

        /// <summary>
        /// Local Control
        /// </summary>
        public ComboBoxControlViewModel LcdLocalControl
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.LcdLocalControlId); }
        }
        /// <summary>
        /// LCD Configuration
        /// </summary>
        public ComboBoxControlViewModel LcdMeterConfiguration
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.LcdMeterConfigurationId); }
        }
        /// <summary>
        /// Inversion display
        /// </summary>
        public ComboBoxControlViewModel LcdMeterInversionMode
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.LcdMeterInversionModeId); }
        }
        /// <summary>
        /// Rotation
        /// </summary>
        public ComboBoxControlViewModel LcdMeterRotationMode
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.LcdMeterRotationModeId); }
        }
        /// <summary>
        /// Test LCD with pixel
        /// </summary>
        public ComboBoxControlViewModel LcdMeterTestLCDMode
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.LcdMeterTestLCDModeId); }
        }
        /// <summary>
        /// LCD bias ratio
        /// </summary>
        public ComboBoxControlViewModel LcdMeterLCDBiasRatioMode
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.LcdMeterLCDBiasRatioModeId); }
        }
        /// <summary>
        /// Display variable 1
        /// </summary>
        public ComboBoxControlViewModel LcdMeterDisplayVariable1
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.LcdMeterDisplayVariable1Id); }
        }
        /// <summary>
        /// Display variable 2
        /// </summary>
        public ComboBoxControlViewModel LcdMeterDisplayVariable2
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.LcdMeterDisplayVariable2Id); }
        }
        /// <summary>
        /// Unit display
        /// </summary>
        public CheckBoxControlViewModel LcdMeterDisplayUnit
        {
            get { return GetControlById<CheckBoxControlViewModel>(ParameterIds.LcdMeterDisplayUnitId); }
        }
        /// <summary>
        /// Decimal point
        /// </summary>
        public ComboBoxControlViewModel LcdMeterDisplayDecimalPoint
        {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.LcdMeterDisplayDecimalPointId); }
        }
        /// <summary>
        /// User settings units
        /// </summary>
        public TextBoxControlViewModel LcdUserUnit
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.LcdUserUnitId); }
        }
        /// <summary>
        /// Shifting in clockwise direction
        /// </summary>
        public TextBoxControlViewModel LcdRearrangeShift
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.LcdRearrangeShiftId); }
        }
        /// <summary>
        /// Scaling in amplitude direction
        /// </summary>
        public TextBoxControlViewModel LcdRearrangeAmpl
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.LcdRearrangeAmplId); }
        }

        /// <summary>
        /// Starts false and is written only through the property setter, called from the
        /// display-variable handler.
        /// </summary>
        private bool _userSettingsEnabled;

        public bool UserSettingsEnabled
        {
            get { return _userSettingsEnabled; }
            // The string passed to SetProperty matches the property name; keep the two equal when
            // renaming.
            set { SetProperty(ref _userSettingsEnabled, value, "UserSettingsEnabled"); }
        }

        /// <summary>
        /// Base handling runs first. Each OfflineDataUpdateMessage then reloads every control, so
        /// several in one batch reload several times. The reload does not set UserSettingsEnabled
        /// itself; that flag changes only through the display-variable PropertyChanged handler.
        /// </summary>
        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            // call base handling of events
            base.HandleDtmSpecificEvent(eventMessages);

            foreach (var messgage in eventMessages)
            {
                if (messgage is OfflineDataUpdateMessage)
                {
                    RefreshControlData(DataSource.OfflineData);
                }
            }
        }
    }
}
