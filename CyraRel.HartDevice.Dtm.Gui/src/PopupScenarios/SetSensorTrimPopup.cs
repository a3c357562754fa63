/*
 * Builds a five-slide wizard that trims a sensor's lower and upper points on input 1 or input 2.
 * The input is chosen once in the constructor from the id of the popup view model's Param2. Slides
 * 4 and 5 bind their entry boxes to ParamValue and ParamValue2. Each Set button is enabled only
 * while its text passes float validation in the current culture. Pressing it builds a five-byte
 * request holding the online parameter's unit and the parsed value and runs it at once, and the
 * response callback hides the progress indicator and shows a translated message for any failure
 * code. Finish passes an empty request list to ExecuteAndClose, since both trim points were
 * already sent by their Set buttons.
 */
#pragma warning disable 1591
using System;
using System.Linq;
using System.Windows;
using CyraRel.SharedLib.Dtm.Gui.Controls.PopupControls;
using CyraRel.HartUniversal.Dtm.Commands;
using CyraRel.HartDevice.Dtm.Shared;
using DtmUiMessage = CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
using System.Windows.Data;
using System.Globalization;
using Fdt;
using Fdt.Dtm;
using System.Windows.Controls;

using CyraRel.SharedLib.Dtm.PopupScenarios;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.Globalization;
using CyraRel.SharedLib.Dtm;

namespace CyraRel.HartDevice.Dtm.Gui.PopupScenarios
{
    public class SetSensorTrimPopup : WizardScenarioModel
    {
        /// <summary>
        /// Text typed into slide 4's second text box for the lower trim point, kept as text so it
        /// can be validated and parsed with the culture in cultureInfo.
        /// </summary>
        private string _paramValue;
        public string ParamValue
        {
            get { return _paramValue; }
            set
            {
                // The field is stored before the command is re-queried, so CanExecute sees the new
                // text and slide 4's Set button enables or disables on every keystroke.
                SetProperty(ref _paramValue, value);
                _executeCmd.RaiseCanExecuteChanged();
            }
        }

        private string _paramValue2;
        public string ParamValue2
        {
            get { return _paramValue2; }
            set
            {
                // Same pattern for the upper trim point, but only slide 5's Set button is
                // re-queried.
                SetProperty(ref _paramValue2, value);
                _executeCmd2.RaiseCanExecuteChanged();
            }
        }

        private StandardReadWriteParamPopup slideReadWrite;
        private StandardReadWriteParamPopup slideReadWrite2;

        private CommandHandler<object> _executeCmd;
        private CommandHandler<object> _executeCmd2;

        /// <summary>
        /// Culture used both to validate and to parse the entered numbers, so a value that enables
        /// a Set button parses the same way when it is sent; it is refreshed when the DTM's culture
        /// changes.
        /// </summary>
        private CultureInfo cultureInfo;

