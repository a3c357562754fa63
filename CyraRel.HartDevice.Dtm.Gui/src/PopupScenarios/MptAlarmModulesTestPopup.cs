/*
 * Runs a three-slide wizard for an alarm-module safety test: an explanation slide, an execution
 * slide and a result slide. When the execution slide loads it disables Next and sends command 189.
 * ExecutionResponseAction then turns the device's answer into the stored outcome and re-enables
 * Next. When the result slide loads it sends command 1 to check that communication has returned,
 * and shows Positive or Negative from the outcome stored earlier, Negative once that check fails.
 * The Done button saves that outcome and a result table as a safety test status update, then
 * closes the popup.
 */
using MmSoftware.DtmManager.Globalization;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System;
using System.Globalization;
using System.Windows.Threading;
using Fdt;
using Fdt.Dtm;
using CyraRel.HartDevice.Dtm.Gui.SilTest;
using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
using CyraRel.HartDevice.Dtm.Shared.SilTest;
using CyraRel.SharedLib.Dtm.Gui.Controls.PopupControls;
using CyraRel.SharedLib.Dtm.PopupScenarios;
using CyraRel.SharedLib.Dtm.Gui.Controls;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using CyraRel.SharedLib.Dtm;

namespace CyraRel.HartDevice.Dtm.Gui.PopupScenarios
{
    public class MptAlarmModulesTestPopup : WizardScenarioModel
    {
        private StandardPopup slide2;
        private ResultTablePopup slideResult;

        /// <summary>
        /// Holds a single item, and index 0 carries the test outcome shared by the response
        /// callback, the result slide and GenerateResult.
        /// </summary>
        private ObservableCollection<ResultItem> ResultValues = new ObservableCollection<ResultItem>() { new ResultItem() };

        private CommandHandler<object> _executeTestDone;
        
        public MptAlarmModulesTestPopup(WizardScenarios wizardScenarios) : base()
        {
            // Title is used both as the translation key prefix for the description and as the
            // saved test name, while basicTitle supplies the keys for every other text.
            Title = "MptAlarmModulesTest";
            WizardScenarios = wizardScenarios;

            var dtmVM = WizardScenarios.GetDtmUiViewModel();
            cultureInfo = dtmVM.CurrentCulture;

            // On a culture change the wizard reloads its values, so text bound through translation
            // sources follows the new language.
            dtmVM.CurrentCultureChanged += (sender, e) =>
            {

                cultureInfo = dtmVM.CurrentCulture;
                WizardScenarios.WizardPopupViewModel.ReloadValuesAfterCultureChanged();
            };

            #region slide1
            var slide1 = new StandardPopup();

            slide1.TextLine1.TextWrapping = TextWrapping.Wrap;
            slide1.TextLine1.FontSize = fontSize;
            slide1.TextLine1.SetBinding(
                TextBlock.TextProperty,
                GenerateTranslationBindingSource(
                    slide1.TextLine1,
                    slide1,
                    String.Concat(Title, "_Description")));

            Slides.Add(new WizardSlide()
            {
                Slide = slide1,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                PreviousBtnVisible = System.Windows.Visibility.Collapsed,
                PreviousBtnEnabled = false,
                NextBtn = new CommandHandler<object>(wizardScenarios.GoToNext),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true),
            });
            #endregion

            #region slide2
            slide2 = new StandardPopup();

            slide2.TextLine1.TextWrapping = TextWrapping.Wrap;
            slide2.TextLine1.FontSize = fontSize;

            // The handler runs each time the slide is loaded, so stepping back and forward again
            // repeats the test with Next disabled until a new response arrives.
            slide2.Loaded += (sender, e) =>
            {
                slide2.TextLine1.SetBinding(
                     TextBlock.TextProperty,
                     GenerateTranslationBindingSource(
                         slide2.TextLine1,
                         slide2,
                         basicTitle + "_Executing"));

                _canGoNext = false;
                _executeTestDone.RaiseCanExecuteChanged();
                ResultValues[0].Result = false;
                WriteToDacForSpecificAmountOfTime();
            };

            // Next on this slide stays disabled until CanGoNext returns true, which happens only
            // after a command 189 response.
            _executeTestDone = new CommandHandler<object>(wizardScenarios.GoToNext, CanGoNext);

            Slides.Add(new WizardSlide()
            {
                Slide = slide2,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                PreviousBtnVisible = System.Windows.Visibility.Visible,
                PreviousBtnEnabled = true,
                NextBtn = _executeTestDone,
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true),
            });
            #endregion

            #region slide3

            slideResult = new ResultTablePopup();

