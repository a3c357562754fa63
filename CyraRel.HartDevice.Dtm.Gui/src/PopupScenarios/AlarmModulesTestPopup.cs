/*
 * Runs a three-slide wizard that puts the instrument's alarm modules into a timed test loop,
 * checks that the device is reachable afterwards and stores a pass or fail record. The constructor
 * uses the device CPU revision to pick the HART command and payload, then builds a description
 * slide, an execution slide and a result slide. Loading the execution slide sends the looped
 * command and keeps Next disabled until the shared response callback sees the loop end and decides
 * the outcome. Loading the result slide sends command 1 as a connection check. Done writes a
 * record built from the result slide's visible texts and then closes the wizard.
 */
using System;
using System.Globalization;
using CyraRel.HartDevice.Dtm.Gui.OnlineUi;
using CyraRel.HartDevice.Dtm.Gui.SilTest;
using CyraRel.HartDevice.Dtm.Shared;
using CyraRel.HartDevice.Dtm.Shared.SilTest;
using DtmUiMessage = CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
using CyraRel.HartUniversal.Dtm.Commands;
using CyraRel.SharedLib.Dtm;
using CyraRel.SharedLib.Dtm.Gui.Controls.PopupControls;
using CyraRel.SharedLib.Dtm.PopupScenarios;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.Globalization;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Threading;
using static CyraRel.HartDevice.Dtm.Shared.Constants;

// ReSharper disable once CheckNamespace
namespace CyraRel.HartDevice.Dtm.Gui.PopupScenarios
{
    /// <summary>
    /// Wizard scenario whose slides are added to Slides in display order. One response callback
    /// serves both the loop command and the connection check and tells them apart by command
    /// number.
    /// </summary>
    public class AlarmModulesTestPopup : WizardScenarioModel
    {
        /// <summary>
        /// These are fields because the response callback rewrites their texts after the slides are
        /// built.
        /// </summary>
        private StandardPopup slide2;
        private ResultTablePopup slideResult;
        /// <summary>
        /// Always holds exactly one item, and every read and write uses index 0. Its Result is the
        /// pass/fail outcome that Done reports.
        /// </summary>
        private ObservableCollection<ResultItem> ResultValues = new ObservableCollection<ResultItem> { new ResultItem() };
        /// <summary>
        /// Next command of the execution slide. Its CanExecute reads _canGoNext, so every change to
        /// that flag must be followed by RaiseCanExecuteChanged or the button keeps its old state.
        /// </summary>
        private CommandHandler<object> _executeTestDone;
        private double fontSize = 14;
        private CultureInfo cultureInfo;
        private bool _canGoNext;
        private const double Tolerance = 5.0;
        /// <summary>
        /// Set once in the constructor from the device CPU revision. It supplies the step 1 text
        /// token, the command number and its payload.
        /// </summary>
        private RevDifferencesAlarmsTest RevisionDifferences;


        public AlarmModulesTestPopup(WizardScenarios wizardScenarios)

        {
            { // Slide1
                Title = "AlarmModulesTest";
                WizardScenarios = wizardScenarios;

                var dtmVM = WizardScenarios.GetDtmUiViewModel();
                cultureInfo = dtmVM.CurrentCulture;
                // Keeps the cached culture current and asks the popup to reload its displayed
                // values when the user switches language.
                dtmVM.CurrentCultureChanged += (sender, e) =>
                {
                    cultureInfo = dtmVM.CurrentCulture;
                    WizardScenarios.WizardPopupViewModel.ReloadValuesAfterCultureChanged();
                };

                var ui = dtmVM as OnlineParameterUiViewModel;
                // The revision decides whether command 201 or 252 is sent, so it must be resolved
                // before any slide is built.
                RevisionDifferences = new RevDifferencesAlarmsTest(ui.DeviceCpuRevision, Title);

                var slide1 = new StandardPopup();
                slide1.TextLine1.TextWrapping = TextWrapping.Wrap;

                slide1.TextLine1.FontSize = fontSize;
                slide1.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide1.TextLine1, slide1, RevisionDifferences.Step1DescToken));

