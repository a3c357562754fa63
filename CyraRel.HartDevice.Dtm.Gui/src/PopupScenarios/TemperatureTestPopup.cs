/*
 * Runs a three-slide wizard that compares three temperatures read from the device with a reference
 * temperature the user types in. Slide one shows a description chosen by device revision. Each
 * time slide two loads, it drives the loop current to 4 mA and enables the Set button only after
 * that succeeds. The user then sends the temperature request, and its response fills ResultValues
 * and unlocks Next. Slide three shows the stored readings with a pass or fail text, and Done or
 * the close button writes fixed current "0". Done also records the result table when it is pressed
 * from the result slide.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using CyraRel.HartDevice.Dtm.Gui.OnlineUi;
using CyraRel.HartDevice.Dtm.Gui.SilTest;
using CyraRel.HartDevice.Dtm.Shared;
using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
using CyraRel.HartDevice.Dtm.Shared.SilTest;
using CyraRel.HartUniversal.Dtm;
using CyraRel.HartUniversal.Dtm.Commands;
using CyraRel.HartUniversal.Dtm.Enums;
using CyraRel.SharedLib.Dtm;
using CyraRel.SharedLib.Dtm.Gui.Controls.PopupControls;
using CyraRel.SharedLib.Dtm.PopupScenarios;
using Fdt;
using Fdt.Dtm;
using Fdt.Frame.AuditTrail;
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.Gui.ViewModel;

namespace CyraRel.HartDevice.Dtm.Gui.PopupScenarios
{
    public class TemperatureTestPopup : WizardScenarioModel
    {
        private string _paramValue;

        /// <summary>
        /// Two-way bound to the slide two text box with a PropertyChanged trigger, so every
        /// keystroke reaches the setter; re-querying _executeCmd there keeps Set enabled only while
        /// CanExecute's float check passes.
        /// </summary>
        public string ParamValue
        {
            get { return _paramValue; }
            set
            {
                SetProperty(ref _paramValue, value);
                _executeCmd.RaiseCanExecuteChanged();
            }
        }

        StandardWriteParamPopup slideRead1Value;
        ResultTablePopup slideResult;
        /// <summary>
        /// Always holds exactly three entries, indexed directly as 0, 1 and 2; they feed the rows
        /// labelled by the _T_sensor, _T_AC and _T_CPU tokens on the result slide, in that order.
        /// </summary>
        ObservableCollection<ResultItem> ResultValues;
        /// <summary>
        /// Used both to parse ParamValue and to format the readings, so input and output follow the
        /// same culture; it is refreshed whenever the UI culture changes.
        /// </summary>
        CultureInfo cultureInfo;
        string _sentRefText;
        double _sentRefValue;

        public TemperatureTestPopup(WizardScenarios wizardScenarios)
        {
            ResultValues = new ObservableCollection<ResultItem> { new ResultItem(), new ResultItem(), new ResultItem() };

            Title = "TemperatureTest";
            WizardScenarios = wizardScenarios;

            double fontSize = 14;

            var dtmVM = WizardScenarios.GetDtmUiViewModel();
            cultureInfo = dtmVM.CurrentCulture;
            // Clears ParamValue after a culture change because text typed under the old decimal
            // separator may parse to another number; under en-US, "25,5" is read as 255. Clearing
            // also disables Set through the setter.
            dtmVM.CurrentCultureChanged += (sender, e) =>
            {
                cultureInfo = dtmVM.CurrentCulture;
                WizardScenarios.WizardPopupViewModel.ReloadValuesAfterCultureChanged();
                ParamValue = "";
            };

            // The view model must be an OnlineParameterUiViewModel, because the as-cast yields
            // null for any other type; its CPU revision selects the step one description token.
            RevisionDifferences = new RevDifferencesTemperatureTest((dtmVM as OnlineParameterUiViewModel).DeviceCpuRevision, Title);

            var slideStep1 = new StandardPopup();

            slideStep1.TextLine1.TextWrapping = TextWrapping.Wrap;
            slideStep1.TextLine1.FontSize = fontSize;
            slideStep1.TextLine1.SetBinding(System.Windows.Controls.TextBlock.TextProperty, GenerateTranslationBindingSource(slideStep1.TextLine1, slideStep1, RevisionDifferences.Step1DescToken));

            slideStep1.TextLine2.FontSize = fontSize;
            slideStep1.TextLine2.SetBinding(System.Windows.Controls.TextBlock.TextProperty, GenerateTranslationBindingSource(slideStep1.TextLine1, slideStep1, Title + "_DescriptionL2"));

            Slides.Add(new WizardSlide
            {
                Slide = slideStep1,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                PreviousBtnVisible = Visibility.Collapsed,
                PreviousBtnEnabled = false,
                NextBtn = new CommandHandler<object>(wizardScenarios.GoToNext),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });

            slideRead1Value = new StandardWriteParamPopup();

            slideRead1Value.TextBlock.FontSize = fontSize;
            slideRead1Value.TextLine1.FontSize = fontSize;
            slideRead1Value.StepTitle.FontSize = fontSize;

            slideRead1Value.TextBlock.SetBinding(System.Windows.Controls.TextBlock.TextProperty, GenerateTranslationBindingSource(slideRead1Value.TextBlock, slideRead1Value, Title + "_MeasureRef"));
            slideRead1Value.TextLine1.SetBinding(System.Windows.Controls.TextBlock.TextProperty, GenerateTranslationBindingSource(slideRead1Value.TextLine1, slideRead1Value, "SetMeasuredTemp"));
            slideRead1Value.SetBtn.Visibility = Visibility.Visible;

            // Binds the text box to this instance's ParamValue so the setter runs on every change,
            // not only when focus is lost.
            Binding Mybinding = new Binding("ParamValue");
            Mybinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            Mybinding.Source = this;
            slideRead1Value.TextBoxL1.SetBinding(System.Windows.Controls.TextBox.TextProperty, Mybinding);

            // Runs whenever slide two loads, including a return from slide three. It disables Set,
            // clears the input and locks Next before requesting 4 mA. Set becomes usable again
            // only when ExecutionResponseAction sees that request succeed.
            slideRead1Value.Loaded += (sender, e) =>
                {
                    slideRead1Value.SetBtn.IsEnabled = false;
                    ParamValue = "";

                    _canGoNext = false;
                    _setCurrentDone.RaiseCanExecuteChanged();
                    SetCurrentLoop(null);
                };

            // Must be assigned before any ParamValue assignment, because the setter calls it; only
            // the event handlers assign ParamValue, and they run after construction.
            _executeCmd = new CommandHandler<object>(SetRefAndGetTemps, CanExecute);
            slideRead1Value.SetBtn.Command = _executeCmd;

            // Next on slide two follows CanGoNext, so it stays disabled until a temperature
            // response has been evaluated.
            _setCurrentDone = new CommandHandler<object>(wizardScenarios.GoToNext, CanGoNext);

            Slides.Add(new WizardSlide
            {
                Slide = slideRead1Value,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                PreviousBtnVisible = Visibility.Visible,
                PreviousBtnEnabled = true,
                NextBtn = _setCurrentDone,
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious)
            });

            slideResult = new ResultTablePopup();
            slideResult.TextLine3Left.Visibility = Visibility.Visible;
            slideResult.TextLine3Right.Visibility = Visibility.Visible;

            slideResult.TextTitleRight.SetBinding(System.Windows.Controls.TextBlock.TextProperty, GenerateTranslationBindingSource(slideResult.TextTitleRight, slideResult, "ValueReadFromDevice"));
            slideResult.TextLine1Left.SetBinding(System.Windows.Controls.TextBlock.TextProperty, GenerateTranslationBindingSource(slideResult.TextLine1Left, slideResult, Title + "_T_sensor"));
            slideResult.TextLine2Left.SetBinding(System.Windows.Controls.TextBlock.TextProperty, GenerateTranslationBindingSource(slideResult.TextLine2Left, slideResult, Title + "_T_AC"));
            slideResult.TextLine3Left.SetBinding(System.Windows.Controls.TextBlock.TextProperty, GenerateTranslationBindingSource(slideResult.TextLine3Left, slideResult, Title + "_T_CPU"));

            // Hides the close button so the result slide can only be left through Done, which
            // records the outcome; the right column is copied from ResultValues, and the success
            // text is shown only when all three checks pass.
            slideResult.Loaded += (sender, e) =>
                {
                    WizardScenarios.WizardPopupViewModel.CloseBtnVisible = Visibility.Hidden;

                    slideResult.TextTitleLeft.Text = "T ref=" + _sentRefText + "°C";
                    slideResult.TextLine1Right.Text = ResultValues[0].Right;
                    slideResult.TextLine2Right.Text = ResultValues[1].Right;
                    slideResult.TextLine3Right.Text = ResultValues[2].Right;

                    if (ResultValues[0].Result && ResultValues[1].Result && ResultValues[2].Result)
                        slideResult.TextBlock.SetBinding(System.Windows.Controls.TextBlock.TextProperty, GenerateTranslationBindingSource(slideResult.TextBlock, slideResult, Title + "_ResultSuccess"));
                    else
                        slideResult.TextBlock.SetBinding(System.Windows.Controls.TextBlock.TextProperty, GenerateTranslationBindingSource(slideResult.TextBlock, slideResult, Title + "_ResultFail"));
                };

            // Done calls Execute directly instead of moving forward, so this slide ends the
            // wizard; Previous is hidden.
            Slides.Add(new WizardSlide
            {
                Slide = slideResult,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                NextBtnContent = "Done",
                PreviousBtnVisible = Visibility.Hidden,
                PreviousBtnEnabled = true,
                NextBtn = new CommandHandler<object>(Execute),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });
        }

        /// <summary>
        /// Builds the report from the texts the result slide displays, so it must run after that
        /// slide has loaded. It writes the reference and title row first, then the three readings
        /// in ResultValues order, and translates "Positive" only when all three checks pass.
        /// </summary>
        SilTestResultModel GenerateResult()
        {
            SilTestResultModel result = new SilTestResultModel();
            result.TestName = WizardScenarios.WizardPopupViewModel.TranslateToken(new ResourceToken("", Title));
            var res = ResultValues[0].Result && ResultValues[1].Result && ResultValues[2].Result ? "Positive" : "Negative";

            result.ResultStatus = WizardScenarios.WizardPopupViewModel.TranslateToken(new ResourceToken("", res));
            result.CommentTable.CommentHeader = slideResult.TextBlock.Text;
            result.CommentTable.Rows.Add(new ResultRow() { ColumnLeft = slideResult.TextTitleLeft.Text, ColumnRight = slideResult.TextTitleRight.Text });
            result.CommentTable.Rows.Add(new ResultRow() { ColumnLeft = slideResult.TextLine1Left.Text, ColumnRight = slideResult.TextLine1Right.Text });
            result.CommentTable.Rows.Add(new ResultRow() { ColumnLeft = slideResult.TextLine2Left.Text, ColumnRight = slideResult.TextLine2Right.Text });
            result.CommentTable.Rows.Add(new ResultRow() { ColumnLeft = slideResult.TextLine3Left.Text, ColumnRight = slideResult.TextLine3Right.Text });

            return result;
        }

        /// <summary>
        /// Sends the temperature read command with no payload; the typed reference is never
        /// transmitted and is only compared when the response arrives. The progress indicator shown
        /// here is cleared in ExecutionResponseAction.
        /// </summary>
        void SetRefAndGetTemps(object obj)
        {
            _sentRefValue = Convert.ToDouble(ParamValue, cultureInfo);
            _sentRefText = ParamValue;
            WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Visible;
            FdtList<DtmRequestMessage> requests = new FdtList<DtmRequestMessage>();

            var g3 = new ExecuteCommandRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
            {
                PageVM = WizardScenarios.WizardPopupViewModel,
                CommandId = (byte)HartCommandNumber.HART_get_temp_ref,
                DisplayAlarm = false,
                CallbackAction = ExecutionResponseAction,
                Dispatcher = Dispatcher.CurrentDispatcher
            };
            requests.Add(g3);

            WizardScenarios.Execute(requests);
        }

        /// <summary>
        /// Parses Value with cultureInfo into a single and packs its four bytes at offset 0 of the
        /// payload; text that does not parse under that culture makes Convert.ToSingle throw before
        /// any request is added.
        /// </summary>
        void AddSetFloatRequest(FdtList<DtmRequestMessage> list, string Value, byte cmd)
        {
            WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Visible;
            Byte[] data = new byte[4];

            Conversion.SetFloat(Convert.ToSingle(Value, cultureInfo), data, 0);
            // From this point on, the wizard's close button runs Execute, so closing after the
            // current was driven still writes fixed current "0".
            IsDirtyChangeCloseBtn();

            var g3 = new ExecuteCommandRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
            {
                PageVM = WizardScenarios.WizardPopupViewModel,
                CommandId = cmd,
                DisplayAlarm = false,
                CommunicationData = data,
                NewValue = Value,
                CallbackAction = ExecutionResponseAction,
                Dispatcher = Dispatcher.CurrentDispatcher
            };

            list.Add(g3);
        }

        /// <summary>
        /// arg is ignored; this sends the literal "4" with the 4 mA command, and "4" parses under
        /// every culture.
        /// </summary>
        void SetCurrentLoop(object arg)
        {
            FdtList<DtmRequestMessage> requests = new FdtList<DtmRequestMessage>();
            AddSetFloatRequest(requests, "4", (byte)HartCommandNumber.HART_set_4ma);
            WizardScenarios.Execute(requests);
        }

        /// <summary>
        /// False until a successful temperature response, and reset on every slide two load.
        /// </summary>
        bool _canGoNext = false;

        bool CanGoNext(object arg)
        {
            return _canGoNext;
        }

        CommandHandler<object> _executeCmd;
        CommandHandler<object> _setCurrentDone;

        bool CanExecute(object arg)
        {
            return WizardScenarios.FloatValidation(ParamValue, cultureInfo);
        }

        private void IsDirtyChangeCloseBtn()
        {
            WizardScenarios.WizardPopupViewModel.CloseBtnCommand = new CommandHandler(this.Execute);
        }

        /// <summary>
        /// Shared callback for both commands, which it tells apart by cmd. It first clears the
        /// progress indicator and any earlier device message. On any code other than Success it
        /// only shows the translated response text, so Set stays disabled after a failed 4 mA
        /// request and Next stays locked after a failed read.
        /// </summary>
        void ExecutionResponseAction(int cmd, int? code, byte[] resposneBuffer)
        {
            WizardScenarios.WizardPopupViewModel.DeviceResponse = "";
            WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Collapsed;

            if (code == (int)GenericResponseCode.Success)
            {
                switch (cmd)
                {
                    case (byte)HartCommandNumber.HART_get_temp_ref:
                        {
                            double x = _sentRefValue;
                            // Reads three floats at byte offsets 10, 15 and 20 of the response;
                            // "F3" keeps three decimals, so 23.4567 is shown as "23.457°C" under
                            // en-US.
                            ResultValues[0].RightDouble = Conversion.GetFloat(resposneBuffer, 10);
                            ResultValues[0].Right = ResultValues[0].RightDouble.ToString("F3", cultureInfo) + "°C";
                            ResultValues[1].RightDouble = Conversion.GetFloat(resposneBuffer, 15);
                            ResultValues[1].Right = ResultValues[1].RightDouble.ToString("F3", cultureInfo) + "°C";
                            ResultValues[2].RightDouble = Conversion.GetFloat(resposneBuffer, 20);
                            ResultValues[2].Right = ResultValues[2].RightDouble.ToString("F3", cultureInfo) + "°C";

                            // Each check rounds the absolute difference to three decimals and
                            // needs it to be strictly below Tolerance. With a reference of 25, a
                            // reading of 20.0004 differs by 4.9996, which rounds to 5.000 and
                            // fails. A reading of 20.0006 differs by 4.9994, which rounds to 4.999
                            // and passes.
                            ResultValues[0].Result = Math.Round(Math.Abs(x - ResultValues[0].RightDouble), 3) < Tolerance;
                            ResultValues[1].Result = Math.Round(Math.Abs(x - ResultValues[1].RightDouble), 3) < Tolerance;
                            ResultValues[2].Result = Math.Round(Math.Abs(x - ResultValues[2].RightDouble), 3) < Tolerance;

                            // Unlocks Next on slide two now that ResultValues holds fresh readings
                            // and verdicts.
                            _canGoNext = true;
                            _setCurrentDone.RaiseCanExecuteChanged();

                            break;
                        }
                    case (byte)HartCommandNumber.HART_set_4ma:
                        {
                            // The Set button is enabled only after the device has accepted the 4
                            // mA request.
                            slideRead1Value.SetBtn.IsEnabled = true;
                            break;
                        }
                }
            }
            else
            {
                WizardScenarios.WizardPopupViewModel.DeviceResponse = HartCommandExtensions.GetTranlatatedTextForResponseCode(cmd, code);
            }
        }

        /// <summary>
        /// Parameterless overload for the close button's CommandHandler.
        /// </summary>
        void Execute()
        {
            Execute(null);
        }

        /// <summary>
        /// Always writes FixedCurrentId "0" first. It adds the status update only when the wizard's
        /// current content is the result slide, compared by reference, so closing on an earlier
        /// slide records nothing. TestStatus uses the same three-way AND as the result text. Both
        /// requests are then sent, and the wizard closes.
        /// </summary>
        void Execute(object arg)
        {
            FdtList<DtmRequestMessage> requests = new FdtList<DtmRequestMessage>();

            var setFixedCmd = new WriteParametersRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId());
            setFixedCmd.ParameterChangeDesc.Add(new ParameterDescription(ParameterIds.FixedCurrentId, "0"));
            requests.Add(setFixedCmd);

            if (slideResult == WizardScenarios.WizardPopupViewModel.MainPopupContent)
            {
                var updateSilTestStatusRequest = new UpdateSilTestStatusRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
                {
                    TestName = this.Title,
                    TestStatus = (ResultValues[0].Result && ResultValues[1].Result && ResultValues[2].Result) ? true : false,
                    ResultTable = this.GenerateResult()
                };
                requests.Add(updateSilTestStatusRequest);
            }

            WizardScenarios.ExecuteAndClose(requests);
        }


        /// <summary>
        /// Strict upper bound on the rounded difference between the reference and each reading, in
        /// the degrees shown as °C.
        /// </summary>
        const double Tolerance = 5;

        RevDifferencesTemperatureTest RevisionDifferences;
    }

    /// <summary>
    /// Picks the step one description token by revision: a device that is EquelOrHiger than
    /// Constants.Revision22 gets "TemperatureTest_Description_v22", and any other device gets
    /// "TemperatureTest_Description".
    /// </summary>
    class RevDifferencesTemperatureTest
    {
        public string Step1DescToken;
        public RevDifferencesTemperatureTest(Revision revision, string title) 
        {
            if (revision.EquelOrHiger(Constants.Revision22))
            {
                Step1DescToken = title + "_Description_v22";
            }
            else
            {
                Step1DescToken = title + "_Description";
            }
        }
    }
}
