/*
 * Runs a two-slide wizard whose second slide takes an old and a new protection code in two text
 * boxes bound two-way to EnterOldCode and EnterNewCode. Each keystroke passes the hex input filter
 * and then the property setter. The setter stores the validated value and makes the Execute
 * command recheck whether it is enabled. Running Execute parses both hyphen-separated strings into
 * four bytes each, packs them old-then-new into one eight-byte payload and hands it to
 * WizardScenarios in a single request.
 */
using CyraRel.HartDevice.Dtm.Shared;
using DtmUiMessage = CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
using CyraRel.SharedLib.Dtm;
using CyraRel.SharedLib.Dtm.Gui.Controls.PopupControls;
using CyraRel.SharedLib.Dtm.PopupScenarios;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;


namespace CyraRel.HartDevice.Dtm.Gui.PopupScenarios
{
    public class ChangeProtectCodePopup : WizardScenarioModel
    {
        /// <summary>
        /// The setter keeps whatever ReturnValidatedCode returns for the typed value and the
        /// previous value, so the stored code may differ from what the text box sent. The change
        /// notification then lets the binding show the stored value.
        /// </summary>
        public string EnterOldCode
        {
            get { return _enterOldCode; }
            set
            {
                if (_enterOldCode != value)
                {
                    _enterOldCode = WizardScenarios.ReturnValidatedCode(value, _enterOldCode);
                    OnPropertyChanged("EnterOldCode");
                    // Both codes decide whether Execute is enabled, so every accepted edit makes
                    // the button recheck EnterCodeCanExecute.
                    _executeEnterCodeCmd.RaiseCanExecuteChanged();
                }
            }
        }
        public string EnterNewCode
        {
            get { return _enterNewCode; }
            set
            {
                if (_enterNewCode != value)
                {
                    _enterNewCode = WizardScenarios.ReturnValidatedCode(value, _enterNewCode);
                    OnPropertyChanged("EnterNewCode");
                    _executeEnterCodeCmd.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Filled by Execute: bytes 0 to 3 hold the old code and bytes 4 to 7 the new one.
        /// </summary>
        private byte[] CommunicationData;
        CommandHandler<object> _executeEnterCodeCmd;

        private string _enterOldCode;
        private string _enterNewCode;

        /// <summary>
        /// Passed to SecureCodeValidation and refreshed by the CurrentCultureChanged handler below.
        /// </summary>
        private System.Globalization.CultureInfo cultureInfo;

        public ChangeProtectCodePopup(WizardScenarios wizardScenarios)
        {
            Title = "ChangeProtectCode";
            WizardScenarios = wizardScenarios;

            // The view model must also implement ICurrentCultureInfo; otherwise the casts here
            // throw InvalidCastException and the wizard is never built.
            MmSoftware.DtmManager.Gui.ViewModel.IDtmUiViewModel dtmVM = WizardScenarios.GetDtmUiViewModel();
            cultureInfo = ((MmSoftware.DtmManager.Gui.ViewModel.ICurrentCultureInfo)dtmVM).CurrentCulture;
            ((MmSoftware.DtmManager.Gui.ViewModel.ICurrentCultureInfo)dtmVM).CurrentCultureChanged += delegate(object sender, System.EventArgs e)
            {
                cultureInfo = ((MmSoftware.DtmManager.Gui.ViewModel.ICurrentCultureInfo)dtmVM).CurrentCulture;
                UpdateTranslation(dtmVM);
            };

            // Page 1
            var page1 = new StandardPopup();
            page1.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(page1.TextLine1, page1, "ChangeProtect_Slide1_Line1"));
            page1.TextLine2.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(page1.TextLine1, page1, "PressNextToStart"));

            Slides.Add(new WizardSlide()
            {
                Slide = page1,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                PreviousBtnVisible = Visibility.Hidden,
                PreviousBtnEnabled = false,
                NextBtn = new CommandHandler<object>(wizardScenarios.GoToNext),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });


            // Page 2
            var page2 = new StandardWriteParamPopup();
            page2.TextBlock.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(page2.TextLine1, page2, "ChangeProtect_Slide2"));
            page2.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(page2.TextLine1, page2, "ChangeProtect_Slide2_Line1"));
            page2.TextLine2.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(page2.TextLine1, page2, "ChangeProtect_Slide2_Line2"));
            page2.TextLine2.Visibility = Visibility.Visible;
            page2.TextBoxL2.Visibility = Visibility.Visible;