            slideResult.TextLine2Left.Visibility = System.Windows.Visibility.Collapsed;
            slideResult.TextLine2Right.Visibility = System.Windows.Visibility.Collapsed;

            slideResult.TextTitleRight.SetBinding(
                TextBlock.TextProperty,
                GenerateTranslationBindingSource(
                    slideResult.TextTitleRight,
                    slideResult,
                    "Status"));

            slideResult.TextTitleLeft.SetBinding(
                TextBlock.TextProperty,
                GenerateTranslationBindingSource(
                    slideResult.TextTitleLeft,
                    slideResult,
                    "Test"));

            slideResult.TextLine1Left.SetBinding(
                TextBlock.TextProperty,
                GenerateTranslationBindingSource(
                    slideResult.TextLine1Left,
                    slideResult,
                    basicTitle + "_endlessLoop"));

            // All work happens on load, because the outcome and the connection check belong to the
            // moment the user reaches the result slide.
            slideResult.Loaded += (sender, e) =>
            {
                // Hides the wizard's close button while the result slide is shown.
                WizardScenarios.WizardPopupViewModel.CloseBtnVisible =
                        Visibility.Hidden;

                slideResult.TextBlock.SetBinding(
                    TextBlock.TextProperty,
                    GenerateTranslationBindingSource(
                        slideResult.TextBlock,
                        slideResult,
                        basicTitle + "_ResponseWaiting"));

                // Only sends command 1; its response later replaces the waiting text with
                // _ResponseCorrect or _ResponseFailed.
                ConnectionBackTest();

                // The Positive or Negative text comes from the outcome set by the command 189
                // response, and anything other than true shows Negative; a failed command 1
                // check sets it to Negative afterwards.
                slideResult.TextLine1Right.SetBinding(
                TextBlock.TextProperty,
                GenerateTranslationBindingSource(
                    slideResult.TextLine1Left,
                    slideResult,
                    (ResultValues[0].Result == true) 
                        ? "Positive" 
                        : "Negative"));
            };
            #endregion

