/*
 * Runs a seven-page wizard that trims a device's analog output. Pages 3 and 5 send command 40 with
 * the loop current typed in a shared field, which is prefilled with 4 and then 20. Pages 4 and 6
 * send command 45 or 46 with the measured value, then re-read the lower or upper trim point. A
 * page's Next button either steps forward directly or sends a device command, and
 * ExecutionResponseAction decides from the response code whether the wizard may advance. Every
 * command request is built by AddSetFloatRequest, which also rewires the close button, so an early
 * close runs the same final write of 0 to the fixed current parameter as the last page does.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using Fdt;
using Fdt.Dtm;
using CyraRel.HartUniversal.Dtm;
using CyraRel.HartUniversal.Dtm.Commands;
using CyraRel.SharedLib.Dtm;
using CyraRel.SharedLib.Dtm.Gui.Controls.PopupControls;
using CyraRel.SharedLib.Dtm.PopupScenarios;
using MmSoftware.DtmManager.Gui.ViewModel;
using System.Globalization;
using CyraRel.HartDevice.Dtm.Shared;
using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;

namespace CyraRel.HartDevice.Dtm.Gui.PopupScenarios
{
    public class DA_TrimPopup : WizardScenarioModel
    {
        /// <summary>
        /// Set only by a code-0 response to command 45 and cleared each time SetCurrentLoop runs;
        /// page 4's Next reads it through CanGoNextZeroSetDone.
        /// </summary>
        private bool _canGoNextZeroSetDone = false;
        /// <summary>
        /// Set only by a code-0 response to command 46 and cleared each time SetCurrentLoop runs;
        /// page 6's Next reads it through CanGoNextGainSetDone.
        /// </summary>
        private bool _canGoNextGainSetDone = false;
        /// <summary>
        /// Shared by pages 3 and 5: their Loaded handlers put 4 and 20 in it, and SetCurrentLoop
        /// sends whatever it holds at that moment.
        /// </summary>
        private string _loopParamValue;
        private string _dacZeroParamValue;
        private string _dacGainParamValue;

        CommandHandler<object> _executeLoopCmd;
        CommandHandler<object> _executeZeroCmd;
        CommandHandler<object> _executeGainCmd;
        CommandHandler<object> _setZeroDone;
        CommandHandler<object> _setGainDone;
        /// <summary>
        /// Used both to validate and to parse every typed number, so "4,5" is accepted and read as
        /// 4.5 only under a culture that uses a comma as its decimal separator.
        /// </summary>
        CultureInfo cultureInfo;
        public DA_TrimPopup(WizardScenarios wizardScenarios)
        {
            {
                Title = "DA_Trim";
                WizardScenarios = wizardScenarios;
                IDtmUiViewModel dtmVM = WizardScenarios.GetDtmUiViewModel();
                cultureInfo = dtmVM.CurrentCulture;
                // Keeps parsing in step with the view model's culture, so a value typed after the
                // change is validated and converted under the new number format.
                dtmVM.CurrentCultureChanged += (sender, e) =>
                {
                    cultureInfo = dtmVM.CurrentCulture;
                    WizardScenarios.WizardPopupViewModel.ReloadValuesAfterCultureChanged();
                    // Empties the shared loop field; it holds a value again only after typing or
                    // when page 3 or 5 is loaded again.
                    LoopParamValue = "";
                };





                //Page 1 
                var slide = new StandardPopup();
                {
                    slide.TextLine1.SetBinding(System.Windows.Controls.TextBlock.TextProperty,
                            (GenerateTranslationBindingSource(slide.TextLine1, slide, "DAC_Slide1_Line1")));
                    slide.TextLine2.SetBinding(System.Windows.Controls.TextBlock.TextProperty,
                            (GenerateTranslationBindingSource(slide.TextLine1, slide, "PressNextToStart")));
                    // Slides are added in page order, and GoToNext and GoToPrevious step through
                    // them in that order.
                    Slides.Add(new WizardSlide
                    {
                        Slide = slide,
                        NextBtnVisible = Visibility.Visible,
                        NextBtnEnabled = true,
                        PreviousBtnVisible = Visibility.Hidden,
                        PreviousBtnEnabled = false,
                        NextBtn = new CommandHandler<object>(wizardScenarios.GoToNext),
                        PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)

                    });
                }

                //Page 2
                slide = new StandardPopup();
                {
                    slide.TextLine1.SetBinding(System.Windows.Controls.TextBlock.TextProperty,
                            (GenerateTranslationBindingSource(slide.TextLine1, slide, "WARN_LoopRemove")));

                    Slides.Add(new WizardSlide
                    {
                        Slide = slide,
                        NextBtnVisible = Visibility.Visible,
                        NextBtnEnabled = true,
                        PreviousBtnVisible = Visibility.Visible,
                        PreviousBtnEnabled = true,
                        NextBtn = new CommandHandler<object>(wizardScenarios.GoToNext),
                        PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)

                    });
                }

                //Page 3
                var slideWithParameters = new StandardWriteParamPopup();
                {
                    slideWithParameters.TextBlock.SetBinding(TextBlock.TextProperty,
                        GenerateTranslationBindingSource(slideWithParameters.TextLine1, slideWithParameters, "DAC_Slide3"));
                    slideWithParameters.TextLine1.SetBinding(System.Windows.Controls.TextBlock.TextProperty,
                        GenerateTranslationBindingSource(slideWithParameters.TextLine1, slideWithParameters, "DAC_Slide3_Line1"));
                    // TwoWay binding with the PropertyChanged trigger pushes every keystroke into
                    // LoopParamValue, whose setter re-evaluates LoopCanExecute, so Next is enabled
                    // only while the text passes FloatValidation.
                    Binding lop = new Binding("LoopParamValue");
                    {
                        lop.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                        lop.Source = this;
                        lop.Mode = BindingMode.TwoWay;
                    }
                    slideWithParameters.TextBoxL1.SetBinding(TextBox.TextProperty, lop);
                    // Must exist before LoopParamValue is first set, because its setter calls
                    // RaiseCanExecuteChanged on this command; page 5 reuses the same instance.
                    _executeLoopCmd = new CommandHandler<object>(SetCurrentLoop, LoopCanExecute);
                    slideWithParameters.Loaded += (sender, e) =>
                    {
                        // Overwrites whatever page 5 or the user left in the shared field, so this
                        // page always starts from 4.
                        LoopParamValue = "4";
                    };
                    Slides.Add(new WizardSlide
                    {
                        Slide = slideWithParameters,
                        NextBtnVisible = Visibility.Visible,
                        NextBtnEnabled = true,
                        PreviousBtnVisible = Visibility.Visible,
                        PreviousBtnEnabled = true,
                        NextBtn = _executeLoopCmd,
                        PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
                    });
                }

                //page 4
                slideWithParameters = new StandardWriteParamPopup();
                {
                    slideWithParameters.TextBlock.SetBinding(TextBlock.TextProperty,
                        GenerateTranslationBindingSource(slideWithParameters.TextLine1, slideWithParameters, "DAC_Slide4"));
                    slideWithParameters.TextLine1.SetBinding(System.Windows.Controls.TextBlock.TextProperty,
                        GenerateTranslationBindingSource(slideWithParameters.TextLine1, slideWithParameters, "DAC_Slide4_Line1"));
                    Binding lop = new Binding("DacZeroParamValue");
                    {
                        lop.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                        lop.Source = this;
                        lop.Mode = BindingMode.TwoWay;
                    }
                    slideWithParameters.TextBoxL1.SetBinding(TextBox.TextProperty, lop);
                    slideWithParameters.SetBtn.Visibility = Visibility.Visible;
                    _executeZeroCmd = new CommandHandler<object>(SetDacZero, ZeroCanExecute);
                    // The Set button sends the zero trim; Next stays disabled until that command
                    // reports code 0.
                    slideWithParameters.SetBtn.Command = _executeZeroCmd;
                    // GoToNext is gated by the flag that ExecutionResponseAction sets on success
                    // of command 45.
                    _setZeroDone = new CommandHandler<object>(wizardScenarios.GoToNext, CanGoNextZeroSetDone);
                    Slides.Add(new WizardSlide
                    {
                        Slide = slideWithParameters,
                        NextBtnVisible = Visibility.Visible,
                        NextBtnEnabled = true,
                        PreviousBtnVisible = Visibility.Visible,
                        PreviousBtnEnabled = true,
                        NextBtn = _setZeroDone,
                        PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
                    });
                }

                //Page 5
                slideWithParameters = new StandardWriteParamPopup();
                {
                    slideWithParameters.TextBlock.SetBinding(TextBlock.TextProperty,
                        GenerateTranslationBindingSource(slideWithParameters.TextLine1, slideWithParameters, "DAC_Slide5"));
                    slideWithParameters.TextLine1.SetBinding(System.Windows.Controls.TextBlock.TextProperty,
                        GenerateTranslationBindingSource(slideWithParameters.TextLine1, slideWithParameters, "DAC_Slide5_Line1"));
                    Binding lop = new Binding("LoopParamValue") ;
                    {
                        lop.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                        lop.Source = this;
                        lop.Mode = BindingMode.TwoWay;
                    }
                    slideWithParameters.TextBoxL1.SetBinding(TextBox.TextProperty, lop);
                    slideWithParameters.Loaded += (sender, e) =>
                    {
                        // Same shared field as page 3, now prefilled with 20, so the same loop
                        // command sends the upper current.
                        LoopParamValue = "20";
                    };
                    Slides.Add(new WizardSlide
                    {
                        Slide = slideWithParameters,
                        NextBtnVisible = Visibility.Visible,
                        NextBtnEnabled = true,
                        PreviousBtnVisible = Visibility.Visible,
                        PreviousBtnEnabled = true,
                        NextBtn = _executeLoopCmd,
                        PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
                    });
                }

                //page 6 
                slideWithParameters = new StandardWriteParamPopup();
                {
                    slideWithParameters.TextBlock.SetBinding(TextBlock.TextProperty,
                        GenerateTranslationBindingSource(slideWithParameters.TextLine1, slideWithParameters, "DAC_Slide6"));
                    slideWithParameters.TextLine1.SetBinding(System.Windows.Controls.TextBlock.TextProperty,
                        GenerateTranslationBindingSource(slideWithParameters.TextLine1, slideWithParameters, "DAC_Slide6_Line1"));
                    Binding lop = new Binding("DacGainParamValue");
                    {
                        lop.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                        lop.Source = this;
                        lop.Mode = BindingMode.TwoWay;
                    }
                    slideWithParameters.TextBoxL1.SetBinding(TextBox.TextProperty, lop);
                    slideWithParameters.SetBtn.Visibility = Visibility.Visible;
                    _executeGainCmd = new CommandHandler<object>(SetDacGain, GainCanExecute);
                    slideWithParameters.SetBtn.Command = _executeGainCmd;
                    _setGainDone = new CommandHandler<object>(wizardScenarios.GoToNext, CanGoNextGainSetDone);
                    Slides.Add(new WizardSlide
                    {
                        Slide = slideWithParameters,
                        NextBtnVisible = Visibility.Visible,
                        NextBtnEnabled = true,
                        PreviousBtnVisible = Visibility.Visible,
                        PreviousBtnEnabled = true,
                        NextBtn = _setGainDone,
                        PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
                    });
                }

                //page 7 
                slide = new StandardPopup();
                {
                    slide.TextLine1.SetBinding(System.Windows.Controls.TextBlock.TextProperty,
                            (GenerateTranslationBindingSource(slide.TextLine1, slide, "DAC_Slide7_Line1")));
                    Slides.Add(new WizardSlide
                    {
                        Slide = slide,
                        NextBtnVisible = Visibility.Visible,
                        NextBtnEnabled = true,
                        NextBtnContent = "Revert",
                        PreviousBtnVisible = Visibility.Visible,
                        PreviousBtnEnabled = true,
                        NextBtn = new CommandHandler<object>(Execute),
                        PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)

                    });
                }

            }
        }

        public string LoopParamValue
        {
            get
            {
                return _loopParamValue;
            }
            set
            {
                // The value is stored before the command is requeried, so LoopCanExecute validates
                // the new text rather than the old one.
                SetProperty(ref _loopParamValue, value, "LoopParamValue");
                _executeLoopCmd.RaiseCanExecuteChanged();
            }
        }

        public string DacZeroParamValue
        {
            get
            {
                return _dacZeroParamValue;
            }
            set
            {
                SetProperty(ref _dacZeroParamValue, value, "DacZeroParamValue");
                _executeZeroCmd.RaiseCanExecuteChanged();
            }
        }

        public string DacGainParamValue
        {
            get
            {
                return _dacGainParamValue;
            }
            set
            {
                SetProperty(ref _dacGainParamValue, value, "DacGainParamValue");
                _executeGainCmd.RaiseCanExecuteChanged();
            }
        }

        private bool LoopCanExecute(object arg)
        {
            // Decides whether command 40 may be sent: the typed text must pass FloatValidation
            // under the current culture, since AddSetFloatRequest converts it with
            // Convert.ToSingle.
            return WizardScenarios.FloatValidation(LoopParamValue, cultureInfo);
        }

        private bool ZeroCanExecute(object arg)
        {
            return WizardScenarios.FloatValidation(DacZeroParamValue, cultureInfo);
        }

        private bool GainCanExecute(object arg)
        {
            return WizardScenarios.FloatValidation(DacGainParamValue, cultureInfo);
        }

        /// <summary>
        /// Gates page 4's Next; it becomes true only after command 45 succeeds and is reset by
        /// SetCurrentLoop.
        /// </summary>
        private bool CanGoNextZeroSetDone(object arg) { return _canGoNextZeroSetDone; }

        private bool CanGoNextGainSetDone(object arg) { return _canGoNextGainSetDone; }

        /// <summary>
        /// Replaces the popup's close action with Execute, so once any device command has been
        /// sent, closing the wizard also writes 0 to the fixed current before closing.
        /// </summary>
        private void IsDirtyChangeCloseBtn() { WizardScenarios.WizardPopupViewModel.CloseBtnCommand = new CommandHandler(Execute, true); }

        private void ExecutionResponseAction(int cmd, int? code, byte[] resposneBuffer)
        {
            // The message and progress indicator are cleared on every response, so a failure text
            // from an earlier attempt does not linger after a later success.
            WizardScenarios.WizardPopupViewModel.DeviceResponse = "";
            WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Hidden;
            // A null code is not equal to 0, so it takes the failure branch just like any nonzero
            // code.
            if (code == 0)
            {
                switch (cmd)
                {
                    case 45:
                        // Enables Next on page 4; a second successful zero trim only sets the flag
                        // again.
                        _canGoNextZeroSetDone = true;
                        _setZeroDone.RaiseCanExecuteChanged();
                        break;
                    case 46:
                        _canGoNextGainSetDone = true;
                        _setGainDone.RaiseCanExecuteChanged();
                        break;
                    case 40:
                        // Command 40 advances by itself, which is how pages 3 and 5 move forward
                        // after the device accepts the loop current.
                        WizardScenarios.GoToNext(null);
                        break;
                }
            }
            else
            {
                // Shows the translated text for this command's response code, and leaves the
                // step's flag unchanged, so Next stays as it was.
                WizardScenarios.WizardPopupViewModel.DeviceResponse = cmd.GetTranlatatedTextForResponseCode(code);
            }
        }

        private void SetDacZero(object arg)
        {
            FdtList<DtmRequestMessage> requestList = new FdtList<DtmRequestMessage>();
            AddSetFloatRequest(requestList, DacZeroParamValue, 45);
            // Placed after the trim command in the same list, so the lower trim point is read back
            // after the zero value has been sent.
            requestList.Add(new ReadParametersRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId()) { ParameterIds = new List<string> { CyraRel.MpcSpecific.Dtm.ParameterIds.CurrentLowerTrimPointId } });
            WizardScenarios.Execute(requestList);
        }

        private void SetDacGain(object arg)
        {
            FdtList<DtmRequestMessage> requestList = new FdtList<DtmRequestMessage>();
            AddSetFloatRequest(requestList, DacGainParamValue, 46);
            // Same pattern as SetDacZero, but it reads back the upper trim point after command 46.
            requestList.Add(new ReadParametersRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId()) { ParameterIds = new List<string> { CyraRel.MpcSpecific.Dtm.ParameterIds.CurrentUpperTrimPointId } });
            WizardScenarios.Execute(requestList);
        }

        private void SetCurrentLoop(object arg)
        {
            // Clearing both flags means a trim that succeeded before the loop current was changed
            // does not enable Next on the following trim page.
            _canGoNextGainSetDone = false;
            _canGoNextZeroSetDone = false;
            FdtList<DtmRequestMessage> requestList = new FdtList<DtmRequestMessage>();
            AddSetFloatRequest(requestList, LoopParamValue, 40);
            WizardScenarios.Execute(requestList);
        }


        private void AddSetFloatRequest(FdtList<DtmRequestMessage> list, string Value, byte cmd)
        {
            // Shows the progress indicator for the whole request; ExecutionResponseAction hides it
            // again when the response arrives.
            WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Visible;
            byte[] CommunicationData = new byte[4];
            // Parses the text with the wizard culture and writes the resulting float into the
            // 4-byte buffer starting at offset 0; for example, "20" becomes 20.0f.
            Conversion.SetFloat(Convert.ToSingle(Value,cultureInfo), CommunicationData, 0);
            // Called on every command, so the close button is rewired as soon as the first loop or
            // trim command is built.
            IsDirtyChangeCloseBtn();
            // DisplayAlarm is off because errors are shown through DeviceResponse in
            // ExecutionResponseAction instead.
            ExecuteCommandRequest request = new ExecuteCommandRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
            {
                PageVM = WizardScenarios.WizardPopupViewModel,
                CommandId = cmd,
                DisplayAlarm = false,
                CommunicationData = CommunicationData,
                NewValue = Value,
                CallbackAction = ExecutionResponseAction,
                Dispatcher = Dispatcher.CurrentDispatcher
            };
            list.Add(request);
        }

        /// <summary>
        /// Parameterless overload that fits the close-button CommandHandler built in
        /// IsDirtyChangeCloseBtn; it runs the same release-and-close as the Revert button.
        /// </summary>
        private void Execute()
        {
            Execute(null);
        }

        private void Execute(object arg)
        {
            FdtList<DtmRequestMessage> requestList = new FdtList<DtmRequestMessage>();
            WriteParametersRequest request = new WriteParametersRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId()) { PageId = "DA_TrimPopup" };
            // Writing "0" to the fixed current parameter is the release step, shared by the Revert
            // button and the rewired close button.
            request.ParameterChangeDesc.Add(new Fdt.Frame.AuditTrail.ParameterDescription(CyraRel.HartUniversal.Dtm.ParameterIds.FixedCurrentId, "0", null));
            requestList.Add(request);
            // Sends the write and closes the popup as one call.
            WizardScenarios.ExecuteAndClose(requestList);
        }
    }
}