                // The first slide only explains the test; Previous is collapsed because no slide
                // comes before it.
                Slides.Add(new WizardSlide()
                {
                    Slide = slide1,
                    NextBtnVisible = Visibility.Visible,
                    NextBtnEnabled = true,
                    PreviousBtnVisible = Visibility.Collapsed,
                    PreviousBtnEnabled = false,
                    NextBtn = new CommandHandler<object>(wizardScenarios.GoToNext),
                    PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, canExecute: true)
                });
            } // end Slide1

            { // Slide2
                slide2 = new StandardPopup();
                slide2.TextLine1.TextWrapping = TextWrapping.Wrap;


                slide2.TextLine1.FontSize = fontSize;
                // Runs every time the slide is shown. Stepping back and forward again therefore
                // resends the loop command and disables Next until a new loop response arrives.
                slide2.Loaded += (sender, e) =>
                {
                    slide2.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(
                      slide2.TextLine1, slide2, Title + "_Executing"));
                    _canGoNext = false;
                    ResultValues[0].Result = false;
                    _executeTestDone.RaiseCanExecuteChanged();
                    WriteToDacForSpecificAmountOfTime();
                };

                // Created after the Loaded handler is attached but before that handler can run.
                // The handler reads the field when it runs, so it sees this instance.
                _executeTestDone = new CommandHandler<object>(wizardScenarios.GoToNext, CanGoNext);

                Slides.Add(new WizardSlide()
                {
                    Slide = slide2,
                    NextBtnVisible = Visibility.Visible,
                    NextBtnEnabled = true,
                    PreviousBtnVisible = Visibility.Visible,
                    PreviousBtnEnabled = true,
                    NextBtn = _executeTestDone,
                    PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, canExecute: true)
                });
            }// end Slide2

            { // SlideResult
                slideResult = new ResultTablePopup();
                slideResult.TextLine2Left.Visibility = Visibility.Collapsed;
                slideResult.TextLine2Right.Visibility = Visibility.Collapsed;

                // bind to my language
                slideResult.TextTitleRight.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(
                    slideResult.TextTitleRight, slideResult, "Status"));

                slideResult.TextTitleLeft.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(
                     slideResult.TextTitleLeft, slideResult, "Test"));

                slideResult.TextLine1Left.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(
                    slideResult.TextLine1Left, slideResult, Title + "_endlessLoop"));

                // On each load the close button is hidden, so the wizard can only be left through
                // Done, which saves the result.
                slideResult.Loaded += (sender, e) =>
                {
                    WizardScenarios.WizardPopupViewModel.CloseBtnVisible = Visibility.Hidden;

                    slideResult.TextBlock.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(
                    slideResult.TextBlock, slideResult, Title + "_ResponseWaiting"));
                    // The check is sent asynchronously. Its callback later replaces the waiting
                    // text with a correct or a failed message.
                    ConnectionBackTest();

                    // The status cell gets the positive or negative token chosen from Result as it
                    // stands at the moment the slide loads; a failed check sets it to negative.
                    slideResult.TextLine1Right.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(
                     slideResult.TextLine1Left, slideResult, ResultValues[0].Result ? SilTestConstants.PositiveToken : SilTestConstants.NegativeToken));
                };
            }
            // Done runs Execute, which saves the result and closes the wizard. Previous is hidden
            // so the test cannot be rerun from here.
            Slides.Add(new WizardSlide() // has to be added at the end because of results etc...
            {
                Slide = slideResult,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                NextBtnContent = "Done",
                PreviousBtnVisible = Visibility.Hidden,
                PreviousBtnEnabled = true,
                NextBtn = new CommandHandler<object>(Execute),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, canExecute: true)
            });
        }

        /// <summary>
        /// Builds the stored record from what the result slide currently shows: the translated test
        /// name and status, the slide's message as comment header, and its single test/status row.
        /// It must only run after that slide has loaded and set those texts.
        /// </summary>
        private SilTestResultModel GenerateResult()
        {
            var silTestResult = new SilTestResultModel();
            silTestResult.TestName = WizardScenarios.WizardPopupViewModel.TranslateToken(new ResourceToken("", Title));
            var statusToken = ResultValues[0].Result ? SilTestConstants.PositiveToken : SilTestConstants.NegativeToken;
            silTestResult.ResultStatus = WizardScenarios.WizardPopupViewModel.TranslateToken(new ResourceToken("", statusToken));
            silTestResult.CommentTable.CommentHeader = slideResult.TextBlock.Text;
            silTestResult.CommentTable.Rows.Add(new ResultRow()
            {
                ColumnLeft = slideResult.TextLine1Left.Text,
                ColumnRight = slideResult.TextLine1Right.Text
            });
            return silTestResult;
        }

        private void WriteToDacForSpecificAmountOfTime()
        {
            // Shows the busy indicator; ExecutionResponseAction hides it again on any response.
            WizardScenarios.WizardPopupViewModel.InProgress = System.Windows.Visibility.Visible;
            var commands = new FdtList<DtmRequestMessage>();

            // A single request repeats the revision's command with ExecuteInMilisecondsLoop set to
            // 5000. The current thread's dispatcher is passed along with the callback, which
            // updates WPF controls owned by that thread.
            commands.Add(new DtmUiMessage.ExecuteCommandRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
            {
                PageVM = WizardScenarios.WizardPopupViewModel as PageViewModel,
                CommandId = RevisionDifferences.HartCommand,
                CommunicationData = RevisionDifferences.CommandData,
                DisplayAlarm = false,
                CallbackAction = ExecutionResponseAction,
                Dispatcher = Dispatcher.CurrentDispatcher,
                ExecuteInMilisecondsLoop = 5000
            });

            // execute async commands
            WizardScenarios.Execute(commands);
        }

        private void ConnectionBackTest()
        {
            WizardScenarios.WizardPopupViewModel.InProgress = System.Windows.Visibility.Visible;
            var commands = new FdtList<DtmRequestMessage>();

            // Command 1 is sent without payload. A reply with code 0 counts as the device being
            // reachable again.
            commands.Add(new DtmUiMessage.ExecuteCommandRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
            {
                PageVM = WizardScenarios.WizardPopupViewModel as PageViewModel,
                CommandId = 1,
                DisplayAlarm = false,
                CallbackAction = ExecutionResponseAction,
                Dispatcher = Dispatcher.CurrentDispatcher

            });
            // execute async commands
            WizardScenarios.Execute(commands);
        }

        /// <summary>
        /// Gate for the execution slide's Next button; it stays false while the loop runs.
        /// </summary>
        private bool CanGoNext(object arg)
        {
            return _canGoNext;
        }

        /// <summary>
        /// Handles replies to the loop command (201 or 252) and to the connection check (command
        /// 1). Code 0 means a normal reply, and any other value, including null, goes to the else
        /// branch.
        /// </summary>
        private void ExecutionResponseAction(int cmd, int? code, byte[] resposneBuffer)
        {
            WizardScenarios.WizardPopupViewModel.DeviceResponse = "";
            WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Collapsed;

            if (code == 0)
            {
                switch (cmd)
                {
                    case 1: // connection back
                        slideResult.TextBlock.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(
                     slideResult.TextBlock, slideResult, Title + "_ResponseCorrect"));
                        break;
                    // loop ended with a regular response
                    case 201:
                    case 252:
                        // A normal reply to the loop command counts as a failed test. Next is
                        // still enabled so the user can reach the result slide.
                        ResultValues[0].Result = false;
                        _canGoNext = true;
                        _executeTestDone.RaiseCanExecuteChanged();

                        slide2.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide2.TextLine1, slide2, Title + "_EndStatus"));
                        break;
                }
            }
            else // != 0
            {
                // Any non-zero or null code on the loop command ends the wait: every branch below
                // enables Next and shows the end text.
                if (cmd == 201 || cmd == 252) // after loop closed return
                {
                    _canGoNext = true;
                    _executeTestDone.RaiseCanExecuteChanged();

                    slide2.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide2.TextLine1, slide2, Title + "_EndStatus"));

                    // Only -1 or a missing code counts as a pass. For example, a code of 5 leaves
                    // Result unchanged and shows the translated text for response code 5.
                    if (code == -1 || code == null)
                    {
                        // test ok

                        ResultValues[0].Result = true;
                    }
                    else if (code == -2) // Command not implemented
                    {
                        // A code of -2 is shown with the text of response code 64 (command not
                        // implemented), and Result is left unchanged here too.
                        WizardScenarios.WizardPopupViewModel.DeviceResponse = HartCommandExtensions.GetTranlatatedTextForResponseCode(cmd, 64);
                    }
                    else
                    {
                        // Simple test failed the error is in hart result code 
                        WizardScenarios.WizardPopupViewModel.DeviceResponse = HartCommandExtensions.GetTranlatatedTextForResponseCode(cmd, code);
                    }
                }
                else if (cmd == 1)
                {
                    // Error in connection test
                    slideResult.TextBlock.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(
                     slideResult.TextBlock, slideResult, Title + "_ResponseFailed"));

                    // A failed connection check overrides a pass that was recorded during the
                    // loop, in the status and in the row's status cell.
                    ResultValues[0].Result = false;
                    slideResult.TextLine1Right.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(
                     slideResult.TextLine1Right, slideResult, SilTestConstants.NegativeToken));
                }
                else
                {
                    // Device error / exception 
                    WizardScenarios.WizardPopupViewModel.DeviceResponse = HartCommandExtensions.GetTranlatatedTextForResponseCode(cmd, code);
                }
            }
        }

        /// <summary>
        /// Parameterless form that only delegates with a null argument.
        /// </summary>
        private void Execute()
        {
            Execute(null);
        }

        private void Execute(object arg)
        {
            // just update test result
            var commands = new FdtList<DtmRequestMessage>();

            // The status record is queued only when Done is pressed on the result slide. Otherwise
            // the list stays empty and ExecuteAndClose just closes the wizard.
            if (slideResult == WizardScenarios.WizardPopupViewModel.MainPopupContent) // just write the value to the device
            {
                commands.Add(new DtmUiMessage.UpdateSilTestStatusRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
                {
                    TestName = Title,
                    TestStatus = ResultValues[0].Result,
                    ResultTable = GenerateResult()
                });
            }

            // execute command requests
            WizardScenarios.ExecuteAndClose(commands);
        }
    }

    #region RevDifferences
    /// <summary>
    /// Maps the device CPU revision to the command number, payload and description token used by
    /// the test.
    /// </summary>
    internal class RevDifferencesAlarmsTest
    {
        public string Step1DescToken;
        public byte HartCommand;
        public byte[] CommandData;

        public RevDifferencesAlarmsTest(Revision revision,string title)
        {
            // Six-byte payload shared by revision 21 and by revision 22 or higher.
            byte[] set = { 0x00, 0xFF, 0x00, 0xFF, 0x00, 0x00 };
            // This check comes first, so any revision from 22 up uses the v22 description and
            // never reaches the revision 21 branch.
            if(revision.EquelOrHiger(Constants.Revision22))
            {
                HartCommand = 201;
                CommandData = set;
                Step1DescToken = title + "_Description_v22";
                return;
            }
            if (revision.Equals(Constants.Revision21))
            {
                HartCommand = 201;
                CommandData = set;
                Step1DescToken = title + "_Description";
                return;
            }

            // Every other revision sends command 252 with a two-byte payload. 0xFFFF gives the
            // bytes FF FF, which stay FF FF after the byte swap.
            HartCommand = 252;
              ushort code = 0xffff;
            CommandData = Conversion.SwapBytes(BitConverter.GetBytes(code));
            Step1DescToken = title + "_Description";
        }
    }
    #endregion

}
