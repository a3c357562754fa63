/*
 * Runs a five-slide SIL wizard that checks the pressure measurement at 0 %, 50 % and 100 % of the
 * range. Each step slide shows the live primary variable (parameter 1); once the user has applied
 * the pressure of that step, Set reads the percent of range with HART command 2 (read loop current
 * and percent of range), and the step passes when the reading is within 0.1 % of range of the
 * step's value. Next is locked until the step has a reading. The result slide lists the three
 * readings, and Done on it records the test result.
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
using CyraRel.HartUniversal.Dtm.Commands;
using CyraRel.SharedLib.Dtm;
using CyraRel.SharedLib.Dtm.Gui.Controls.PopupControls;
using CyraRel.SharedLib.Dtm.PopupScenarios;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.Globalization;

namespace CyraRel.HartDevice.Dtm.Gui.PopupScenarios
{
    /// <summary>
    /// Measures each step and then reports the result. A step slide's Set button calls MeasureStep,
    /// which stores the step in _currentStep and sends command 2. ExecutionResponseAction then
    /// writes the reading into that step's ResultItem, sets _measured and requeries that step's
    /// Next command so the user can move on. The result slide copies the three readings into its
    /// text blocks when it loads and picks the success or fail text from Passed. Done runs Execute,
    /// which builds the recorded result from the text now shown on that slide.
    /// </summary>
    public class MeasurePressureTestPopup : WizardScenarioModel
    {
        /// <summary>
        /// Percent of range the user applies in each step.
        /// </summary>
        private readonly int[] Percents = { 0, 50, 100 };
        /// <summary>
        /// Allowed difference in percent of range.
        /// </summary>
        private const double Tolerance = 0.1;

        /// <summary>
        /// One item per step, indexed like Percents and _measured. Only ExecutionResponseAction
        /// writes into them; the result slide and GenerateResult read them.
        /// </summary>
        private ObservableCollection<ResultItem> ResultValues = new ObservableCollection<ResultItem> { new ResultItem(), new ResultItem(), new ResultItem() };
        /// <summary>
        /// Kept in fields so the response callback can requery the Next command of the step it has
        /// just measured.
        /// </summary>
        private CommandHandler<object>[] _stepDone = new CommandHandler<object>[3];
        /// <summary>
        /// Set to true only by a successful reading and never cleared here. A step can be measured
        /// again, and its Next stays enabled after a later failed request.
        /// </summary>
        private bool[] _measured = new bool[3];
        /// <summary>
        /// Holds only the most recently requested step. The callback files each reply under this
        /// step, so a reply is assumed to belong to the last Set that was pressed.
        /// </summary>
        private int _currentStep;
        private ResultTablePopup slideResult;
        /// <summary>
        /// Used to format readings as text. A stored reading keeps the format of the culture that
        /// was current when it was measured.
        /// </summary>
        private CultureInfo cultureInfo;

        public MeasurePressureTestPopup(WizardScenarios wizardScenarios)
        {
            Title = "MeasurePressureTest";
            WizardScenarios = wizardScenarios;

            var dtmVM = WizardScenarios.GetDtmUiViewModel();
            cultureInfo = dtmVM.CurrentCulture;
            // Only the live value reloads here. The result strings already in ResultValues are not
            // rebuilt after a culture change.
            dtmVM.CurrentCultureChanged += (sender, e) =>
            {
                cultureInfo = dtmVM.CurrentCulture;
                WizardScenarios.WizardPopupViewModel.ReloadValuesAfterCultureChanged();
            };

            // Slide 1: description
            var slide1 = new StandardPopup();
            slide1.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide1.TextLine1, slide1, Title + "_Description"));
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

            // Slides 2 to 4: one per step
            for (int i = 0; i < Percents.Length; i++)
            {
                // Copy of the loop variable. C# shares one variable across all passes of a for
                // loop, so lambdas capturing i would all see 3 after the loop and index past the
                // arrays.
                int step = i;
                var slideStep = new StandardReadWriteParamPopup();
                slideStep.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideStep.TextLine1, slideStep,
                    Title + "_" + Percents[step] + "_PercentOfRange"));
                slideStep.TextBoxL1.SetBinding(TextBox.TextProperty, wizardScenarios.GetBindingOnlineParameter1Value());
                slideStep.TextLine2.Visibility = Visibility.Collapsed;
                slideStep.TextBoxL2.Visibility = Visibility.Collapsed;
                slideStep.SetBtn.Visibility = Visibility.Visible;
                // Each slide's Set button measures its own step, whatever _currentStep held
                // before.
                slideStep.SetBtn.Command = new CommandHandler<object>(arg => MeasureStep(step));
                slideStep.Loaded += (sender, e) =>
                {
                    slideStep.TextLine1Unit.Text = WizardScenarios.GetOnlineParameter1Unit();
                };
                // CanExecute returns _measured[step], so this Next stays disabled until a
                // successful reading for the step arrives.
                _stepDone[step] = new CommandHandler<object>(wizardScenarios.GoToNext, arg => _measured[step]);
                Slides.Add(new WizardSlide
                {
                    Slide = slideStep,
                    NextBtnVisible = Visibility.Visible,
                    NextBtnEnabled = true,
                    PreviousBtnVisible = Visibility.Visible,
                    PreviousBtnEnabled = true,
                    NextBtn = _stepDone[step],
                    PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
                });
            }

            // Slide 5: results
            slideResult = new ResultTablePopup();
            slideResult.TextLine3Left.Visibility = Visibility.Visible;
            slideResult.TextLine3Right.Visibility = Visibility.Visible;
            slideResult.TextTitleLeft.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideResult.TextTitleLeft, slideResult, Title + "_Result_TitleL"));
            slideResult.TextTitleRight.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideResult.TextTitleRight, slideResult, Title + "_Result_TitleR"));
            // These labels are fixed at construction from Percents; only the right-hand column
            // changes later.
            slideResult.TextLine1Left.Text = Percents[0] + " %";
            slideResult.TextLine2Left.Text = Percents[1] + " %";
            slideResult.TextLine3Left.Text = Percents[2] + " %";
            slideResult.Loaded += (sender, e) =>
            {
                // Once results are shown, the close button is hidden; Previous is hidden on this
                // slide too.
                WizardScenarios.WizardPopupViewModel.CloseBtnVisible = Visibility.Hidden;
                slideResult.TextLine1Right.Text = ResultValues[0].Right;
                slideResult.TextLine2Right.Text = ResultValues[1].Right;
                slideResult.TextLine3Right.Text = ResultValues[2].Right;
                // The text is chosen again on every load. If all three steps pass, the token is
                // "MeasurePressureTest_ResultSuccess"; otherwise it is
                // "MeasurePressureTest_ResultFail".
                slideResult.TextBlock.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideResult.TextBlock, slideResult,
                    Title + (Passed() ? "_ResultSuccess" : "_ResultFail")));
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

        /// <summary>
        /// A single step outside the tolerance makes the whole test fail.
        /// </summary>
        private bool Passed()
        {
            return ResultValues[0].Result && ResultValues[1].Result && ResultValues[2].Result;
        }

        private void MeasureStep(int step)
        {
            _currentStep = step;
            // Stays visible until ExecutionResponseAction hides it.
            WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Visible;
            var requests = new FdtList<DtmRequestMessage>
            {
                new ExecuteCommandRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
                {
                    // No CommunicationData is set, so the request is a plain read.
                    PageVM = WizardScenarios.WizardPopupViewModel,
                    CommandId = 2,
                    DisplayAlarm = false,
                    CallbackAction = ExecutionResponseAction,
                    Dispatcher = Dispatcher.CurrentDispatcher
                }
            };
            WizardScenarios.Execute(requests);
        }

        /// <summary>
        /// The reply to command 2 holds the percent of range as a float at offset 4. Any other code
        /// shows its translated text and leaves Next locked.
        /// </summary>
        private void ExecutionResponseAction(int cmd, int? code, byte[] resposneBuffer)
        {
            WizardScenarios.WizardPopupViewModel.DeviceResponse = "";
            WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Collapsed;
            if (code == 0)
            {
                // Example: at step 1 (50 %), a reading of 50.06 gives |50.06 − 50| = 0.06 ≤ 0.1,
                // so the step passes and shows "50.060 %" in an English culture. A reading of
                // 49.85 gives 0.15 and the step fails, yet it still counts as measured.
                var item = ResultValues[_currentStep];
                item.LeftDouble = Percents[_currentStep];
                item.RightDouble = Conversion.GetFloat(resposneBuffer, 4);
                item.Right = item.RightDouble.ToString("F3", cultureInfo) + " %";
                item.Result = Math.Abs(item.RightDouble - item.LeftDouble) <= Tolerance;
                _measured[_currentStep] = true;
                // Without this call, the Next button would not re-evaluate _measured and would
                // stay disabled.
                _stepDone[_currentStep].RaiseCanExecuteChanged();
            }
            else
            {
                // The step's earlier reading, if it has one, is kept unchanged.
                WizardScenarios.WizardPopupViewModel.DeviceResponse = HartCommandExtensions.GetTranlatatedTextForResponseCode(cmd, code);
            }
        }

        /// <summary>
        /// Builds the record from the result slide's current text, so it depends on the slide's
        /// Loaded handler having filled the readings and the result text.
        /// </summary>
        private SilTestResultModel GenerateResult()
        {
            var result = new SilTestResultModel();
            result.TestName = WizardScenarios.WizardPopupViewModel.TranslateToken(new ResourceToken("", Title));
            result.ResultStatus = WizardScenarios.WizardPopupViewModel.TranslateToken(new ResourceToken("", Passed() ? SilTestConstants.PositiveToken : SilTestConstants.NegativeToken));
            // This is the translated success or fail sentence bound in the Loaded handler.
            result.CommentTable.CommentHeader = slideResult.TextBlock.Text;
            result.CommentTable.Rows.Add(new ResultRow() { ColumnLeft = slideResult.TextTitleLeft.Text, ColumnRight = slideResult.TextTitleRight.Text });
            result.CommentTable.Rows.Add(new ResultRow() { ColumnLeft = slideResult.TextLine1Left.Text, ColumnRight = slideResult.TextLine1Right.Text });
            result.CommentTable.Rows.Add(new ResultRow() { ColumnLeft = slideResult.TextLine2Left.Text, ColumnRight = slideResult.TextLine2Right.Text });
            result.CommentTable.Rows.Add(new ResultRow() { ColumnLeft = slideResult.TextLine3Left.Text, ColumnRight = slideResult.TextLine3Right.Text });
            return result;
        }

        /// <summary>
        /// Also runs the result test against MainPopupContent. When another slide is showing,
        /// nothing is recorded and the list stays empty.
        /// </summary>
        private void Execute(object arg)
        {
            var requests = new FdtList<DtmRequestMessage>();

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

            // Closes the wizard even when the list is empty.
            WizardScenarios.ExecuteAndClose(requests);
        }
    }
}
