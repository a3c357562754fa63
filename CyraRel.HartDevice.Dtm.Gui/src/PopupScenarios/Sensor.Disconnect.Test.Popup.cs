/*
 * Runs the sensor disconnect test as a three-slide wizard: an intro slide, a test slide and a
 * result slide. When the test slide loads, a HART command 145 request reads the sensor mode. Its
 * callback picks a wiring image and an ordered list of circuit numbers, shows one status row per
 * circuit, and enables Start. Start runs a background task that works through each circuit: it
 * polls the loop current with command 237 until it is above the limit, asks the technician to
 * disconnect the circuit, polls until the current falls below the limit, then asks for the circuit
 * to be reconnected. One response callback serves both commands through shared fields, and the
 * result slide summarizes the collected ResultValues, which Done reports before closing.
 */
using System;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.Gui.ViewModel;
using CyraRel.SharedLib.Dtm;
using CyraRel.SharedLib.Dtm.Gui.Controls.PopupControls;
using CyraRel.SharedLib.Dtm.PopupScenarios;
using Fdt;
using Fdt.Dtm;
using System.Globalization;
using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
using CyraRel.HartUniversal.Dtm.Commands;
using CyraRel.HartDevice.Dtm.Shared;
using CyraRel.HartDevice.Dtm.Gui.SilTest;
using System.Windows.Threading;
using System.Threading;
using System.Timers;

using CyraRel.HartDevice.Dtm.Configuration;
using CyraRel.HartDevice.Dtm.Shared.SilTest;
using CyraRel.HartDevice.Dtm.Shared.SensorDisconnect;
using DtmUiMessage = CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;

namespace CyraRel.HartDevice.Dtm.Gui.PopupScenarios
{
    /// <summary>
    /// SensorDisconnectTestPopup page.
    /// </summary> 
    public class SensorDisconnectTestPopup:WizardScenarioModel
    {

        /// <summary>
        /// Static, so every instance of the wizard shares it; DialogButton sets it, and as a
        /// manual-reset event it stays signaled until something resets it.
        /// </summary>
        private static System.Threading.ManualResetEvent mre = new System.Threading.ManualResetEvent(false);
        /// <summary>
        /// Image paths, one per wiring or thermocouple layout, relative to this file's folder in the
        /// GUI assembly's resources, where UpdateImagePath loads them from.
        /// </summary>
        private string _2wire = @"../OfflineUi/Pages/Images/2wire.png";
        private string _3wire = @"../OfflineUi/Pages/Images/3wire.png";
        private string _4wire = @"../OfflineUi/Pages/Images/4wire.png";
        private string _2x2wire = @"../OfflineUi/Pages/Images/2x2wire.png";
        private string _2x3wire = @"../OfflineUi/Pages/Images/2x3wire.png";
        private string _TC = @"../OfflineUi/Pages/Images/TC.png";
        private string _TCwithCJC = @"../OfflineUi/Pages/Images/TCwithCJC.png";
        private string _2xTC = @"../OfflineUi/Pages/Images/2xTC.png";
        private string _2xTCwithCJC = @"../OfflineUi/Pages/Images/2xTCwithCJC.png";
        /// <summary>
        /// Path of the image that UpdateImagePath chose for the current sensor layout.
        /// </summary>
        private string Schema = "";
        /// <summary>
        /// Circuit numbers to test, in order, as set by UpdateImagePath. It starts empty, so the
        /// test loop does nothing until the command 145 reply has arrived; each number from 1 to 5
        /// maps to one fixed status row.
        /// </summary>
        private IList<int> _connectionList;
        /// <summary>
        /// Task of the running test and its token source; the response callback also cancels this
        /// token when a current read fails.
        /// </summary>
        private System.Threading.Tasks.Task _testTask;
        private CancellationTokenSource _token;
        /// <summary>
        /// Timeout in milliseconds for each wait phase: WaitForDeviceReady and IsAlert each give up
        /// 12 seconds after they start.
        /// </summary>
        private readonly int _intervalTest = 12000;
        /// <summary>
        /// Loop current limit in mA: above it a circuit counts as connected, below it the
        /// transmitter counts as in alarm.
        /// </summary>
        private readonly float _currentLimit = 3.28f;
        /// <summary>
        /// Last current stored by the command 237 callback, shared between the worker thread and
        /// the callback.
        /// </summary>
        private float TempPvIret;
        /// <summary>
        /// Set by the polling loops just before sending a read, so a reply that comes back at once
        /// is not overwritten, and cleared by the callback once TempPvIret holds the reply.
        /// </summary>
        private volatile bool WaitOnPvIret;

