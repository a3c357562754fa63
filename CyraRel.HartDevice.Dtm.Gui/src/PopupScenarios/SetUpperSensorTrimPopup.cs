/*
 * Builds a four-slide wizard that ends by writing a technician-entered value to the device's upper
 * sensor trim point. The first three slides only show translated instruction and warning text and
 * move through the shared WizardScenarios navigation. The fourth shows the current online value
 * next to a text box bound to ParamValue. Every change to ParamValue re-queries CanExecute, so
 * Execute is usable only while the text passes float validation in the current culture. Execute
 * packs the text into one write request and hands it to WizardScenarios, which runs it and closes
 * the popup.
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
    public class SetUpperSensorTrimPopup : WizardScenarioModel
    {
        /// <summary>
        /// Command behind the final slide's Execute button. The ParamValue setter calls
        /// RaiseCanExecuteChanged on it, so it must be assigned before ParamValue is first set.
        /// </summary>
        private readonly CommandHandler<object> _executeCmd;
        /// <summary>
        /// Culture used to validate ParamValue. It is replaced whenever the DTM view model reports
        /// a culture change, so the decimal separator is judged by the culture now in effect.
        /// </summary>
        private CultureInfo cultureInfo;
        private String _paramValue;

        /// <summary>
        /// Receives the text of the fourth slide's entry box on every keystroke. Raising
        /// CanExecuteChanged after each change makes the Execute button re-check the text at once.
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

        /// <summary>
        /// Kept as a field because InitializeValues fills its unit labels later, when the slide
        /// loads.
        /// </summary>
        private StandardReadWriteParamPopup slideReadWrite;

        public SetUpperSensorTrimPopup(WizardScenarios wizardScenarios)
        {
            #region First slide: Instruction

            Title = "SetUpperSensorTrim";

            // Must be assigned first, because the view model lookup and the culture handler below
            // both go through WizardScenarios.
            WizardScenarios = wizardScenarios;
            var dtmVM = WizardScenarios.GetDtmUiViewModel();
            // The view model is cast to ICurrentCultureInfo both here and in the handler. If it
            // does not implement that interface, construction throws InvalidCastException.
            cultureInfo = ((ICurrentCultureInfo)dtmVM).CurrentCulture;
            ((ICurrentCultureInfo)dtmVM).CurrentCultureChanged += (sender, e) =>
            {
                // On a culture change, the stored culture is replaced and shown values are
                // reloaded in the new format. The entry is then cleared, because text typed under
                // the old separator may be read differently now. Clearing also re-checks Execute
                // against the empty text.
                cultureInfo = ((ICurrentCultureInfo)dtmVM).CurrentCulture;
                WizardScenarios.WizardPopupViewModel.ReloadValuesAfterCultureChanged();
                ParamValue = "";
            };

            var slide = new StandardPopup();

            slide.TextLine1.SetBinding(TextBlock.TextProperty,
    GenerateTranslationBindingSource(slide.TextLine1, slide, "UpperSensTrim_Slide1_Line1"));
            slide.TextLine2.SetBinding(TextBlock.TextProperty,
                GenerateTranslationBindingSource(slide.TextLine1, slide, "PressNextToStart"));

            // Previous is hidden and disabled here because no slide comes before this one.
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
    GenerateTranslationBindingSource(slideReadWrite.TextLine1, slideReadWrite, "UpperSensTrim_Slide4_Line1"));

            // The upper box shows the current online value through a binding supplied by
            // WizardScenarios. The user's new value goes in the second box.
            slideReadWrite.TextBoxL1.SetBinding(TextBox.TextProperty, wizardScenarios.GetBindingOnlineParameter1Value());
            slideReadWrite.TextLine2.SetBinding(TextBlock.TextProperty,
    GenerateTranslationBindingSource(slideReadWrite.TextLine2, slideReadWrite, "UpperSensTrim_Slide4_Line2"));

            // Setting Source to this popup keeps the binding independent of the slide's
            // DataContext. The PropertyChanged trigger pushes each keystroke instead of waiting
            // for focus loss.
            var binding = new Binding("ParamValue")
            { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Source = this };

            slideReadWrite.TextBoxL2.SetBinding(TextBox.TextProperty, binding);
            // Units are read at display time and filled again each time the slide raises Loaded.
            slideReadWrite.Loaded += (sender, e) => InitializeValues();
            _executeCmd = new CommandHandler<Object>(Execute, CanExecute);
            #endregion

            // The final slide relabels Next as Execute and binds it to _executeCmd, so moving
            // forward means writing to the device.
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
        /// Copies the units of online parameters 1 and 2 into the labels beside the current value
        /// and the entry box.
        /// </summary>
        private void InitializeValues()
        {
            slideReadWrite.TextLine1Unit.Text = WizardScenarios.GetOnlineParameter1Unit();
            slideReadWrite.TextLine2Unit.Text = WizardScenarios.GetOnlineParameter2Unit();
        }

        private bool CanExecute(Object arg)
        {
            return WizardScenarios.FloatValidation(ParamValue, cultureInfo);
        }

        private void Execute(Object arg)
        {

            // Builds a single-item list holding one write request for the upper trim point. The
            // request carries ParamValue as the string the user typed, not as a parsed number.
            var paramRequests = new FdtList<DtmRequestMessage>();

            // Here a page id is required to ensure the data is displayed immediatelly upon reload
            var writeRequest = new WriteParametersRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId()) { PageId = "SensorTrim" };
            writeRequest.ParameterChangeDesc.Add(new ParameterDescription(ParameterIds.SensorUpperTrimPointId, ParamValue));
            paramRequests.Add(writeRequest);

            // WizardScenarios both sends the list and closes the wizard. No result is examined
            // here.
            WizardScenarios.ExecuteAndClose(paramRequests);
        }
    }
}
