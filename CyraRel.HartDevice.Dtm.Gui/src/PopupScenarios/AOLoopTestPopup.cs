/*
 * Runs a three-slide SIL wizard that checks the analog output. Loading the second slide drives the
 * loop current to each test current in turn with HART command 40 (enter fixed current mode) and
 * reads it back with command 2 (read loop current and percent of range). A reading passes when it
 * is within 0.1 % of the 16 mA span of the current sent. The result slide lists the readings.
 * Done, and the close button once the test has started, leave fixed current mode by writing fixed
 * current "0"; Done on the result slide also records the test result. The MPT variant reuses this
 * class with its own title and checks.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CyraRel.HartDevice.Dtm.Gui.SilTest;
using CyraRel.HartDevice.Dtm.Shared;
using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
using CyraRel.HartUniversal.Dtm;
using CyraRel.HartUniversal.Dtm.Commands;
using CyraRel.SharedLib.Dtm;
using CyraRel.SharedLib.Dtm.Gui.Controls.PopupControls;
using CyraRel.SharedLib.Dtm.PopupScenarios;
using Fdt;
using Fdt.Dtm;
using Fdt.Frame.AuditTrail;
using MmSoftware.DtmManager.Globalization;

namespace CyraRel.HartDevice.Dtm.Gui.PopupScenarios
{
    public class AOLoopTestPopup : WizardScenarioModel
    {
        /// <summary>
        /// Prefix of the texts both variants share: description, result titles and verdicts.
        /// </summary>
        private const string BasicTitle = "AOLoopTest";
        /// <summary>
        /// 0.1 % of the 4 to 20 mA span.
        /// </summary>
        private const double Tolerance = 0.016;

        private readonly string[] CheckTokens;
        private readonly float[] Currents;
        private StandardPopup slideRun;
        private ResultTablePopup slideResult;
        private TextBlock[] resultLeft;
        private TextBlock[] resultRight;
        /// <summary>
        /// One item per test current: LeftDouble is the current sent, RightDouble the current read.
        /// </summary>
        private ObservableCollection<ResultItem> ResultValues = new ObservableCollection<ResultItem>();
        private CommandHandler<object> _runDone;
        private bool _canGoNext;
        private int _readIndex;
        private CultureInfo cultureInfo;

        public AOLoopTestPopup(WizardScenarios wizardScenarios)
            : this(wizardScenarios, BasicTitle,
                   new[] { "AOLoopTest_Check21", "AOLoopTest_Check2066", "AOLoopTest_Check328" },
                   new[] { 12f, 4f, 20f })
        {
        }

        protected AOLoopTestPopup(WizardScenarios wizardScenarios, string title, string[] checkTokens, float[] currents)
        {
            Title = title;
            WizardScenarios = wizardScenarios;
            CheckTokens = checkTokens;
            Currents = currents;

            var dtmVM = WizardScenarios.GetDtmUiViewModel();
            cultureInfo = dtmVM.CurrentCulture;
            dtmVM.CurrentCultureChanged += (sender, e) =>
            {
                cultureInfo = dtmVM.CurrentCulture;
                WizardScenarios.WizardPopupViewModel.ReloadValuesAfterCultureChanged();
            };

            // Slide 1: description
            var slide1 = new StandardPopup();
            slide1.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide1.TextLine1, slide1, BasicTitle + "_Description"));
            Slides.Add(new WizardSlide
            {
                Slide = slide1,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                PreviousBtnVisible = Visibility.Collapsed,
                PreviousBtnEnabled = false,
                NextBtn = new CommandHandler<object>(wizardScenarios.GoToNext),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });

            // Slide 2: runs the test on every load; Next stays locked until the last reading.
            slideRun = new StandardPopup();
            slideRun.Loaded += (sender, e) =>
            {
                slideRun.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideRun.TextLine1, slideRun, "Started"));
                _canGoNext = false;
                _runDone.RaiseCanExecuteChanged();
                RunTest();
            };
            _runDone = new CommandHandler<object>(wizardScenarios.GoToNext, CanGoNext);
            Slides.Add(new WizardSlide
            {
                Slide = slideRun,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                PreviousBtnVisible = Visibility.Visible,
                PreviousBtnEnabled = true,
                NextBtn = _runDone,
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });

            // Slide 3: one row per check
            slideResult = new ResultTablePopup();
            resultLeft = new[] { slideResult.TextLine1Left, slideResult.TextLine2Left, slideResult.TextLine3Left, slideResult.TextLine4Left };
            resultRight = new[] { slideResult.TextLine1Right, slideResult.TextLine2Right, slideResult.TextLine3Right, slideResult.TextLine4Right };
            slideResult.TextTitleLeft.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideResult.TextTitleLeft, slideResult, BasicTitle + "_Result_TitleL"));
            slideResult.TextTitleRight.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideResult.TextTitleRight, slideResult, BasicTitle + "_Result_TitleR"));
            for (int i = 0; i < resultLeft.Length; i++)
            {
                var visibility = i < CheckTokens.Length ? Visibility.Visible : Visibility.Collapsed;
                resultLeft[i].Visibility = visibility;
                resultRight[i].Visibility = visibility;
                if (i < CheckTokens.Length)
                {
                    resultLeft[i].SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(resultLeft[i], slideResult, CheckTokens[i]));
                }
            }
            slideResult.Loaded += (sender, e) =>
            {
                WizardScenarios.WizardPopupViewModel.CloseBtnVisible = Visibility.Hidden;
                for (int i = 0; i < ResultValues.Count; i++)
                {
                    resultRight[i].Text = ResultValues[i].Right;
                }
                slideResult.TextBlock.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideResult.TextBlock, slideResult,
                    BasicTitle + (Passed() ? "_ResultSuccess" : "_ResultFail")));
            };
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

        private bool CanGoNext(object arg)
        {
            return _canGoNext;
        }

        private bool Passed()
        {
            foreach (var item in ResultValues)
            {
                if (!item.Result) return false;
            }
            return ResultValues.Count == Currents.Length;
        }

        /// <summary>
        /// Sends command 40 and then command 2 for every test current in one list; the replies to
        /// command 2 come back in the same order.
        /// </summary>
        private void RunTest()
        {
            WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Visible;
            // From now on closing the wizard also leaves fixed current mode.
            WizardScenarios.WizardPopupViewModel.CloseBtnCommand = new CommandHandler(Execute, true);
            ResultValues.Clear();
            _readIndex = 0;

            var requests = new FdtList<DtmRequestMessage>();
            foreach (var current in Currents)
            {
                ResultValues.Add(new ResultItem { LeftDouble = current });
                byte[] data = new byte[4];
                Conversion.SetFloat(current, data, 0);
                requests.Add(NewCommandRequest(40, data, current.ToString(cultureInfo)));
                requests.Add(NewCommandRequest(2, null, null));
            }
            WizardScenarios.Execute(requests);
        }

        private ExecuteCommandRequest NewCommandRequest(byte cmd, byte[] data, string newValue)
        {
            return new ExecuteCommandRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
            {
                PageVM = WizardScenarios.WizardPopupViewModel,
                CommandId = cmd,
                DisplayAlarm = false,
                CommunicationData = data,
                NewValue = newValue,
                CallbackAction = ExecutionResponseAction,
                Dispatcher = Dispatcher.CurrentDispatcher
            };
        }

        /// <summary>
        /// A failed command shows its translated text; a failed read leaves its row failed. The
        /// reply to command 2 holds the loop current as a float at offset 0.
        /// </summary>
        private void ExecutionResponseAction(int cmd, int? code, byte[] resposneBuffer)
        {
            if (code != 0)
            {
                WizardScenarios.WizardPopupViewModel.DeviceResponse = HartCommandExtensions.GetTranlatatedTextForResponseCode(cmd, code);
            }
            if (cmd != 2 || _readIndex >= ResultValues.Count)
            {
                return;
            }

            var item = ResultValues[_readIndex++];
            if (code == 0)
            {
                item.RightDouble = Conversion.GetFloat(resposneBuffer, 0);
                item.Right = item.RightDouble.ToString("F3", cultureInfo) + " mA";
                item.Result = Math.Abs(item.RightDouble - item.LeftDouble) <= Tolerance;
            }

            if (_readIndex == ResultValues.Count)
            {
                WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Collapsed;
                slideRun.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideRun.TextLine1, slideRun, "Done"));
                _canGoNext = true;
                _runDone.RaiseCanExecuteChanged();
            }
        }

        private SilTestResultModel GenerateResult()
        {
            var result = new SilTestResultModel();
            result.TestName = WizardScenarios.WizardPopupViewModel.TranslateToken(new ResourceToken("", Title));
            result.ResultStatus = WizardScenarios.WizardPopupViewModel.TranslateToken(new ResourceToken("", Passed() ? SilTestConstants.PositiveToken : SilTestConstants.NegativeToken));
            result.CommentTable.CommentHeader = slideResult.TextBlock.Text;
            result.CommentTable.Rows.Add(new ResultRow() { ColumnLeft = slideResult.TextTitleLeft.Text, ColumnRight = slideResult.TextTitleRight.Text });
            for (int i = 0; i < CheckTokens.Length; i++)
            {
                result.CommentTable.Rows.Add(new ResultRow() { ColumnLeft = resultLeft[i].Text, ColumnRight = resultRight[i].Text });
            }
            return result;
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
            var requests = new FdtList<DtmRequestMessage>();

            var setFixedCmd = new WriteParametersRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId());
            setFixedCmd.ParameterChangeDesc.Add(new ParameterDescription(ParameterIds.FixedCurrentId, "0"));
            requests.Add(setFixedCmd);

            // The result is recorded only when Done is pressed on the result slide.
            if (slideResult == WizardScenarios.WizardPopupViewModel.MainPopupContent)
            {
                requests.Add(new UpdateSilTestStatusRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
                {
                    TestName = Title,
                    TestStatus = Passed(),
                    ResultTable = GenerateResult()
                });
            }

            WizardScenarios.ExecuteAndClose(requests);
        }
    }
}
