/*
 * Runs a three-slide wizard: a description page, a measurement page and a results page. Loading
 * the measurement page starts a chain of device requests. A backup request runs first. When it
 * reports ready, a fixed-current write follows, and when that succeeds, input is unlocked. The
 * user's reference value then triggers a read whose four temperatures are checked against the
 * reference. The shared ResultValues and _canGoNext state carries the outcome to the results page.
 * There, Done (or Close once a write was built) restores the device and, only from the results
 * page, records the test status.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CyraRel.HartDevice.Dtm.Gui.SilTest;
using CyraRel.HartDevice.Dtm.Shared;
using CyraRel.HartDevice.Dtm.Shared.SilTest;
using CyraRel.HartUniversal.Dtm;
using CyraRel.HartUniversal.Dtm.Commands;
using CyraRel.SharedLib.Dtm;
using CyraRel.SharedLib.Dtm.Gui.Controls.PopupControls;
using CyraRel.SharedLib.Dtm.PopupScenarios;
using Fdt;
using Fdt.Dtm;
using Fdt.Frame.AuditTrail;
using MmSoftware.DtmManager.Globalization;
using System.Globalization;
using MmSoftware.DtmManager.Gui.ViewModel;
using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;

namespace CyraRel.HartDevice.Dtm.Gui.PopupScenarios
{
    public class MptTemperatureTestPopup : WizardScenarioModel
    {
        /// <summary>
        /// Reference temperature as typed by the user, kept as text and parsed with cultureInfo
        /// each time it is used.
        /// </summary>
        private string _paramValue;

        /// <summary>
        /// Reference temperature parsed when the read is sent, used by the read response.
        /// </summary>
        private double _refValue;

        /// <summary>
        /// Reference temperature as typed when the read is sent, shown on the result slide.
        /// </summary>
        private string _refText;

        private StandardWriteParamPopup slideRead1Value;

        private ResultTablePopup slideResult;

        /// <summary>
        /// Fixed four-entry table; indexes 0 to 3 feed result rows 1 to 4 (T_PV, T_SV, T_TV, T_FV).
        /// Every pass/fail check reads all four entries.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ResultItem> ResultValues = new System.Collections.ObjectModel.ObservableCollection<ResultItem>
        {
            new ResultItem(),
            new ResultItem(),
            new ResultItem(),
            new ResultItem()
        };

        private CommandHandler<object> _executeCmd;

        private CommandHandler<object> _setCurrentDone;

        /// <summary>
        /// Bound two-way to the measurement text box. Setting it re-evaluates CanExecute, so the
        /// Set button tracks validity on every keystroke. Any assignment needs _executeCmd to exist
        /// already, and the constructor creates it only after the bindings.
        /// </summary>
        public string ParamValue
        {
            get => _paramValue;
            set { SetProperty(ref _paramValue, value); _executeCmd.RaiseCanExecuteChanged(); }
        }

        private double fontSize = 14;
        private CultureInfo cultureInfo;

        public MptTemperatureTestPopup(WizardScenarios wizardScenarios)
        {
            // Title is both the prefix of every translation token built here and the test name
            // sent in the status update.
            Title = "MptTemperatureTest";
            WizardScenarios = wizardScenarios;

            var dtmVM = WizardScenarios.GetDtmUiViewModel();
            cultureInfo = dtmVM.CurrentCulture;
            // A culture change clears the entered value through the setter. This disables the Set
            // button until a number is typed again in the new culture's format, which later
            // parsing uses.
            dtmVM.CurrentCultureChanged += (sender, e) =>
            {
                cultureInfo = dtmVM.CurrentCulture;
                WizardScenarios.WizardPopupViewModel.ReloadValuesAfterCultureChanged();
                ParamValue = "";
            };

            // Page de description du test
            var slide0 = new StandardPopup();
            slide0.TextLine1.TextWrapping = TextWrapping.Wrap;
            slide0.TextLine1.FontSize = fontSize;
            slide0.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide0.TextLine1, slide0, Title + "_DescToken"));

            slide0.TextLine2.FontSize = fontSize;
            slide0.TextLine2.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide0.TextLine1, slide0, Title + "_DescriptionL2"));

            // The first slide has no Previous button and its Next just advances.
            Slides.Add(new WizardSlide()
            {
                Slide = slide0,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                PreviousBtnVisible = Visibility.Collapsed,
                PreviousBtnEnabled = false,
                NextBtn = new CommandHandler<object>(wizardScenarios.GoToNext),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });

            // Page stop batch :
            slideRead1Value = new StandardWriteParamPopup();
            slideRead1Value.TextBlock.FontSize = fontSize;
            slideRead1Value.TextLine1.FontSize = fontSize;
            slideRead1Value.StepTitle.FontSize = fontSize;
            // The text box stays disabled until the fixed-current write (id 40) is acknowledged in
            // ExecutionResponseAction.
            slideRead1Value.TextBoxL1.IsEnabled = false;
            slideRead1Value.TextBlock.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideRead1Value.TextBlock, slideRead1Value, Title + "_MeasureRef"));
            slideRead1Value.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideRead1Value.TextLine1, slideRead1Value, "SetMeasuredTemp"));
            slideRead1Value.SetBtn.Visibility = Visibility.Visible;

            var binding = new System.Windows.Data.Binding("ParamValue");
            binding.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            binding.Source = this;
            slideRead1Value.TextBoxL1.SetBinding(TextBox.TextProperty, binding);
            // Loaded can fire again when the user returns to this slide, and each time it resets
            // the entry, Next and the Set button before restarting the backup chain. A measurement
            // from an earlier visit therefore cannot unlock Next.
            slideRead1Value.Loaded += (sender, e) =>
            {
                slideRead1Value.SetBtn.IsEnabled = false;
                ParamValue = "";
                _canGoNext = false;
                _setCurrentDone.RaiseCanExecuteChanged();
                PrepareDeviceBackup(null);
            };

            // The Set button reads temperatures only while CanExecute accepts ParamValue. Next on
            // this slide stays disabled until _canGoNext is set by a successful read.
            _executeCmd = new CommandHandler<object>(SetRefAndGetTemps, CanExecute);
            slideRead1Value.SetBtn.Command = _executeCmd;
            _setCurrentDone = new CommandHandler<object>(wizardScenarios.GoToNext, CanGoNext);

            Slides.Add(new WizardSlide
            {
                Slide = slideRead1Value,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                PreviousBtnVisible = Visibility.Visible,
                PreviousBtnEnabled = true,
                NextBtn = _setCurrentDone,
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });

            // Page resultats
            slideResult = new ResultTablePopup();
            slideResult.TextLine3Left.Visibility = slideResult.TextLine3Right.Visibility = slideResult.TextLine4Left.Visibility = slideResult.TextLine4Right.Visibility
                                                 = Visibility.Visible;

            // headers
            slideResult.TextTitleRight.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideResult.TextTitleRight, slideResult, "ValueReadFromDevice"));
            slideResult.TextLine1Left.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideResult.TextLine1Left, slideResult, Title + "_T_PV"));
            slideResult.TextLine2Left.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideResult.TextLine2Left, slideResult, Title + "_T_SV"));
            slideResult.TextLine3Left.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideResult.TextLine3Left, slideResult, Title + "_T_TV"));
            slideResult.TextLine4Left.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideResult.TextLine4Left, slideResult, Title + "_T_FV"));

            // Filled on load from ResultValues, which the read response has already written. Pass
            // text needs all four entries in tolerance, and any single failure gives the fail
            // text.
            slideResult.Loaded += (sender, e) =>
            {
                // Hides the window's close button so the only way out of the results page is Done,
                // which records the status.
                WizardScenarios.WizardPopupViewModel.CloseBtnVisible = Visibility.Hidden;
                slideResult.TextTitleLeft.Text = $"T ref={_refText}°C";
                slideResult.TextLine1Right.Text = ResultValues[0].Right;
                slideResult.TextLine2Right.Text = ResultValues[1].Right;
                slideResult.TextLine3Right.Text = ResultValues[2].Right;
                slideResult.TextLine4Right.Text = ResultValues[3].Right;
                if (ResultValues[0].Result && ResultValues[1].Result && ResultValues[2].Result && ResultValues[3].Result)
                    slideResult.TextBlock.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideResult.TextBlock, slideResult, Title + "_ResultSuccess"));
                else
                    slideResult.TextBlock.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideResult.TextBlock, slideResult, Title + "_ResultFail"));
            };
            // On the final slide Next is labelled Done and calls Execute, which restores the
            // device and closes the wizard. Previous is hidden.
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
        /// Builds the stored record from the texts currently shown on the results slide. It is only
        /// meaningful after that slide's Loaded handler has run, and Execute calls it only while
        /// the results slide is displayed.
        /// </summary>
        private SilTestResultModel GenerateResult()
        {
            var result = new SilTestResultModel()
            {
                TestName = WizardScenarios.WizardPopupViewModel.TranslateToken(new ResourceToken("", Title))
            };

            // Uses the same all-four rule as the results page, so the status matches the displayed
            // pass or fail text.
            var status = ResultValues[0].Result && ResultValues[1].Result && ResultValues[2].Result && ResultValues[3].Result
                ? "Positive" : "Negative";
            result.ResultStatus = WizardScenarios.WizardPopupViewModel.TranslateToken(new ResourceToken("", status));

            result.CommentTable.CommentHeader = slideResult.TextBlock.Text;
            // Row order is fixed: the reference header row first, then the four measurement rows
            // in index order.
            result.CommentTable.Rows.Add(new ResultRow() { ColumnLeft = slideResult.TextTitleLeft.Text, ColumnRight = slideResult.TextTitleRight.Text });
            result.CommentTable.Rows.Add(new ResultRow() { ColumnLeft = slideResult.TextLine1Left.Text, ColumnRight = slideResult.TextLine1Right.Text });
            result.CommentTable.Rows.Add(new ResultRow() { ColumnLeft = slideResult.TextLine2Left.Text, ColumnRight = slideResult.TextLine2Right.Text });
            result.CommentTable.Rows.Add(new ResultRow() { ColumnLeft = slideResult.TextLine3Left.Text, ColumnRight = slideResult.TextLine3Right.Text });
            result.CommentTable.Rows.Add(new ResultRow() { ColumnLeft = slideResult.TextLine4Left.Text, ColumnRight = slideResult.TextLine4Right.Text });
            return result;
        }

        /// <summary>
        /// First step of the chain. Its callback, ExecutionBackupResponseAction, decides whether
        /// the fixed-current write is sent. The progress text set here is cleared by that callback
        /// or by the command response.
        /// </summary>
        private void PrepareDeviceBackup(object obj)
        {
            WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Visible;
            WizardScenarios.WizardPopupViewModel.DeviceResponse = "Configuration in progress...";
            var list = new FdtList<DtmRequestMessage>();
            var request = new PrepBackupTempSilTestRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
            {
                CallbackAction = ExecutionBackupResponseAction,
                Dispatcher = Dispatcher.CurrentDispatcher
            };

            list.Add(request);

            WizardScenarios.Execute(list);
        }

        /// <summary>
        /// Sends the read whose response is handled under case 3 in ExecutionResponseAction. It
        /// carries no data. The reference value is parsed here and applied when the response arrives.
        /// </summary>
        private void SetRefAndGetTemps(object obj)
        {
            _refValue = Convert.ToDouble(ParamValue, cultureInfo);
            _refText = ParamValue;
            WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Visible;
            var list = new FdtList<DtmRequestMessage>();

            // lire valeur 
            var request = new ExecuteCommandRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
            {
                PageVM = WizardScenarios.WizardPopupViewModel,
                CommandId = 3,
                DisplayAlarm = false,
                CallbackAction = ExecutionResponseAction,
                Dispatcher = Dispatcher.CurrentDispatcher
            };
            list.Add(request);

            WizardScenarios.Execute(list);
        }

        /// <summary>
        /// Packs Value as a 4-byte float at offset 0 and appends a write request with that payload.
        /// The request is added to the caller's list, and sending is left to the caller.
        /// Convert.ToSingle throws if Value does not parse in cultureInfo. The one caller passes
        /// "4", which does.
        /// </summary>
        private void AddSetFloatRequest(FdtList<DtmRequestMessage> list, string Value, byte cmd)
        {
            WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Visible;

            var dataToSend = new byte[4];
            Conversion.SetFloat(Convert.ToSingle(Value, cultureInfo), dataToSend, 0);
            // From here on, closing the window runs Execute, so the device is restored even if the
            // user leaves before the results page.
            IsDirtyChangeCloseBtn();

            var request = new ExecuteCommandRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
            {
                PageVM = WizardScenarios.WizardPopupViewModel,
                CommandId = cmd,
                DisplayAlarm = false,
                CommunicationData = dataToSend,
                NewValue = Value,
                CallbackAction = ExecutionResponseAction,
                Dispatcher = Dispatcher.CurrentDispatcher
            };
            list.Add(request);
        }

        /// <summary>
        /// Second step of the chain, reached only when the backup reports ready. Its response (id
        /// 40) unlocks the measurement input.
        /// </summary>
        private void SetCurrentLoop(object arg)
        {
            var list = new FdtList<DtmRequestMessage>();
            AddSetFloatRequest(list, "4", 40);
            WizardScenarios.Execute(list);
        }

        private bool CanGoNext(object arg)
        {
            return _canGoNext;
        }
        /// <summary>
        /// Starts false and is reset to false on every load of the measurement slide. Only a
        /// successful response to command 3 sets it true.
        /// </summary>
        bool _canGoNext;

        /// <summary>
        /// Only checks that ParamValue is a valid float in the current culture. The tolerance
        /// comparison happens later, against the device readings.
        /// </summary>
        private bool CanExecute(object arg)
        {
            var toleranceOK = WizardScenarios.FloatValidation(ParamValue, cultureInfo);
            return toleranceOK;
        }

        /// <summary>
        /// Pass limit, compared with a strict less-than after rounding the difference to three
        /// decimals. With a reference of 25, a reading with a difference of 4.9994 rounds to 4.999
        /// and passes. A difference of 4.9996 rounds to 5.000 and fails.
        /// </summary>
        const double Tolerance = 5d;

        private void IsDirtyChangeCloseBtn()
        {
            WizardScenarios.WizardPopupViewModel.CloseBtnCommand = new CommandHandler(Execute, true);
        }

        /// <summary>
        /// Shared callback for both commands sent here. A code of 0 dispatches on the command id.
        /// Any other code, including null, only shows the translated response text. On that path
        /// ResultValues and _canGoNext are left unchanged.
        /// </summary>
        private void ExecutionResponseAction
            (int cmd,
            int? code,
            byte[] resposneBuffer)
        {
            WizardScenarios.WizardPopupViewModel.DeviceResponse = "";
            WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Collapsed;
            if (code == 0)
            {
                switch (cmd)
                {
                    case 3:

                        // The reference was parsed when the read was sent, with the culture in
                        // effect at that moment.
                        double refValue = _refValue;
				//T_PV
                        ResultValues[0].RightDouble = Conversion.GetFloat(resposneBuffer, 5);
                        ResultValues[0].Right = ResultValues[0].RightDouble.ToString("F3", cultureInfo) + "°C";
				//T_SV
                        ResultValues[1].RightDouble = Conversion.GetFloat(resposneBuffer, 10);
                        ResultValues[1].Right = ResultValues[1].RightDouble.ToString("F3", cultureInfo) + "°C";
				//T_TV
                        ResultValues[2].RightDouble = Conversion.GetFloat(resposneBuffer, 15);
                        ResultValues[2].Right = ResultValues[2].RightDouble.ToString("F3", cultureInfo) + "°C";
				//T_FV
                        ResultValues[3].RightDouble = Conversion.GetFloat(resposneBuffer, 20);
                        ResultValues[3].Right = ResultValues[3].RightDouble.ToString("F3", cultureInfo) + "°C";

                        ResultValues[0].Result = Math.Round(Math.Abs(refValue - ResultValues[0].RightDouble), 3) < Tolerance;
                        ResultValues[1].Result = Math.Round(Math.Abs(refValue - ResultValues[1].RightDouble), 3) < Tolerance;
                        ResultValues[2].Result = Math.Round(Math.Abs(refValue - ResultValues[2].RightDouble), 3) < Tolerance;
                        ResultValues[3].Result = Math.Round(Math.Abs(refValue - ResultValues[3].RightDouble), 3) < Tolerance;
                        // Next is enabled whether the readings passed or failed. Pass or fail is
                        // shown on the results page rather than blocking progress.
                        _canGoNext = true;
                        _setCurrentDone.RaiseCanExecuteChanged();
                        break;
                    // Acknowledgement of the fixed-current write. Only now can the user enter and
                    // submit a reference.
                    case 40:
                        slideRead1Value.SetBtn.IsEnabled = true;
                        slideRead1Value.TextBoxL1.IsEnabled = true;
                        break;
                }
            }
            else
            {
                WizardScenarios.WizardPopupViewModel.DeviceResponse = HartCommandExtensions.GetTranlatatedTextForResponseCode(cmd, code);
            }
        }
        /// <summary>
        /// When the backup is not ready, the chain stops here with the device message shown. The
        /// input stays disabled, and no fixed-current write is sent.
        /// </summary>
        private void ExecutionBackupResponseAction(bool isReady, string message)
        {
            WizardScenarios.WizardPopupViewModel.InProgress = Visibility.Collapsed;
            if (isReady)
            {
                SetCurrentLoop(null);
                WizardScenarios.WizardPopupViewModel.DeviceResponse = "";
            }
            else
            {
                WizardScenarios.WizardPopupViewModel.DeviceResponse = message;
            }
        }

        /// <summary>
        /// Parameterless overload so the non-generic CommandHandler set in IsDirtyChangeCloseBtn
        /// can call the same close logic.
        /// </summary>
        private void Execute()
        {
            Execute(null);
        }

        /// <summary>
        /// Builds the closing batch. A write of "0" to the fixed-current parameter goes first,
        /// followed by the backup restore request. Both are always added, whichever slide the
        /// wizard is closed from.
        /// </summary>
        private void Execute(object arg)
        {
            var list = new FdtList<DtmRequestMessage>();
            // restore batch
            var write = new WriteParametersRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId());
            write.ParameterChangeDesc.Add(new ParameterDescription(ParameterIds.FixedCurrentId, "0", null));
            list.Add(write);
            // old temp
            var request = new RestoreBackupTempSilTestRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId());
            list.Add(request);

            // table result
            if(slideResult == WizardScenarios.WizardPopupViewModel.MainPopupContent)
            {
                var update = new UpdateSilTestStatusRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
                {
                    TestName = Title,
                    TestStatus = ResultValues[0].Result && ResultValues[1].Result && ResultValues[2].Result && ResultValues[3].Result,
                    ResultTable = GenerateResult()
                };
                list.Add(update);
            }

            // Sends the batch and closes the wizard in one call. Nothing in this class runs after
            // it.
            WizardScenarios.ExecuteAndClose(list);
        }
    }
}