        private string lowerTrimPointId;
        private string upperTrimPointId;
        /// <summary>
        /// Chosen once in the constructor; when true, commands 222 and 223 are used instead of 220
        /// and 221.
        /// </summary>
        private bool inputChannel2 = false;
        public SetSensorTrimPopup(WizardScenarios wizardScenarios)
        {

            Title = "SetSensorTrim";
            WizardScenarios = wizardScenarios;
            // A missing Param2 gives an empty id, which contains no "2" and so leaves the wizard
            // on input 1.
            lowerTrimPointId = WizardScenarios.WizardPopupViewModel.Param2 != null ? WizardScenarios.WizardPopupViewModel.Param2.Id : "";

            AdditionalTitle = "Input_1";
            // Any "2" anywhere in the id selects input 2, for example an id ending in "_2".
            if (lowerTrimPointId.Contains("2"))
            {
                inputChannel2 = true;
                AdditionalTitle = "Input_2";
            }
            upperTrimPointId = WizardScenarios.WizardPopupViewModel.Param3 != null ? WizardScenarios.WizardPopupViewModel.Param3.Id : "";
            IDtmUiViewModel dtmVM = wizardScenarios.GetDtmUiViewModel();
            cultureInfo = ((ICurrentCultureInfo)dtmVM).CurrentCulture;
            // Both entries are cleared so text typed with the old decimal separator is never
            // parsed with the new culture; clearing goes through the setters, which also re-query
            // both Set buttons.
            dtmVM.CurrentCultureChanged += (sender, e) =>
            {
                cultureInfo = ((ICurrentCultureInfo)dtmVM).CurrentCulture;
                WizardScenarios.WizardPopupViewModel.ReloadValuesAfterCultureChanged();
                ParamValue = "";
                ParamValue2 = "";
            };
            #region Slide1: Standard Popup
            var slide1 = new StandardPopup();
            slide1.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide1.TextLine1, slide1, "SetSensorTrim_Slide1_Line1"));
            slide1.TextLine2.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide1.TextLine1, slide1, "PressNextToStart"));
            Slides.Add(new WizardSlide()
            {
                Slide = slide1,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                PreviousBtnVisible = Visibility.Hidden,
                PreviousBtnEnabled = false,
                NextBtn = new CommandHandler<object>(wizardScenarios.GoToNext),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });

            #endregion Slide1: Standard Popup

            #region Slide 2: Standard Popup

            var slide2 = new StandardPopup();
            slide2.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide2.TextLine1, slide2, "WARN_LoopRemove"));
            Slides.Add(new WizardSlide()
            {
                Slide = slide2,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                PreviousBtnVisible = Visibility.Visible,
                PreviousBtnEnabled = true,
                NextBtn = new CommandHandler<object>(wizardScenarios.GoToNext),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });


            #endregion Slide2: Standard Popup
            
            #region Slide 3: Standard Popup

            var slide3 = new StandardPopup();
            slide3.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide3.TextLine1, slide3, "WARN_SensorCalibration"));

            Slides.Add(new WizardSlide()
            {
                Slide = slide3,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                PreviousBtnVisible = Visibility.Visible,
                PreviousBtnEnabled = true,
                NextBtn = new CommandHandler<object>(wizardScenarios.GoToNext),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });


            #endregion Slide 3: Standard Popup


            #region Slide 4: Standard ReadWrite Parameter Popup

            slideReadWrite = new StandardReadWriteParamPopup();
            slideReadWrite.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideReadWrite.TextLine1, slideReadWrite, "ActualPV"));
            // The first text box shows the live value of online parameter 1, next to the value the
            // technician types below it.
            slideReadWrite.TextBoxL1.SetBinding(TextBox.TextProperty, wizardScenarios.GetBindingOnlineParameter1Value());
            slideReadWrite.SetBtn.Visibility = System.Windows.Visibility.Visible;
            slideReadWrite.TextLine2.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideReadWrite.TextLine2, slideReadWrite, "SetLowerTrim"));

            // With UpdateSourceTrigger.PropertyChanged every keystroke in TextBoxL2 reaches
            // ParamValue, not only when the box loses focus, which keeps the Set button's enabled
            // state current.
            Binding bindingtoSlideControl4 = new Binding("ParamValue");
            bindingtoSlideControl4.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            bindingtoSlideControl4.Source = this; // Binding to the WizzardScenarioModel itself
            slideReadWrite.TextBoxL2.SetBinding(TextBox.TextProperty, bindingtoSlideControl4);

            // The unit labels are refilled on every load, so each visit to the slide shows the
            // unit the online parameter currently reports.
            slideReadWrite.Loaded += (sender, e) => InitializeValues();

            // Set on this slide sends the lower trim point immediately; Next only moves on and
            // sends nothing.
            _executeCmd = new CommandHandler<object>(SetLowerTrimPoint, CanExecute);
            slideReadWrite.SetBtn.Command = _executeCmd;

            Slides.Add(new WizardSlide()
            {
                Slide = slideReadWrite,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                PreviousBtnVisible = Visibility.Visible,
                PreviousBtnEnabled = true,
                NextBtn = new CommandHandler<object>(wizardScenarios.GoToNext),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });

            #endregion Slide 4: Standard ReadWrite Parameter Popup

            #region Slide 5: Standard ReadWrite Parameter Popup

            slideReadWrite2 = new StandardReadWriteParamPopup();
            slideReadWrite2.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideReadWrite2.TextLine1, slideReadWrite2, "ActualPV"));
            slideReadWrite2.TextBoxL1.SetBinding(TextBox.TextProperty, wizardScenarios.GetBindingOnlineParameter1Value());
            slideReadWrite2.SetBtn.Visibility = System.Windows.Visibility.Visible;
            slideReadWrite2.TextLine2.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideReadWrite2.TextLine2, slideReadWrite2, "SetUpperTrim"));

            Binding bindingtoSlideControl5 = new Binding("ParamValue2");
            bindingtoSlideControl5.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            bindingtoSlideControl5.Source = this; // Binding to the WizzardScenarioModel itself
            slideReadWrite2.TextBoxL2.SetBinding(TextBox.TextProperty, bindingtoSlideControl5);

            slideReadWrite2.Loaded += (sender, e) => InitializeValues();
            #endregion Slide 5: Standard ReadWrite Parameter Popup
            // Set on slide 5 sends the upper trim point the same way, validated against
            // ParamValue2.
            _executeCmd2 = new CommandHandler<object>(SetUpperTrimPoint, CanExecute2);
            slideReadWrite2.SetBtn.Command = _executeCmd2;

            // The last slide replaces Next with Finish, wired to Execute instead of GoToNext.
            Slides.Add(new WizardSlide()
            {
                Slide = slideReadWrite2,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                PreviousBtnVisible = Visibility.Visible,
                PreviousBtnEnabled = true,
                NextBtnContent = "Finish",
                NextBtn = new CommandHandler<object>(Execute),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });

           
        }

        #region Methods

        /// <summary>
        /// Builds one command request and appends it to list without sending it; the caller runs
        /// the list. The progress indicator is shown here and hidden again in
        /// ExecutionResponseAction.
        /// </summary>
        private void AddSetFloatRequest(FdtList<DtmRequestMessage> list, string Value, byte cmd)
        {
            WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Visible;
            // Byte 0 holds the code of the UnitsEnumeration entry whose caption constant matches
            // online parameter 1's unit text. Bytes 1 to 4 take the float parsed from Value with
            // cultureInfo, so "12,5" under a comma-decimal culture becomes 12.5.
            var communicationData = new byte[1+4];
            // Select the correct PV unit first
            communicationData[0] = (byte)CyraRel.HartUniversal.Dtm.UnitsEnumeration.Entries.FirstOrDefault(item => item.Caption.ConstantValue == WizardScenarios.GetOnlineParameter1Unit()).Value;
            // Then set the value in the communication data
            Conversion.SetFloat(Convert.ToSingle(Value, cultureInfo), communicationData, 1); // 1 => PointValue
            // DisplayAlarm is off, and the outcome is reported through ExecutionResponseAction
            // instead. The dispatcher passed in belongs to the calling thread, which for a Set
            // button is the UI thread.
            var request = new DtmUiMessage.ExecuteCommandRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
            {
                PageVM = WizardScenarios.WizardPopupViewModel,
                CommandId = cmd,
                DisplayAlarm = false,
                CommunicationData = communicationData,
                NewValue = Value,
                CallbackAction = ExecutionResponseAction,
                Dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher
            };
            list.Add(request);
        }
        /// <summary>
        /// Sends the lower trim point from ParamValue: command 220 for input 1 or 222 for input 2.
        /// </summary>
        private void SetLowerTrimPoint(object arg)
        {
            byte cmd = 220;
            if (inputChannel2)
                cmd = 222;

            FdtList<DtmRequestMessage> messages = new FdtList<DtmRequestMessage>();
            AddSetFloatRequest(messages, ParamValue, cmd);
            WizardScenarios.Execute(messages);
        }

        /// <summary>
        /// Sends the upper trim point from ParamValue2: command 221 for input 1 or 223 for input 2.
        /// </summary>
        private void SetUpperTrimPoint(object arg)
        {
            byte cmd = 221;
            if (inputChannel2)
                cmd = 223;

            FdtList<DtmRequestMessage> messages = new FdtList<DtmRequestMessage>();
            AddSetFloatRequest(messages, ParamValue2, cmd);
            WizardScenarios.Execute(messages);
        }

        /// <summary>
        /// Callback for both Set requests. It clears the previous device response first, so a
        /// success after a failure leaves no stale message.
        /// </summary>
        private void ExecutionResponseAction(int cmd, int? code, byte[] resposneBuffer)
        {
            WizardScenarios.WizardPopupViewModel.DeviceResponse = "";
            WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Hidden;

            // A null code also counts as a failure here, since a null int? is not equal to 0; the
            // message is looked up from the command number and the code.
            if (code != 0)
            {
                WizardScenarios.WizardPopupViewModel.DeviceResponse = cmd.GetTranlatatedTextForResponseCode(code); ;
            }
        }


        /// <summary>
        /// Both slides show the same unit because both display online parameter 1.
        /// </summary>
        private void InitializeValues()
        {
            slideReadWrite.TextLine1Unit.Text = WizardScenarios.GetOnlineParameter1Unit();
            slideReadWrite2.TextLine1Unit.Text = WizardScenarios.GetOnlineParameter1Unit();
        }

        /// <summary>
        /// Validates with cultureInfo, the same culture AddSetFloatRequest parses with.
        /// </summary>
        private bool CanExecute(object arg)
        {
            return WizardScenarios.FloatValidation(ParamValue, cultureInfo);
        }

        private bool CanExecute2(object arg)
        {
            return WizardScenarios.FloatValidation(ParamValue2, cultureInfo);
        }

        /// <summary>
        /// Finish sends no commands: the request list is empty because each trim point was already
        /// sent by its Set button.
        /// </summary>
        private void Execute(object arg)
        {
            var comands = new FdtList<DtmRequestMessage>();
            WizardScenarios.ExecuteAndClose(comands);
        }

        #endregion Methods
    }
}
#pragma warning restore 1591