        /// <summary>
        /// Initializes a new instance of the <see cref="SensorDisconnectTestPopup"/> class.
        /// </summary>
        /// <param name="wizardScenarios">The wizard scenarios.</param>
        public SensorDisconnectTestPopup(WizardScenarios wizardScenarios)
        {
            // The title also serves as the prefix of the translation keys, e.g.
            // SensorDisconnectTest_Description.
            this.Title = "SensorDisconnectTest";

            this.WizardScenarios = wizardScenarios;
            var dtmVM = this.WizardScenarios.GetDtmUiViewModel();

            // The culture is copied now and again on every culture change, so the texts follow the
            // frame's language.
            cultureInfo = dtmVM.CurrentCulture;
            _connectionList = new List<int>();

            dtmVM.CurrentCultureChanged += (sender, e) =>
            {
                // FDT Frame changed culture. Update Strings in current culture.
                cultureInfo = dtmVM.CurrentCulture;


                // Reload all translations in the current language so that strings update after culture change.
                this.WizardScenarios.WizardPopupViewModel.ReloadValuesAfterCultureChanged();
            }; // align to FDT Frame




            #region First Slide
            var topBlock = new StandardPopup();
            topBlock.TextLine1.TextWrapping = TextWrapping.Wrap;
            topBlock.TextLine1.FontSize = fontSize;
            topBlock.TextLine1.SetBinding(System.Windows.Controls.TextBlock.TextProperty, GenerateTranslationBindingSource(topBlock.TextLine1, topBlock, this.Title + "_Description"));

            // Intro slide: only Next is shown, and it always advances.
            this.Slides.Add(new WizardSlide() { Slide = topBlock, NextBtnVisible = Visibility.Visible, NextBtnEnabled = true, PreviousBtnVisible = Visibility.Collapsed, PreviousBtnEnabled = false, NextBtn = new CommandHandler<object>(wizardScenarios.GoToNext), PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true) });
            #endregion


            #region Sensor Disconnect Test info slide

            this.slide2 = new SensorTestPopup();
            slide2.TextBlock.TextWrapping = TextWrapping.Wrap;
            slide2.TextBlock.FontSize = fontSize;            
            // Each time the test slide loads, Next is locked again and the device is asked for its
            // sensor mode. Start stays disabled until that reply sets _canGoNext2.
            slide2.Loaded += (sender, e) =>
            {
                slide2.TextBlock.SetBinding(TextBlock.TextProperty, this.GenerateTranslationBindingSource(slide2.TextBlock, slide2, this.Title + "_ConnectInfo"));
                _canGoNext = false;
                _executeTestDone.RaiseCanExecuteChanged();
                _executeCmd1.RaiseCanExecuteChanged();
                 LoadDeviceSettings();
            };  

            _executeCmd1 = new CommandHandler<object>(StartTest, CanExecuteTest);
            slide2.StartButton.Command = _executeCmd1;


            _executeCmd2 = new CommandHandler<object>(DialogButton);
            slide2.InstructionButton.Command = _executeCmd2;

           
            _executeTestDone = new CommandHandler<object>(wizardScenarios.GoToNext, CanGoNext);
            this.Slides.Add(new WizardSlide() { Slide = slide2, NextBtnVisible = Visibility.Visible, NextBtnEnabled = true, PreviousBtnVisible = Visibility.Collapsed, PreviousBtnEnabled = false, NextBtn = _executeTestDone, PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true) });
            #endregion

