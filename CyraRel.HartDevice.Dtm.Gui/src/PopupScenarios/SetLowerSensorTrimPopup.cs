/*
 * Builds the same four-slide wizard pattern as the upper trim, but the final write targets the
 * device's lower sensor trim point. The first three slides show translated instruction and warning
 * text with plain next/previous navigation. The fourth pairs a read-out of the current online
 * value with an entry box bound two-way to ParamValue. Each edit re-evaluates the Execute command
 * through culture-aware float validation. Pressing Execute sends one parameter write through
 * WizardScenarios, which also closes the wizard.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
using CyraRel.SharedLib.Dtm;
using CyraRel.SharedLib.Dtm.Gui.Controls.PopupControls;
using CyraRel.SharedLib.Dtm.PopupScenarios;
using CyraRel.MpcSpecific.Dtm;
using Fdt;
using Fdt.Dtm;
using Fdt.Frame.AuditTrail;
using System.Globalization;
using MmSoftware.DtmManager.Gui.ViewModel;
using Brush = System.Windows.Media.Brush;
using Brushes = System.Windows.Media.Brushes;

namespace CyraRel.HartDevice.Dtm.Gui.PopupScenarios
{
    public class SetLowerSensorTrimPopup : WizardScenarioModel
    {
        /// <summary>
        /// Command for the Execute button. It is created near the end of the constructor, and the
        /// ParamValue setter depends on it being there before ParamValue is first assigned.
        /// </summary>
        private readonly CommandHandler<object> _executeCmd;
        /// <summary>
        /// Culture that FloatValidation uses to judge ParamValue. It follows the DTM view model's
        /// current culture through the change handler below.
        /// </summary>
        private CultureInfo cultureInfo;
        private String _paramValue;

        /// <summary>
        /// Held as a field so InitializeValues can set its unit labels after the slide loads.
        /// </summary>
        private StandardReadWriteParamPopup slideReadWrite;

        /// <summary>
        /// Updated on every keystroke by the PropertyChanged binding on the entry box. Raising
        /// CanExecuteChanged after each update makes Execute follow the validity of the text.
        /// </summary>
        public String ParamValue
        {
            get { return _paramValue; }
            set
            {
                SetProperty(ref _paramValue, value);
                _executeCmd.RaiseCanExecuteChanged();
            }
        }

        public SetLowerSensorTrimPopup(WizardScenarios wizardScenarios)
        {
            #region First slide: Instruction

            Title = "SetLowerSensorTrim";

            // Assigned before the view model lookup and handler registration, which both read
            // WizardScenarios.
            WizardScenarios = wizardScenarios;
            var dtmVM = WizardScenarios.GetDtmUiViewModel();
            // Both this line and the handler cast the view model to ICurrentCultureInfo. A view
            // model that does not implement it makes the constructor throw.
            cultureInfo = ((ICurrentCultureInfo)dtmVM).CurrentCulture;
            ((ICurrentCultureInfo)dtmVM).CurrentCultureChanged += (sender, e) =>
            {
                // Replaces the culture and reloads shown values in the new format. It then empties
                // the entry, since digits typed with the old separator might validate differently.
                // Emptying also re-runs CanExecute.
                cultureInfo = ((ICurrentCultureInfo)dtmVM).CurrentCulture;
                WizardScenarios.WizardPopupViewModel.ReloadValuesAfterCultureChanged();
                ParamValue = "";
            };

            var slide = new StandardPopup();

            slide.TextLine1.SetBinding(TextBlock.TextProperty,
    GenerateTranslationBindingSource(slide.TextLine1, slide, "LowSensTrim_Slide1_Line1"));
            slide.TextLine2.SetBinding(TextBlock.TextProperty,
                GenerateTranslationBindingSource(slide.TextLine1, slide, "PressNextToStart"));

            // First slide: there is nothing to go back to, so Previous is hidden and disabled.
            Slides.Add(new WizardSlide
            {
                Slide = slide,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                PreviousBtnVisible = Visibility.Hidden,
                PreviousBtnEnabled = false,
                NextBtn = new CommandHandler<Object>(wizardScenarios.GoToNext),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious)
            });

            #endregion

            #region Second slide: Warn user to remove loop
            slide = new StandardPopup();
            slide.TextLine1.SetBinding(TextBlock.TextProperty,
    GenerateTranslationBindingSource(slide.TextLine1, slide, "WARN_LoopRemove"));

            Slides.Add(new WizardSlide
            {
                Slide = slide,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                PreviousBtnVisible = Visibility.Visible,
                PreviousBtnEnabled = true,
                NextBtn = new CommandHandler<Object>(wizardScenarios.GoToNext),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious)
            });
            #endregion
            #region Third slide: Warn user about sensor calibration
            slide = new StandardPopup();
            slide.TextLine1.SetBinding(TextBlock.TextProperty,
    GenerateTranslationBindingSource(slide.TextLine1, slide, "WARN_SensorCalibration"));

            Slides.Add(new WizardSlide
            {
                Slide = slide,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                PreviousBtnVisible = Visibility.Visible,
                PreviousBtnEnabled = true,
                NextBtn = new CommandHandler<Object>(wizardScenarios.GoToNext),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious)
            });
            #endregion
            #region Fourth slide: Set Parameters
            slideReadWrite = new StandardReadWriteParamPopup();

            slideReadWrite.TextLine1.SetBinding(TextBlock.TextProperty,
    GenerateTranslationBindingSource(slideReadWrite.TextLine1, slideReadWrite, "LowSensTrim_Slide4_Line1"));

            // The current device value arrives through a binding supplied by WizardScenarios. The
            // technician types the new point into the second box.
            slideReadWrite.TextBoxL1.SetBinding(TextBox.TextProperty, wizardScenarios.GetBindingOnlineParameter1Value());
            slideReadWrite.TextLine2.SetBinding(TextBlock.TextProperty,
    GenerateTranslationBindingSource(slideReadWrite.TextLine2, slideReadWrite, "LowSensTrim_Slide4_Line2"));

            // An explicit Source of this popup keeps the binding working whatever DataContext the
            // slide has. The PropertyChanged trigger sends each keystroke immediately.
            var binding = new Binding("ParamValue")
            { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Source = this };

            slideReadWrite.TextBoxL2.SetBinding(TextBox.TextProperty, binding);
            // Unit labels are filled from WizardScenarios every time the slide raises Loaded, not
            // at construction.
            slideReadWrite.Loaded += (sender, e) => InitializeValues();
            _executeCmd = new CommandHandler<Object>(Execute, CanExecute);
            #endregion

            // Last slide: its Next button reads Execute and runs _executeCmd, so going forward
            // performs the write.
            Slides.Add(new WizardSlide
            {
                Slide = slideReadWrite,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                NextBtnContent = "Execute",
                PreviousBtnVisible = Visibility.Visible,
                PreviousBtnEnabled = true,
                NextBtn = _executeCmd,
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious)
            });
        }

        /// <summary>
        /// Sets the unit labels next to the current value and the entry from online parameters 1
        /// and 2.
        /// </summary>
        private void InitializeValues()
        {
            slideReadWrite.TextLine1Unit.Text = WizardScenarios.GetOnlineParameter1Unit();
            slideReadWrite.TextLine2Unit.Text = WizardScenarios.GetOnlineParameter2Unit();
        }

        /// <summary>
        /// True only when ParamValue passes WizardScenarios.FloatValidation under the stored
        /// culture.
        /// </summary>
        private bool CanExecute(Object arg)
        {
            return WizardScenarios.FloatValidation(ParamValue, cultureInfo);
        }

        private void Execute(Object arg)
        {

            // One write request for the lower trim point goes into a single-item list. The value
            // is passed as the raw entered string.
            var paramRequests = new FdtList<DtmRequestMessage>();

            // Here a page id is required to ensure the data is displayed immediatelly upon reload
            var writeRequest = new WriteParametersRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId()) { PageId = "SensorTrim" };
            writeRequest.ParameterChangeDesc.Add(new ParameterDescription(ParameterIds.SensorLowerTrimPointId, ParamValue));
            paramRequests.Add(writeRequest);

            // Sending and closing both happen inside ExecuteAndClose. Nothing here checks the
            // outcome.
            WizardScenarios.ExecuteAndClose(paramRequests);
        }
    }


}