            #region Page2 TextBoxL1
            var EnterOldCodeSource = new Binding("EnterOldCode");
            // With the PropertyChanged trigger every keystroke reaches the setter, instead of only
            // when focus leaves the box.
            EnterOldCodeSource.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            EnterOldCodeSource.Source = this;
            EnterOldCodeSource.Mode = BindingMode.TwoWay;
            page2.TextBoxL1.SetBinding(TextBox.TextProperty, EnterOldCodeSource);

            // Keystrokes are filtered before they change Text, so only characters accepted by
            // HexPreviewTextInput get to the setter.
            page2.TextBoxL1.PreviewTextInput += WizardScenarios.HexPreviewTextInput;
            #endregion

            #region Page2 TextBoxL2
            var EnterNewCodeSource = new Binding("EnterNewCode");
            EnterNewCodeSource.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            EnterNewCodeSource.Source = this;
            EnterNewCodeSource.Mode = BindingMode.TwoWay;
            page2.TextBoxL2.SetBinding(TextBox.TextProperty, EnterNewCodeSource);

            page2.TextBoxL2.PreviewTextInput += WizardScenarios.HexPreviewTextInput;
            #endregion

            // This must exist before either code setter runs, because both setters call
            // RaiseCanExecuteChanged on it.
            _executeEnterCodeCmd = new CommandHandler<object>(Execute, EnterCodeCanExecute);

            // The codes reset to zeros whenever the slide is loaded, for example when the user
            // comes back to it from slide one.
            page2.Loaded += delegate(object sender, RoutedEventArgs e)
            {
                EnterOldCode = "00-00-00-00";
                EnterNewCode = "00-00-00-00";

            };

            Slides.Add(new WizardSlide()
            {
                Slide = page2,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                NextBtnContent = "Execute",
                PreviousBtnVisible = Visibility.Visible,
                PreviousBtnEnabled = true,
                NextBtn = _executeEnterCodeCmd,
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });
        }

        private void UpdateTranslation(MmSoftware.DtmManager.Gui.ViewModel.IDtmUiViewModel dtmVM)
        {
        }

        /// <summary>
        /// Execute is enabled only while both codes pass SecureCodeValidation under the current
        /// culture.
        /// </summary>
        bool EnterCodeCanExecute(object arg)
        {
            return WizardScenarios.SecureCodeValidation(EnterOldCode, cultureInfo) && WizardScenarios.SecureCodeValidation(EnterNewCode, cultureInfo);
        }

        void Execute(object arg)
        {

            // For example, "1A-2B-3C-4D" splits into four parts that parse as hex to 0x1A, 0x2B,
            // 0x3C and 0x4D. A part that is not valid hex throws FormatException. More than four
            // parts throws IndexOutOfRangeException. In either case the catch below shows the
            // exception message, so nothing is sent and the wizard stays open. Fewer than four parts
            // leaves the trailing bytes at zero.
            string[] strArray1 = EnterOldCode.Split('-');
            string[] strArray2 = EnterNewCode.Split('-');

            byte[] byteArray1 = new byte[4];
            byte[] byteArray2 = new byte[4];

            try
            {
                int index = 0;
                foreach (string str in strArray1)
                {
                    byteArray1[index] = byte.Parse(str, System.Globalization.NumberStyles.HexNumber);
                    ++index;
                }
                int num = 0;
                foreach (string str in strArray2)
                {
                    byteArray2[num] = byte.Parse(str, System.Globalization.NumberStyles.HexNumber);
                    ++num;
                }


                // Old-code bytes come first and new-code bytes follow. The device receives both in
                // the same command.
                CommunicationData = new byte[] { 
                byteArray1[0], 
                byteArray1[1], 
                byteArray1[2], 
                byteArray1[3], 

                byteArray2[0], 
                byteArray2[1], 
                byteArray2[2], 
                byteArray2[3], 


                };

                Fdt.FdtList<Fdt.Dtm.DtmRequestMessage> messages = new Fdt.FdtList<Fdt.Dtm.DtmRequestMessage>();
                // The request carries CommandId 246 with the eight-byte payload. Its NewValue is a
                // masked text rather than either code.
                messages.Add(new DtmUiMessage.ExecuteCommandRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
                {
                    ParameterIds = { "" },
                    PageVM = WizardScenarios.WizardPopupViewModel,
                    CommandId = 246,
                    CommunicationData = CommunicationData,
                    NewValue = "**-**-**-**",
                });

                WizardScenarios.ExecuteAndClose(messages);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Sets both codes to the same zero values as the Loaded handler. Its signature fits a
        /// RoutedEventHandler.
        /// </summary>
        private void ResetCodes(object sender, RoutedEventArgs e)
        {
            EnterOldCode = "00-00-00-00";
            EnterNewCode = "00-00-00-00";

        }

    }
}
