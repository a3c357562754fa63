/*
 * Builds a three-slide wizard that sets the device's write protection from a chosen mode and a
 * four-group hexadecimal code. The mode list and its selection work as in the trim dialog: a
 * translated ObservableCollection, a two-way SelectedLock binding, and a selectedIndex kept in
 * step by SelectionChanged. The code is typed into a text box bound to EnterCode, with a hex
 * keystroke filter in front and validation behind. The last slide's Execute button is a command
 * whose enabled state follows EnterCodeCanExecute and is refreshed on every change of EnterCode.
 * Execute parses the code into four bytes, appends the mode index, sends command 247 and then
 * reads ProtectionState back.
 */
using CyraRel.MpcSpecific.Dtm;
using CyraRel.SharedLib.Dtm;
using CyraRel.SharedLib.Dtm.Gui.Controls.PopupControls;
using CyraRel.SharedLib.Dtm.PopupScenarios;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.Gui.ViewModel;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace CyraRel.HartDevice.Dtm.Gui.PopupScenarios
{
    /// <summary>
    /// Metoda ustawiania WriteProtect 
    /// </summary>
    public class SetWriteProtectPopup : WizardScenarioModel
    {
        /// <summary>
        /// Dane przesyane do urządzenia
        /// </summary>
        private byte[] CommunicationData;
        /// <summary>
        ///  Tłumaczenia nazwy WriteProtect; index 0 unlocks and 1 locks, as the protection
        ///  state's entries (Unblocked 0, Blocked 1).
        /// </summary>
        private ResourceToken[] LockTokens = { new ResourceToken("", "SetProtect_Unlocked"), new ResourceToken("", "SetProtect_Locked") };
        /// <summary>
        /// Indeks zaznaczonej opcji
        /// </summary>
        private int selectedIndex;
        /// <summary>
        /// Kolekcja przechowująca listę dostępnych Write Protect
        /// </summary>
        public ObservableCollection<string> LockTypeCollections { get; set; } = new ObservableCollection<string>();

        /// <summary>
        /// Przechowuje wartość zaznaczonego w combobox Write Protect
        /// </summary>
        private string _selectedLock;
        /// <summary>
        /// Selected lista Write Protect
        /// </summary>
        public string SelectedLock
        {
            get => _selectedLock;
            set => this.SetProperty(ref _selectedLock, value, "SelectedLock");
        }
        /// <summary>
        /// Komenda wykonania funkcji wiondu textbox
        /// </summary>
        private CommandHandler<object> _executeEnterCodeCmd;
        /// <summary>
        /// Wartość wprowadzona w textbox
        /// </summary>
        private string _enterCode;
        /// <summary>
        /// Selected kod
        /// </summary>
        public string EnterCode
        {
            get => _enterCode;
            // _executeEnterCodeCmd must already exist before any assignment to EnterCode, because
            // this setter calls RaiseCanExecuteChanged on it.
            set
            {
                if (_enterCode != value)
                {
                    // The stored value is whatever ReturnValidatedCode returns from the new and
                    // previous text, so it can differ from what was typed. OnPropertyChanged then
                    // pushes the stored value back into the text box.
                    _enterCode = WizardScenarios.ReturnValidatedCode(value, _enterCode);
                    OnPropertyChanged(nameof(EnterCode));
                    // This makes the Execute button re-query EnterCodeCanExecute, so it enables or
                    // disables as the user types.
                    _executeEnterCodeCmd.RaiseCanExecuteChanged();
                }
            }
        }
        /// <summary>
        /// Kultura UI
        /// </summary>
        private CultureInfo cultureInfo;
        /// <summary>
        /// Tworzy instancje <see cref="SetWriteProtectPopup"/>
        /// </summary>
        public SetWriteProtectPopup(WizardScenarios wizardScenarios)
        {
            Title = "SetWriteProtect";
            WizardScenarios = wizardScenarios;
            IDtmUiViewModel dtmVM = WizardScenarios.GetDtmUiViewModel();
            // The culture is kept in a field and refreshed in the handler below, so
            // EnterCodeCanExecute always validates with the current UI culture.
            cultureInfo = ((ICurrentCultureInfo)dtmVM).CurrentCulture;
            ((ICurrentCultureInfo)dtmVM).CurrentCultureChanged += (sender, e) =>
            {
                cultureInfo = ((ICurrentCultureInfo)dtmVM).CurrentCulture;
                UpdateTranslation(dtmVM);
            };

            // The order of LockTokens fixes each mode's index, and that index is the last byte of
            // the payload.
            foreach (ResourceToken item in LockTokens)
            {
                LockTypeCollections.Add(((IResourceProvider)dtmVM).TranslateToken(item));
            }
            // The first mode is preselected because selectedIndex starts at 0; the list needs at
            // least one entry or this indexer throws.
            SelectedLock = LockTypeCollections[selectedIndex];
            StandardPopup slide1 = new StandardPopup();
            slide1.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide1.TextLine1, slide1, "SetProtect_Slide1_Line1"));
            slide1.TextLine2.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide1.TextLine1, slide1, "PressNextToStart"));
            this.Slides.Add(new WizardSlide
            {
                Slide = slide1,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                PreviousBtnVisible = Visibility.Hidden,
                PreviousBtnEnabled = false,
                NextBtn = new CommandHandler<object>(wizardScenarios.GoToNext),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });

            StandardComboPopup slideComboSelection = new StandardComboPopup();
            slideComboSelection.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideComboSelection.TextLine1, slideComboSelection, "SetProtect_Slide2_Line1"));
            var testBinding = new System.Windows.Data.Binding()
            {
                Path = new PropertyPath(nameof(LockTypeCollections)),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Source = this
            };
            slideComboSelection.ComboBoxL1.SetBinding(ComboBox.ItemsSourceProperty, testBinding);
            var testBinding2 = new System.Windows.Data.Binding()
            {
                Path = new PropertyPath("SelectedLock"),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Mode = BindingMode.TwoWay,
                Source = this

            };
            slideComboSelection.ComboBoxL1.SetBinding(Selector.SelectedItemProperty, testBinding2);

            slideComboSelection.ComboBoxL1.SelectionChanged += (sender, e) =>
            {
                UpdateSelectedIndex(slideComboSelection.ComboBoxL1);
            };
            this.Slides.Add(new WizardSlide
            {
                Slide = slideComboSelection,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                PreviousBtnVisible = Visibility.Visible,
                PreviousBtnEnabled = true,
                NextBtn = new CommandHandler<object>(wizardScenarios.GoToNext),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });


            StandardWriteParamPopup slide2 = new StandardWriteParamPopup();
            slide2.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide2.TextLine1, slide2, "SetProtect_Slide3_Line1"));
            var testBinding4 = new System.Windows.Data.Binding()
            {
                Path = new PropertyPath(nameof(EnterCode)),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Source = this,
                Mode = BindingMode.TwoWay
            };
            slide2.TextBoxL1.SetBinding(TextBox.TextProperty, testBinding4);
            // Keystrokes pass through HexPreviewTextInput before they reach the binding, and
            // ReturnValidatedCode then checks the resulting text.
            slide2.TextBoxL1.PreviewTextInput += WizardScenarios.HexPreviewTextInput;
            // The command is created before the Loaded handler can set EnterCode, and it is shared
            // with the slide below, so the button's state follows EnterCodeCanExecute.
            _executeEnterCodeCmd = new CommandHandler<object>(Execute, EnterCodeCanExecute);
            slide2.Loaded += (sender, e) =>
                {
                    // Whenever the slide raises Loaded, the code resets to four zero groups in the
                    // dash-separated form that Execute splits.
                    EnterCode = "00-00-00-00";
                };
            this.Slides.Add(new WizardSlide
            {
                Slide = slide2,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                NextBtnContent = "Execute",
                PreviousBtnVisible = Visibility.Visible,
                PreviousBtnEnabled = true,
                NextBtn = _executeEnterCodeCmd,
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });

        }
        private void UpdateSelectedIndex(ComboBox comboBox)
        {
            // When the box reports -1, the last valid index is restored, so retranslating the
            // selected item does not lose the chosen mode.
            if (LockTypeCollections != null)
            {
                if (comboBox.SelectedIndex != -1)
                {
                    selectedIndex = comboBox.SelectedIndex;
                }
                else
                {
                    comboBox.SelectedIndex = selectedIndex;
                }
            }
        }

        /// <summary>
        /// Obsługa zmiany języka UI
        /// </summary>
        /// <param name="dtmVM"></param>
        private void UpdateTranslation(IDtmUiViewModel dtmVM)
        {
            if (LockTypeCollections != null)
            {
                // The index is captured before the texts are replaced, because the old text is
                // gone afterwards. If SelectedLock is not in the list, IndexOf gives -1 and the
                // final indexer throws.
                int index = LockTypeCollections.IndexOf(SelectedLock);
                for (int i = 0; i < LockTokens.Length; i++)
                {
                    LockTypeCollections[i] = ((IResourceProvider)dtmVM).TranslateToken(LockTokens[i]);
                }
                // Reassigning the translated text keeps the combo box selection on the same mode.
                SelectedLock = LockTypeCollections[index];
            }
        }

        /// <summary>
        /// Automatyczne sprawdzenie poprawności wartości podanej w textboxie
        /// </summary>
        /// <param name="arg"></param>
        /// <returns> true jeśli wszystko poprawnie false jeśli błąd</returns>
        private bool EnterCodeCanExecute(object arg)
        {
            // The Execute button is enabled only while this returns true, and the check uses the
            // culture kept current by the constructor's handler.
            return WizardScenarios.SecureCodeValidation(EnterCode, cultureInfo);
        }

        /// <summary>
        /// Decoded HEX to Byte and appended to the appropriate opcode
        /// Opcode appended to Communication data byte[]
        /// Generate Request and Execute
        /// </summary>
        /// <param name="arg"></param>
        private void Execute(object arg)
        {
            // selectedIndex is below the number of modes, so it fits in one byte.
            byte value = Convert.ToByte(selectedIndex);
            // Example: "00-1A-FF-07" splits into four groups that parse as 0x00, 0x1A, 0xFF and
            // 0x07. With mode index 1 the payload becomes 00 1A FF 07 01.
            string[] param = EnterCode.Split('-');
            int i = 0;
            // Fewer than four groups leave the remaining bytes at zero. A fifth group would index
            // past this array and throw.
            byte[] bytelist = new byte[4];
            try
            {
                foreach (string item in param)
                {
                    // A group that is not hex, or that is above FF, throws here. Any exception in
                    // this block goes to the catch, which shows its message, so nothing is sent and the
                    // wizard stays open.
                    bytelist[i] = byte.Parse(item, NumberStyles.HexNumber);
                    i++;
                }
                // The four code bytes come first and the mode index comes last; the payload is
                // always five bytes.
                CommunicationData = new byte[]
                {
                    bytelist[0],
                    bytelist[1],
                    bytelist[2],
                    bytelist[3],
                    value,
                };

                // ProtectionState is read after the command, so the value shown afterwards
                // reflects the new protection.
                FdtList<DtmRequestMessage> requests = new FdtList<DtmRequestMessage>
                {
                    new CyraRel.HartDevice.Dtm.Shared.DtmUiMessage.ExecuteCommandRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
                    {
                        ParameterIds = { "" },
                        PageVM = WizardScenarios.WizardPopupViewModel,
                        CommandId = 247,
                        CommunicationData = CommunicationData,
                        NewValue = LockTypeCollections[selectedIndex]
                    },
                    new CyraRel.HartDevice.Dtm.Shared.DtmUiMessage.ReadParametersRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
                    {
                        ParameterIds = { "ProtectionState" }
                    }
                };
                // This is reached only if every group parsed, so the wizard closes only when a
                // request was built.
                WizardScenarios.ExecuteAndClose(requests);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }
    }
}
