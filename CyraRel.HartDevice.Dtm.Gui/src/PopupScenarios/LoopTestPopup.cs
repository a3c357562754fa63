/*
 * Runs a four-slide wizard that puts the loop current under manual control. The first three slides
 * explain the test and warn about the loop; the fourth shows the live loop current (parameter 1)
 * and a value field prefilled with the next step of the sequence 12, 4, 20, 12 mA. Set sends the
 * field with HART command 40 (enter fixed current mode); the user may overwrite the field to send
 * another value. Finish, and the close button once a current has been sent, leave fixed current
 * mode by writing fixed current "0" and close the wizard.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using System.Globalization;
using Fdt;
using Fdt.Dtm;
using CyraRel.HartDevice.Dtm.Shared;
using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
using CyraRel.HartUniversal.Dtm.Commands;
using CyraRel.SharedLib.Dtm;
using CyraRel.SharedLib.Dtm.Gui.Controls.PopupControls;
using CyraRel.SharedLib.Dtm.PopupScenarios;
using MmSoftware.DtmManager.Gui.ViewModel;

namespace CyraRel.HartDevice.Dtm.Gui.PopupScenarios
{
    public class LoopTestPopup : WizardScenarioModel
    {
        /// <summary>
        /// Loop currents in mA that the value field offers one after another.
        /// </summary>
        private readonly string[] Sequence = { "12", "4", "20", "12" };
        private int _sequenceIndex;
        private string _loopParamValue;
        private StandardReadWriteParamPopup slideLoop;
        private CommandHandler<object> _executeLoopCmd;
        private CultureInfo cultureInfo;

        public LoopTestPopup(WizardScenarios wizardScenarios)
        {
            Title = "LoopTest";
            WizardScenarios = wizardScenarios;
            IDtmUiViewModel dtmVM = WizardScenarios.GetDtmUiViewModel();
            cultureInfo = dtmVM.CurrentCulture;
            dtmVM.CurrentCultureChanged += (sender, e) =>
            {
                cultureInfo = dtmVM.CurrentCulture;
                WizardScenarios.WizardPopupViewModel.ReloadValuesAfterCultureChanged();
            };

            // Page 1
            var slide = new StandardPopup();
            slide.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide.TextLine1, slide, Title + "_Slide1_Line1"));
            slide.TextLine2.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide.TextLine2, slide, "PressNextToStart"));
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

            // Page 2
            slide = new StandardPopup();
            slide.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide.TextLine1, slide, "WARN_LoopRemove"));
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

            // Page 3
            slide = new StandardPopup();
            slide.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide.TextLine1, slide, Title + "_Slide3_Line1"));
            slide.TextLine2.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide.TextLine2, slide, Title + "_Slide3_Line2"));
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

            // Page 4: live loop current above, the value to send below.
            slideLoop = new StandardReadWriteParamPopup();
            slideLoop.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideLoop.TextLine1, slideLoop, Title + "_Slide4_Line1"));
            slideLoop.TextBoxL1.SetBinding(TextBox.TextProperty, wizardScenarios.GetBindingOnlineParameter1Value());
            slideLoop.TextBoxL2.SetBinding(TextBox.TextProperty, new Binding("LoopParamValue")
            {
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Source = this,
                Mode = BindingMode.TwoWay
            });
            // Must exist before LoopParamValue is first set, because its setter requeries it.
            _executeLoopCmd = new CommandHandler<object>(SetCurrentLoop, LoopCanExecute);
            slideLoop.SetBtn.Visibility = Visibility.Visible;
            slideLoop.SetBtn.Command = _executeLoopCmd;
            slideLoop.Loaded += (sender, e) =>
            {
                slideLoop.TextLine1Unit.Text = WizardScenarios.GetOnlineParameter1Unit();
                slideLoop.TextLine2Unit.Text = WizardScenarios.GetOnlineParameter2Unit();
                _sequenceIndex = 0;
                LoopParamValue = Sequence[_sequenceIndex];
            };
            Slides.Add(new WizardSlide
            {
                Slide = slideLoop,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                NextBtnContent = "Finish",
                PreviousBtnVisible = Visibility.Visible,
                PreviousBtnEnabled = true,
                NextBtn = new CommandHandler<object>(Execute),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });
        }

        public string LoopParamValue
        {
            get { return _loopParamValue; }
            set
            {
                SetProperty(ref _loopParamValue, value, "LoopParamValue");
                _executeLoopCmd.RaiseCanExecuteChanged();
            }
        }

        private bool LoopCanExecute(object arg)
        {
            return WizardScenarios.FloatValidation(LoopParamValue, cultureInfo);
        }

        private void SetCurrentLoop(object arg)
        {
            WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Visible;
            byte[] communicationData = new byte[4];
            Conversion.SetFloat(Convert.ToSingle(LoopParamValue, cultureInfo), communicationData, 0);
            // From now on closing the wizard also leaves fixed current mode.
            WizardScenarios.WizardPopupViewModel.CloseBtnCommand = new CommandHandler(Execute, true);

            var requestList = new FdtList<DtmRequestMessage>
            {
                new ExecuteCommandRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
                {
                    PageVM = WizardScenarios.WizardPopupViewModel,
                    CommandId = 40,
                    DisplayAlarm = false,
                    CommunicationData = communicationData,
                    NewValue = LoopParamValue,
                    CallbackAction = ExecutionResponseAction,
                    Dispatcher = Dispatcher.CurrentDispatcher
                }
            };
            WizardScenarios.Execute(requestList);
        }

        /// <summary>
        /// On success the field moves to the next value of the sequence; after the last one it
        /// keeps that value. Any other code shows its translated text.
        /// </summary>
        private void ExecutionResponseAction(int cmd, int? code, byte[] resposneBuffer)
        {
            WizardScenarios.WizardPopupViewModel.DeviceResponse = "";
            WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Hidden;
            if (code == 0)
            {
                if (_sequenceIndex < Sequence.Length - 1)
                {
                    _sequenceIndex++;
                }
                LoopParamValue = Sequence[_sequenceIndex];
            }
            else
            {
                WizardScenarios.WizardPopupViewModel.DeviceResponse = HartCommandExtensions.GetTranlatatedTextForResponseCode(cmd, code);
            }
        }

        /// <summary>
        /// Parameterless overload for the close button's CommandHandler.
        /// </summary>
        private void Execute()
        {
            Execute(null);
        }

        private void Execute(object arg)
        {
            FdtList<DtmRequestMessage> requestList = new FdtList<DtmRequestMessage>();
            WriteParametersRequest request = new WriteParametersRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId());
            // Fixed current "0" leaves fixed current mode, so the loop follows the PV again.
            request.ParameterChangeDesc.Add(new Fdt.Frame.AuditTrail.ParameterDescription(CyraRel.HartUniversal.Dtm.ParameterIds.FixedCurrentId, "0"));
            requestList.Add(request);
            WizardScenarios.ExecuteAndClose(requestList);
        }
    }
}
