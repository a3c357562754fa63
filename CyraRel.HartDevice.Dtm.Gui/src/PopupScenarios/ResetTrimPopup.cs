/*
 * Builds a three-slide wizard that lets the user pick a trim reset option and sends that choice to
 * the device as a one-byte command. The constructor fills a translated option list and binds the
 * combo box two-way to SelectedTrim. SelectionChanged keeps selectedIndex in step with the combo
 * box, and selectedIndex is the value that is finally sent. The last slide's Execute button runs
 * Execute, which sends command 138 with the index as payload, follows it with a read of the lower
 * and upper sensor trim points, and hands both requests to ExecuteAndClose. A culture change
 * retranslates the options in place and keeps the same selection.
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
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
namespace CyraRel.HartDevice.Dtm.Gui.PopupScenarios
{
    /// <summary>
    /// Metode resetowania trim 
    /// </summary>
    public class ResetTrimPopup : WizardScenarioModel
    {
        /// <summary>
        /// Dane przesyane do urządzenia
        /// </summary>
        private byte[] CommunicationData;
        /// <summary>
        ///  Tłumaczenia nazwy opcji resetowania trim, in the order of ResetTrim_Slide1_Line1:
        ///  sensor, D/A (analog output) and zero (pressure) trim.
        /// </summary>
        private ResourceToken[] TrimTokens = { new ResourceToken("", "ResetTrim_UndoSensorTrim"),
                                               new ResourceToken("", "ResetTrim_UndoAnalogOutputTrim"),
                                               new ResourceToken("", "ResetTrim_UndoZeroTrim") };
        /// <summary>
        /// Indeks zaznaczonej opcji
        /// </summary>
        private int selectedIndex;
        /// <summary>
        /// Kolekcja przechowująca listę dostępnych opcji resetowania trim
        /// </summary>
        public ObservableCollection<string> TrimTypeCollections { get; set; } = new ObservableCollection<string>();

        /// <summary>
        /// Przechowuje wartość zaznaczoną w combobox
        /// </summary>
        private string _selectedTrim;
        /// <summary>
        /// Selected opcja resetowania trim
        /// </summary>
        public string SelectedTrim
        {
            get => _selectedTrim;
            // The name passed here must match the SelectedItem binding path, so that a value set
            // in code, as UpdateTranslation does, reaches the combo box.
            set => this.SetProperty(ref _selectedTrim, value, "SelectedTrim");
        }
        /// <summary>
        /// Tworzy instancje <see cref="ResetTrimPopup"/>
        /// </summary>
        public ResetTrimPopup(WizardScenarios wizardScenarios)
        {
            Title = "ResetTrim";
            WizardScenarios = wizardScenarios;
            IDtmUiViewModel dtmVM = WizardScenarios.GetDtmUiViewModel();
            ((ICurrentCultureInfo)dtmVM).CurrentCultureChanged += (sender, e) =>
            {
                UpdateTranslation(dtmVM);
            };
            // The order of TrimTokens fixes each option's index, and that index is the byte sent
            // to the device, so reordering the tokens changes what is sent.
            foreach (ResourceToken item in TrimTokens)
            {
                TrimTypeCollections.Add(((IResourceProvider)dtmVM).TranslateToken(item));
            }
            // selectedIndex starts at 0, so the first option is preselected. The list needs at
            // least one entry or this indexer throws.
            SelectedTrim = TrimTypeCollections[selectedIndex];
            StandardPopup slide1 = new StandardPopup();
            slide1.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide1.TextLine1, slide1, "ResetTrim_Slide1_Line1"));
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
            slideComboSelection.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideComboSelection.TextLine1, slideComboSelection, "ResetTrim_Slide2"));
            // The ItemsSource is an ObservableCollection, so the in-place replacements in
            // UpdateTranslation show up in the combo box without rebinding.
            var testBinding = new System.Windows.Data.Binding()
            {
                Path = new PropertyPath(nameof(TrimTypeCollections)),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Source = this
            };
            slideComboSelection.ComboBoxL1.SetBinding(ComboBox.ItemsSourceProperty, testBinding);
            var testBinding2 = new System.Windows.Data.Binding()
            {
                Path = new PropertyPath("SelectedTrim"),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Mode = BindingMode.TwoWay,
                Source = this

            };
            slideComboSelection.ComboBoxL1.SetBinding(Selector.SelectedItemProperty, testBinding2);

            // This handler is the only place selectedIndex follows the user's choice.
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


            StandardPopup slide2 = new StandardPopup();
            slide2.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide2.TextLine1, slide2, "ResetTrim_Slide3"));
            this.Slides.Add(new WizardSlide
            {
                Slide = slide2,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                NextBtnContent = "Execute",
                PreviousBtnVisible = Visibility.Visible,
                PreviousBtnEnabled = true,
                NextBtn = new CommandHandler<object>(Execute),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });

        }
        /// <summary>
        /// When the box reports -1 (nothing selected), for example after the selected item's text
        /// is replaced during retranslation, the last valid index is put back rather than lost.
        /// Example: the user picks index 2 and the language changes; the box reports -1 and is set
        /// back to 2.
        /// </summary>
        private void UpdateSelectedIndex(ComboBox comboBox)
        {
            if (TrimTypeCollections != null)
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
        /// Selected index converted to Byte and placed in Communication data byte[]
        /// Generate Request and Execute
        /// </summary>
        /// <param name="arg"></param>
        private void Execute(object arg)
        {
            // selectedIndex comes from the combo box and stays below the option count, so it fits
            // in a byte; Convert.ToByte would throw above 255.
            byte value = Convert.ToByte(selectedIndex);
            
            CommunicationData = new byte[]
            {
                value,
            };

            // The read request comes after the command, so the trim points read back reflect the
            // values after the reset.
            FdtList<DtmRequestMessage> requests = new FdtList<DtmRequestMessage>
            {
                new CyraRel.HartDevice.Dtm.Shared.DtmUiMessage.ExecuteCommandRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
                {
                    ParameterIds = { "" },
                    PageVM = WizardScenarios.WizardPopupViewModel,
                    CommandId = 138,
                    CommunicationData = CommunicationData,
                    NewValue = TrimTypeCollections[selectedIndex]
                },
                new CyraRel.HartDevice.Dtm.Shared.DtmUiMessage.ReadParametersRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
                {
                    ParameterIds =
                    {
                        ParameterIds.SensorLowerTrimPointId,
                        ParameterIds.SensorUpperTrimPointId
                    }
                }
            };
            // Both requests are passed together, and the wizard closes through ExecuteAndClose.
            WizardScenarios.ExecuteAndClose(requests);
        }

        /// <summary>
        /// Obsługa zmiany języka UI
        /// </summary>
        /// <param name="dtmVM"></param>
        private void UpdateTranslation(IDtmUiViewModel dtmVM)
        {
            if (TrimTypeCollections != null)
            {
                // The index is taken before the texts are replaced, because after replacement the
                // old SelectedTrim text is no longer in the list. If SelectedTrim is not found,
                // IndexOf gives -1 and the indexer below throws.
                int index = TrimTypeCollections.IndexOf(SelectedTrim);
                for (int i = 0; i < TrimTokens.Length; i++)
                {
                    // Entries are replaced one by one instead of the collection being rebuilt, so
                    // the ItemsSource binding stays on the same object.
                    TrimTypeCollections[i] = ((IResourceProvider)dtmVM).TranslateToken(TrimTokens[i]);
                }
                // Reassigning the new text at the same index makes SelectedItem match an item in
                // the retranslated list.
                SelectedTrim = TrimTypeCollections[index];
            }
        }
    }
}