            Slides.Add(new WizardSlide()
            {
                Slide = slideResult,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                NextBtnContent = "Done",
                PreviousBtnVisible = System.Windows.Visibility.Hidden,
                PreviousBtnEnabled = true,
                NextBtn = new CommandHandler<object>(Execute),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true),
            });
        }

        /// <summary>
        /// Reads the texts currently displayed on the result slide, so it gives the intended table
        /// only after those bindings have resolved, as they have once the result slide is shown.
        /// </summary>
        private SilTestResultModel GenerateResult()
        {
            var result = new SilTestResultModel()
            {
                TestName = WizardScenarios.WizardPopupViewModel.TranslateToken(new ResourceToken("", Title)),
            };
            // The stored status is the translated word, not a token, so the saved report follows
            // the culture active when Done is pressed.
            var statusResult = (ResultValues[0].Result == true) ? "Positive" : "Negative";
            result.ResultStatus = WizardScenarios.WizardPopupViewModel.TranslateToken(new ResourceToken("", statusResult));
            result.CommentTable.CommentHeader = slideResult.TextBlock.Text;
            result.CommentTable.Rows.Add(new ResultRow() { ColumnLeft = slideResult.TextLine1Left.Text, ColumnRight = slideResult.TextLine1Right.Text });
            

            return result;
        }

        private double fontSize = 14;
        /// <summary>
        /// Starts the alarm test by sending command 189 with a fixed payload and showing the
        /// progress indicator, which ExecutionResponseAction hides again.
        /// </summary>
        private void WriteToDacForSpecificAmountOfTime()
        {
            byte[] dataFor_189 = { 0x00, 0x22, 0x44, 0x66, 0x88, 0x00, 0x01 };
            WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Visible;

            var requestList = new FdtList<DtmRequestMessage>();

           requestList.Add(new ExecuteCommandRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
            {
                PageVM = WizardScenarios.WizardPopupViewModel,
                
                CommandId = (byte)189,
                CommunicationData = dataFor_189,
                DisplayAlarm = false,
                CallbackAction = ExecutionResponseAction,
                Dispatcher = Dispatcher.CurrentDispatcher,
                ExecuteInMilisecondsLoop = 5000
            });
            WizardScenarios.Execute(requestList);
        }

        /// <summary>
        /// Sends command 1 with no data; it shares the response callback, and the callback tells
        /// the two commands apart by the cmd argument.
        /// </summary>
        private void ConnectionBackTest()
        {
            WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Visible;
            var requestList = new FdtList<DtmRequestMessage>();
            requestList.Add(new ExecuteCommandRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
            {
                PageVM = WizardScenarios.WizardPopupViewModel,
                CommandId = (byte)1,
                DisplayAlarm = false,
                
                CallbackAction = ExecutionResponseAction,
                Dispatcher = Dispatcher.CurrentDispatcher,
            });
            WizardScenarios.Execute(requestList);
        }

        private string basicTitle = "AlarmModulesTest";
        CultureInfo cultureInfo;
        private bool _canGoNext = false;
        const double Tolerance = 5.0;
        private bool CanGoNext(object arg)
        {
            return _canGoNext;
        }
        /// <summary>
        /// Hides the progress indicator and clears DeviceResponse on every response. With code 0,
        /// command 189 records Negative and command 1 reports a correct response. With code -1,
        /// command 189 records Positive. Any other code for command 189 shows the translated
        /// response text and leaves the outcome unchanged. A failed command 1 records Negative.
        /// </summary>
        private void ExecutionResponseAction(int cmd, int? code, byte[] resposneBuffer)
        {
            WizardScenarios.WizardPopupViewModel.DeviceResponse = "";
            WizardScenarios.WizardPopupViewModel.InProgress =
                    Visibility.Collapsed;
            // Code 0 means the device answered normally.
            if (code == 0)
            {
                switch (cmd)
                {
                    case 189:
                        // Next is allowed after any command 189 answer, whether the outcome is
                        // Positive, Negative or unchanged.
                        _canGoNext = true;
                        _executeTestDone.RaiseCanExecuteChanged();
                        slide2.TextLine1.SetBinding(
                                 TextBlock.TextProperty,
                                 GenerateTranslationBindingSource(
                                     slide2.TextLine1,
                                     slide2,
                                     basicTitle + "_EndStatus"));
                        // A normal answer to command 189 means the device kept responding, so the
                        // test is recorded as Negative.
                        ResultValues[0].Result = false;
                        break;
                    case 1:
                        slideResult.TextBlock.SetBinding(
                                TextBlock.TextProperty,
                                GenerateTranslationBindingSource(
                                    slideResult.TextBlock,
                                    slideResult,
                                    basicTitle + "_ResponseCorrect"));
                        break;
                    default:
                        // A normal answer to any other command changes nothing.
                        return;
                }

                return;
            }

            // For a non-zero code, command 189 also ends the execution step and moves slide2 to
            // its end-status text.
            if (cmd == 189)
            {
                _canGoNext = true;
                _executeTestDone.RaiseCanExecuteChanged();
                slide2.TextLine1.SetBinding(
                         TextBlock.TextProperty,
                         GenerateTranslationBindingSource(
                             slide2.TextLine1,
                             slide2,
                             basicTitle + "_EndStatus"));

                //expected response
                if (code == -1)
                {
                    // Code -1 is the only result that makes the test Positive.
                    ResultValues[0].Result = true;
                }
                else
                {
                    // Other codes keep the outcome Negative, as set when the execution slide
                    // loaded, and show the translated device response instead.
                    WizardScenarios.WizardPopupViewModel.DeviceResponse =
                        HartUniversal.Dtm.Commands.HartCommandExtensions.GetTranlatatedTextForResponseCode
                            (cmd, code);
                }

                return;
            }

            // A non-zero code for command 1 means communication did not come back as expected,
            // so the test is recorded as Negative, in the status and in the row's status cell.
            if (cmd == 1)
            {
                slideResult.TextBlock.SetBinding(
                                TextBlock.TextProperty,
                                GenerateTranslationBindingSource(
                                    slideResult.TextBlock,
                                    slideResult,
                                    basicTitle + "_ResponseFailed"));
                ResultValues[0].Result = false;
                slideResult.TextLine1Right.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideResult.TextLine1Right, slideResult, "Negative"));
                return;
            }

            // Non-zero codes for any other command only show the translated response text.
            WizardScenarios.WizardPopupViewModel.DeviceResponse =
                HartUniversal.Dtm.Commands.HartCommandExtensions.GetTranlatatedTextForResponseCode
                    (cmd, code);


        }

        private void Execute()
        {
            Execute(null);
        }

        /// <summary>
        /// Execute all requests and close popup.
        /// </summary>
        private void Execute(object arg)
        {

            // If Done is pressed while the result slide is not the current content, the list stays
            // empty and the popup closes without saving a result.
            var requestList = new FdtList<DtmRequestMessage>();

            if (slideResult == WizardScenarios.WizardPopupViewModel.MainPopupContent)
            {
                requestList.Add(new UpdateSilTestStatusRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
                {
                    TestName = Title,
                    TestStatus = ResultValues[0].Result == true,
                    ResultTable = GenerateResult()
                });
            }

            // Runs the collected requests and closes the popup in a single call.
            WizardScenarios.ExecuteAndClose(requestList);
        }
    }
}