            #region Sensor Disconnect Test Result slide
            this.slideResult = new SensorTestResultPopup();
            // On entering the result slide, Close is hidden and the overall result becomes the AND
            // of all circuit results; with no items it stays true. Each item fills one row, e.g.
            // circuit 3 at 3.1 mA fills row 3 with 3.100 in the frame's culture.
            slideResult.Loaded += (sender, e) =>
            {
                WizardScenarios.WizardPopupViewModel.CloseBtnVisible = Visibility.Hidden;
                CompletedResult = true;
                foreach (var item in ResultValues)
                {
                    CompletedResult &= item.Result;
                    UpdateResultStatus(Convert.ToInt16(item.LeftDouble), item.RightDouble.ToString("F3", wizardScenarios.WizardPopupViewModel.DtmUiViewModel.CurrentCulture), item.Result);
                }
                // The header key ends in Success or Failed, depending on the combined result.
                slideResult.TextBlock.SetBinding(TextBlock.TextProperty, this.GenerateTranslationBindingSource(slideResult.TextBlock, slideResult, this.Title + "_Result" + (CompletedResult ? "Success" : "Failed")));

            };
            #endregion
            // Done runs Execute, which reports the result and closes the wizard.
            this.Slides.Add(new WizardSlide() { Slide = slideResult, NextBtnVisible = Visibility.Visible, NextBtnEnabled = true, NextBtnContent = "Done", PreviousBtnVisible = Visibility.Hidden, PreviousBtnEnabled = true, NextBtn = new CommandHandler<object>(Execute), PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true) });
            
        }
        private void DialogButton(Object obj)//To close pop up window after click ok (e.g. disconnetced 2 wires)
        {
            // Sets the shared static event; as a manual-reset event it stays signaled for any
            // waiter until it is reset.
            mre.Set();
        }
        //For open new InputDialog window
        SensorUserDialog inputDialog = new SensorUserDialog();

        private CommandHandler<object> _executeTestDone;
        private double fontSize = 14;
        private System.Globalization.CultureInfo cultureInfo;
        /// <summary>
        /// Unlocks Next on the test slide: it is cleared each time the slide loads and set only
        /// when the test task finishes all circuits.
        /// </summary>
        private bool _canGoNext = false;
        private const double Tolerance = 5;

        
        private CommandHandler<object> _executeCmd1;
        private CommandHandler<object> _executeCmd2;
        /// <summary>
        /// Overall verdict, computed when the result slide loads and read by GenerateResult and
        /// Execute.
        /// </summary>
        private bool CompletedResult;
        /// <summary>
        /// Runs the test on a worker thread; all UI work goes back through the dispatcher captured
        /// here.
        /// </summary>
        private void StartTest(Object obj)
        {
            this.WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Visible;
            slide2.StartButton.IsEnabled = false;
            ResultValues.Clear();     
            // Commands are invoked on the UI thread, so this is the UI dispatcher that the worker
            // later marshals through.
            var guiDispatcher = Dispatcher.CurrentDispatcher; // get context object

            // A still-running earlier test is cancelled before a new token source replaces it.
            if (_testTask != null && _testTask.IsCompleted == false) _token.Cancel();
            _token = new CancellationTokenSource();

            _testTask = System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                foreach (int index in _connectionList)
                {
                    // A cancellation, e.g. after a failed current read, ends the task between
                    // circuits.
                    _token.Token.ThrowIfCancellationRequested();

                    UpdateSingleTestStatus(index, "Started", guiDispatcher);

                    // Phase 1: wait until the connected circuit draws more than the limit.
                    var IsConnected = WaitForDeviceReady(guiDispatcher);
                    
                    // Blocks until the technician closes the disconnect instruction.
                    DialogMessage(index, guiDispatcher, string.Format("DisconnectCircuit{0}", index));               
                    
                    float current;
                    // Phase 2: wait until the current drops below the limit; current receives the
                    // last reading either way.
                    var IsDisconnected = IsAlert(out current, guiDispatcher);
                    // A circuit passes only if the current was above the limit before
                    // disconnecting and below it after.
                    var result = IsConnected && IsDisconnected;
                    var testResult = result ? "Positive" : "Negative";

                    UpdateSingleTestStatus(index, testResult, guiDispatcher);
                    ResultValues.Add(new ResultItem { LeftDouble = index, RightDouble = current, Result = result });


                    // Reconnect instruction; the next circuit's WaitForDeviceReady then checks
                    // that the current is back above the limit.
                    DialogMessage(index, guiDispatcher, string.Format("ConnectCircuit{0}", index));
                    
                }

                // Next unlocks and the busy indicator hides only after every circuit has run.
                guiDispatcher.Invoke(() =>
                {
                    _executeTestDone.RaiseCanExecuteChanged();
                    _canGoNext = true;
                    _executeTestDone.RaiseCanExecuteChanged();
                    this.WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Collapsed;
                });
                
                
            }, _token.Token);

            // A test that a failed current read cancelled gives Start back, so it can be run again.
            _testTask.ContinueWith(task => guiDispatcher.Invoke(() => slide2.StartButton.IsEnabled = true), System.Threading.Tasks.TaskContinuationOptions.OnlyOnCanceled);
        }

        /// <summary>
        /// Shows the instruction for message as a modal dialog on the UI thread. Invoke is
        /// synchronous, so the calling worker waits until the dialog closes.
        /// </summary>
        private void DialogMessage(int index, Dispatcher guiDispatcher, string message)
        {    
            guiDispatcher.Invoke(() =>
            {

                // A new dialog is created for each message, because a closed WPF window cannot be
                // shown again.
                inputDialog = new SensorUserDialog();
                inputDialog.InstructionText.SetBinding(TextBlock.TextProperty, this.GenerateTranslationBindingSource(inputDialog.InstructionText, slide2, message));
                // Places the dialog at the test slide's top-left corner, in main window
                // coordinates.
                var point1 = slide2.TransformToAncestor(Application.Current.MainWindow)
                                          .Transform(new Point(0, 0));
                inputDialog.Top = point1.Y;
                inputDialog.Left = point1.X;
                // A cancellation raised while the worker waited throws here, before the dialog
                // opens.
                _token.Token.ThrowIfCancellationRequested();
                if (inputDialog.ShowDialog() == true) ;
            });
        }

       

        /// <summary>
        /// Polls the loop current with command 237 about once a second until a reading exceeds the
        /// limit (returns true) or 12 s pass (returns false). Each poll sets WaitOnPvIret, sends a
        /// request and spins until the callback clears the flag. A reading at or below the
        /// limit leads to another request. Example: readings of 3.0 then 4.0 mA return true on the
        /// second poll.
        /// </summary>
        private bool WaitForDeviceReady(Dispatcher guiDispatcher)
        {
            // The timer fires on a pool thread and only flips isTimeout, which both loops check.
            var timer = new System.Timers.Timer();
            bool isTimeout = false;
            timer.Interval = _intervalTest;
            timer.Elapsed += (_, __) => isTimeout = true;
            timer.Start();

            while (isTimeout == false)
            {
                System.Threading.Thread.Sleep(1000);

                FdtList<DtmRequestMessage> commandsToExecute = new FdtList<DtmRequestMessage>();

                DtmUiMessage.ExecuteCommandRequest execCommandRequest = new DtmUiMessage.ExecuteCommandRequest(this.WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
                {
                    PageVM = this.WizardScenarios.WizardPopupViewModel,
                    CommandId = (byte)HartCommand.MasterModeCmd237ReadMasterModeCurrent,
                    DisplayAlarm = false,
                    CallbackAction = ExecutionResponseAction,
                    Dispatcher = guiDispatcher
                };

                commandsToExecute.Add(execCommandRequest);
                WaitOnPvIret = true; //wait for response from server
                this.WizardScenarios.Execute(commandsToExecute);

                while(isTimeout==false)
                {
                    // Once the callback has stored a reading, a pending cancellation throws.
                    // Otherwise a reading above the limit ends the wait, and any other reading
                    // goes back to the outer loop for a new request.
                    if (WaitOnPvIret == false){
                        //restart after time limit or not
                        _token.Token.ThrowIfCancellationRequested();
                        if (TempPvIret > _currentLimit) return true;
                        break;
                    }                        
                }
            }
            // Timeout: no reading above the limit within 12 s.
            return false;
        }

        /// <summary>
        /// Waits for the opposite condition to WaitForDeviceReady: it polls until a reading falls
        /// below the limit and returns true with that reading in current. Example: 3.6 then 3.1 mA,
        /// where the first reading breaks out and resends, and the second returns true with 3.1.
        /// </summary>
        private bool IsAlert(out float current, Dispatcher guiDispatcher)
        {
            var timer = new System.Timers.Timer();
            bool isTimeout = false;
            timer.Interval = _intervalTest;
            timer.Elapsed += (_, __) => isTimeout = true;
            timer.Start();

            while (isTimeout == false)
            {
                System.Threading.Thread.Sleep(1000);

                FdtList<DtmRequestMessage> commandsToExecute = new FdtList<DtmRequestMessage>();

                DtmUiMessage.ExecuteCommandRequest execCommandRequest = new DtmUiMessage.ExecuteCommandRequest(this.WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
                {
                    PageVM = this.WizardScenarios.WizardPopupViewModel,
                    CommandId = (byte)HartCommand.MasterModeCmd237ReadMasterModeCurrent,
                    DisplayAlarm = false,
                    CallbackAction = ExecutionResponseAction,
                    Dispatcher = guiDispatcher
                };

                commandsToExecute.Add(execCommandRequest);
                WaitOnPvIret = true; //wait for response from server
                this.WizardScenarios.Execute(commandsToExecute);

                while (isTimeout == false)
                {
                    // Cancellation is checked on every spin, so a failed read, which cancels the
                    // token without clearing WaitOnPvIret, ends the wait at once.
                    _token.Token.ThrowIfCancellationRequested();
                    if (WaitOnPvIret == false)
                    {
                        //restart after time limit or not
                        if (TempPvIret < _currentLimit)
                        {
                            current = TempPvIret;
                            return true;
                        }
                        break;
                    }
                }
            }
            // Timeout: returns false with the last stored reading, which may come from an earlier
            // poll or phase.
            current = TempPvIret;
            return false;
        }

        /// <summary>
        /// Writes a translated status key (Started, Positive or Negative) into the right-hand cell
        /// of the test slide row for circuit index; circuit 1 uses TextLine0. Any other index, such
        /// as -1, changes nothing.
        /// </summary>
        private void UpdateSingleTestStatus(int index, string msg, Dispatcher guiDispatcher)
        {
            guiDispatcher.Invoke(() =>
            {
                
                switch (index)
                {
                    case 1: slide2.TextLine0Right.SetBinding(TextBlock.TextProperty, this.GenerateTranslationBindingSource(slide2.TextLine0Right, slide2, msg)); break;
                    case 2: slide2.TextLine1Right.SetBinding(TextBlock.TextProperty, this.GenerateTranslationBindingSource(slide2.TextLine1Right, slide2, msg)); break;
                    case 3: slide2.TextLine2Right.SetBinding(TextBlock.TextProperty, this.GenerateTranslationBindingSource(slide2.TextLine2Right, slide2, msg)); break;
                    case 4: slide2.TextLine3Right.SetBinding(TextBlock.TextProperty, this.GenerateTranslationBindingSource(slide2.TextLine3Right, slide2, msg)); break;
                    case 5: slide2.TextLine4Right.SetBinding(TextBlock.TextProperty, this.GenerateTranslationBindingSource(slide2.TextLine4Right, slide2, msg)); break;
                    default: break;
                }
            });
        }

        /// <summary>
        /// Fills the result slide row for circuit index: the translated circuit name on the left,
        /// the formatted current in the center and the translated verdict on the right. Row 1 is
        /// the default, so index 1 and any index outside 2 to 5 write into row 1.
        /// </summary>
        private void UpdateResultStatus(int index, string value, bool result)
        {
            string testResult = (result) ? "Positive" : "Negative";
            
            TextBlock left, center, right;
            left = slideResult.TextLine1Left;
            center = slideResult.TextLine1Center;
            right = slideResult.TextLine1Right;
            var resultName = string.Format("SensorCircuit{0}", index);
            switch (index)
            {
                case 2:
                    left = slideResult.TextLine2Left;
                    center = slideResult.TextLine2Center;
                    right = slideResult.TextLine2Right;
                    break;
                case 3:
                    left = slideResult.TextLine3Left;
                    center = slideResult.TextLine3Center;
                    right = slideResult.TextLine3Right;
                    break;
                case 4:
                    left = slideResult.TextLine4Left;
                    center = slideResult.TextLine4Center;
                    right = slideResult.TextLine4Right;
                    break;
                case 5:
                    left = slideResult.TextLine5Left;
                    center = slideResult.TextLine5Center;
                    right = slideResult.TextLine5Right;
                    break;
                default:
                    break;
            }
            left.Visibility = Visibility.Visible;
            left.SetBinding(TextBlock.TextProperty, this.GenerateTranslationBindingSource(left, slideResult, resultName));
            center.Visibility = Visibility.Visible;
            center.Text = value;
            right.Visibility = Visibility.Visible;
            right.SetBinding(TextBlock.TextProperty, this.GenerateTranslationBindingSource(right, slideResult, testResult));
        }

      
        private SensorTestPopup slide2;
        private SensorTestResultPopup slideResult;
        /// <summary>
        /// One entry per tested circuit: LeftDouble is the circuit number, RightDouble the current
        /// and Result the verdict. StartTest clears the seed item before the first run.
        /// </summary>
        private ObservableCollection<ResultItem> ResultValues = new ObservableCollection<ResultItem>() { new ResultItem() };


        /// <summary>
        /// Builds the report table: the translated test name and overall verdict, the result slide
        /// text as header, and one row per circuit. It reads slideResult.TextBlock, so it depends
        /// on the result slide having loaded. Example: circuit 3 at 3.1 mA gives "Conn 3(3.100
        /// mA):" in an English culture, with a decimal comma in cultures that use one.
        /// </summary>
        private SilTestResultModel GenerateResult()
        {
            SilTestResultModel result = new SilTestResultModel();
            result.TestName = this.WizardScenarios.WizardPopupViewModel.TranslateToken(new ResourceToken("", Title));

            string testResult = (CompletedResult) ? "Positive" : "Negative";
            result.ResultStatus = this.WizardScenarios.WizardPopupViewModel.TranslateToken(new ResourceToken("", testResult));
            result.CommentTable.CommentHeader = slideResult.TextBlock.Text;

            foreach (var item in ResultValues)
            {
                result.CommentTable.Rows.Add(new ResultRow()
                {
                    ColumnLeft = string.Format("Conn {0}({1} mA):", Convert.ToInt16(item.LeftDouble), item.RightDouble.ToString("F3", this.WizardScenarios.WizardPopupViewModel.DtmUiViewModel.CurrentCulture)),
                    ColumnRight = this.WizardScenarios.WizardPopupViewModel.TranslateToken(new ResourceToken("", (item.Result) ? "Positive" : "Negative"))
                });              
            }
            return result;
        }


        /// <summary>
        /// Sends command 145 to read the sensor mode and shows the busy indicator.
        /// ExecutionResponseAction handles the reply asynchronously, hides the indicator and sets
        /// up the circuits.
        /// </summary>
        private void LoadDeviceSettings()
        {
            this.WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Visible;

            FdtList<DtmRequestMessage> commandsToExecute = new FdtList<DtmRequestMessage>();

            DtmUiMessage.ExecuteCommandRequest execCommandRequest = new DtmUiMessage.ExecuteCommandRequest(this.WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
            {
                PageVM = this.WizardScenarios.WizardPopupViewModel,
                CommandId = (byte)HartCommand.default_Command145_TranduserSensorModes,
                DisplayAlarm = false,
                CallbackAction = ExecutionResponseAction,
                Dispatcher = Dispatcher.CurrentDispatcher
            };

            commandsToExecute.Add(execCommandRequest);
            this.WizardScenarios.Execute(commandsToExecute);
        }


        private bool CanGoNext(object arg)
        {
            return _canGoNext;
        }

        /// <summary>
        /// Set once the sensor mode reply has filled the circuit list; CanExecuteTest reads it to
        /// enable Start.
        /// </summary>
        private bool _canGoNext2;
        /// <summary>
        /// Single callback for both commands this page sends. It first clears the device message
        /// and the busy indicator, then on code 0 handles the reply by command. On any other code
        /// it shows the translated response text and, for a failed current read, cancels the
        /// running test.
        /// </summary>
        private void ExecutionResponseAction(int cmd, int? code, byte[] resposneBuffer)
        {
            this.WizardScenarios.WizardPopupViewModel.DeviceResponse = "";
            this.WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Collapsed;
            if (code == 0)
            {
                switch(cmd)
                {
                    case (byte)HartCommand.default_Command145_TranduserSensorModes:
                        // The first byte selects the table in UpdateImagePath: either of the two
                        // listed values selects the SensorConnection table (0), and anything else
                        // selects the cjcType table (1). Bytes 1 and 2 are passed on as those
                        // codes.
                        int selectedName = (resposneBuffer[0] == 0x80 || resposneBuffer[0] == 0x81) ? 0 : 1;
                        UpdateImagePath(selectedName, resposneBuffer[1], resposneBuffer[2]);
                        DisplayCircuits();
                        // Start can only be pressed from here on, because the circuit list is now
                        // known.
                        _canGoNext2 = true;
                        _executeCmd1.RaiseCanExecuteChanged(); 
                        break;

                    case (byte)HartCommand.MasterModeCmd237ReadMasterModeCurrent:
                        // Stores the current as a float read at offset 2 of the reply. The flag is
                        // cleared afterwards, which releases the waiting polling loop, so this
                        // order matters.
                        TempPvIret = Conversion.GetFloat(resposneBuffer, 2);      
                        WaitOnPvIret = false;//get response from server then complete to wait
                        // The test is still running, so the busy indicator hidden above is shown
                        // again.
                        this.WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Visible;
                        break;
                }
            }
            else
            {
                // Cancelling makes the worker throw at its next cancellation check, which ends the
                // test.
                if (cmd == (byte)HartCommand.MasterModeCmd237ReadMasterModeCurrent)
                    _token.Cancel();
                this.WizardScenarios.WizardPopupViewModel.DeviceResponse = HartCommandExtensions.GetTranlatatedTextForResponseCode(cmd, code);
            }
        }

        private bool CanExecuteTest(object arg)
        {
            return _canGoNext2;
        }

        private void Execute()
        {
            Execute(null);
        }

        /// <summary>
        /// Done handler: when the result slide is showing, it queues a status update with the
        /// overall verdict and the report table. ExecuteAndClose then runs the queue, empty or not,
        /// and closes the wizard.
        /// </summary>
        private void Execute(Object arg)
        {
            FdtList<DtmRequestMessage> commandsToExecute = new FdtList<DtmRequestMessage>();

            if (this.slideResult == this.WizardScenarios.WizardPopupViewModel.MainPopupContent)
            {
                DtmUiMessage.UpdateSilTestStatusRequest request = new DtmUiMessage.UpdateSilTestStatusRequest(this.WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
                {
                    TestName = this.Title,
                    TestStatus = this.CompletedResult,
                    ResultTable = GenerateResult()
                };
                commandsToExecute.Add(request);
            }
            this.WizardScenarios.ExecuteAndClose(commandsToExecute);

        }
        

        #region Update Image
        /// <summary>
        /// Chooses the wiring image and the ordered circuit list. selectedName 0 uses
        /// SensorConnection codes 0 to 4, and any other value uses cjcType codes 0 to 7. Example:
        /// SensorConnection 1 gives the 3-wire image and circuits 1, 2, 3. Unknown codes give the
        /// list { -1 }, for which DisplayCircuits and UpdateSingleTestStatus show nothing.
        /// </summary>
        private void UpdateImagePath(int selectedName, int SensorConnection, int cjcType)
        {
            
            if(selectedName == 0){ 
                switch(SensorConnection)
                {
                    case 0:
                        this.Schema = this._2wire;
                        // Circuit numbers need not be consecutive, because each maps to a fixed
                        // row; the 2-wire layout uses rows 1 and 3.
                        this._connectionList = new int[] { 1, 3 };
                        break;
                    case 1:
                        this.Schema = this._3wire;
                        this._connectionList = new int[] { 1, 2, 3 };
                        break;
                    case 2:
                        this.Schema = this._4wire;
                        this._connectionList = new int[] { 1, 2, 3, 4 };
                        break;
                    case 3:
                        this.Schema = this._2x2wire;
                        this._connectionList = new int[] { 1, 3, 5 };
                        break;
                    case 4:
                        this.Schema = this._2x3wire;
                        this._connectionList = new int[] { 1, 2, 3, 4, 5 };
                        break;
                    default:
                        this.Schema = "";
                        this._connectionList = new int[] { -1 };
                        break;                        
                }
            }
            else{
                switch (cjcType)
                {
                    case 0: case 1: case 2:
                        this.Schema = this._TC;
                        this._connectionList = new int[] { 1, 2 };
                        break;
                    case 6: 
                        this.Schema = this._TCwithCJC;
                        this._connectionList = new int[] { 1, 2, 3};
                        break;
                    case 3: case 4: case 5:
                        this.Schema = this._2xTC;
                        this._connectionList = new int[] { 1, 2, 4, 5 };
                        break;
                    case 7: 
                        this.Schema = this._2xTCwithCJC;
                        this._connectionList = new int[] { 1, 2, 3, 4, 5 };
                        break;
                    default:
                        this.Schema = "";
                        this._connectionList = new int[] { -1 };
                        break;
                }
            }

            // Loads the chosen image into the test slide; BeginInit and EndInit bracket the
            // setting of UriSource.
            BitmapImage bitmapimage = new BitmapImage();
            bitmapimage.BeginInit();
            bitmapimage.UriSource = new Uri(new Uri("pack://application:,,,/CyraRel.HartDevice.Dtm.Gui;component/src/PopupScenarios/"), this.Schema);
            bitmapimage.EndInit();
            slide2.Picture.Source = bitmapimage;
            
        }

        /// <summary>
        /// Shows the label and status cells of the test slide row for each circuit in the list;
        /// circuit n uses TextLine(n-1). Numbers outside 1 to 5 match no case.
        /// </summary>
        private void DisplayCircuits()
        {
            foreach (var index in _connectionList)
            {
                switch (index)
                {
                    case 1: 
                        slide2.TextLine0Left.Visibility = Visibility.Visible; 
                        slide2.TextLine0Right.Visibility = Visibility.Visible; 
                        break;
                    case 2: 
                        slide2.TextLine1Left.Visibility = Visibility.Visible;
                        slide2.TextLine1Right.Visibility = Visibility.Visible;
                        break;
                    case 3:
                        slide2.TextLine2Left.Visibility = Visibility.Visible;
                        slide2.TextLine2Right.Visibility = Visibility.Visible;
                        break;
                    case 4: 
                        slide2.TextLine3Left.Visibility = Visibility.Visible;
                        slide2.TextLine3Right.Visibility = Visibility.Visible;
                        break;
                    case 5: 
                        slide2.TextLine4Left.Visibility = Visibility.Visible;
                        slide2.TextLine4Right.Visibility = Visibility.Visible;
                        break;
                }
            }
        }

        #endregion

    }


}
