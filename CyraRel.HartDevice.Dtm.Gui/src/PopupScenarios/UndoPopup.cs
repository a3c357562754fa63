/*
 * Builds a three-slide wizard in which the technician picks one entry from a translated list. It
 * then runs command 138 with that entry's list position as its single data byte. The list texts
 * come from TrimTokens through the DTM's translator and stay in the same order as the tokens, so a
 * position in TrimTypeCollections is the value sent. Slide 2's combo box binds to
 * TrimTypeCollections and SelectedTrim. selectedIndex remembers the last valid position, so the
 * choice survives culture changes and a combo box that loses its selection. Execute on the last
 * slide sends the request through ExecuteAndClose.
 */
#pragma warning disable 1591
using System;
using System.Windows;
using CyraRel.SharedLib.Dtm.Gui.Controls.PopupControls;
using CyraRel.HartUniversal.Dtm.Commands;
using CyraRel.HartDevice.Dtm.Shared;
using DtmUiMessage = CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
using System.Windows.Data;
using Fdt;
using Fdt.Dtm;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using CyraRel.SharedLib.Dtm.PopupScenarios;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.Globalization;
using CyraRel.SharedLib.Dtm;
using System.Collections.ObjectModel;

namespace CyraRel.HartDevice.Dtm.Gui.PopupScenarios
{
    public class UndoPopup : WizardScenarioModel
    {
        private byte[] CommunicationData;
        /// <summary>
        /// Order matters: a token's position is the byte Execute sends, so the third token (index
        /// 2) is sent as 2. Adding, removing or reordering tokens changes the values sent.
        /// </summary>
        private ResourceToken[] TrimTokens = new ResourceToken[]{ new ResourceToken("", "CURVE_CUSTOM"),
                                                              new ResourceToken("", "CURVE_LINEAR"),
                                                              new ResourceToken("", "CURVE_SQUARE_ROOT"),
                                                              new ResourceToken("", "CURVE_FLOW_2_X"),
                                                              new ResourceToken("", "CURVE_FLOW_2_85"),
                                                              new ResourceToken("", "CURVE_FLOW_2_466"),
                                                              new ResourceToken("", "CURVE_FLOW_5_X"),
                                                              new ResourceToken("", "CURVE_FLOW_5_7") };
        /// <summary>
        /// Holds the translated text of each TrimToken, one per token and in the same order. Items
        /// are replaced in place on a culture change, so positions never shift.
        /// </summary>
        public ObservableCollection<string> TrimTypeCollections { get; set; } = new ObservableCollection<string>();

        /// <summary>
        /// Last valid combo box position, starting at the first entry; Execute sends this value,
        /// not SelectedTrim.
        /// </summary>
        private int selectedIndex = 0;
        private string _selectedTrim;

        public string SelectedTrim
        {
            get { return _selectedTrim; }
            set
            {
                SetProperty(ref _selectedTrim, value);
            }
        }
        public UndoPopup(WizardScenarios wizardScenarios)
        {
            Title = "Undo";
            WizardScenarios = wizardScenarios;

            #region Localization
            IDtmUiViewModel dtmVM = wizardScenarios.GetDtmUiViewModel();
            // Retranslates the list whenever the DTM's culture changes.
            dtmVM.CurrentCultureChanged += (sender, e) =>
            {
                UpdateTranslation(dtmVM);
            };
            #endregion Localization


            #region ComboBox
            // Fills the list once, with texts in the culture that is current at construction.
            foreach (ResourceToken trimType in TrimTokens)
            {
                TrimTypeCollections.Add(dtmVM.TranslateToken(trimType));
            }
            // Preselects the first entry so SelectedTrim and selectedIndex agree before the user
            // makes any choice.
            SelectedTrim = TrimTypeCollections[selectedIndex];

            #endregion ComboBox

            #region Slide1: Standard Popup
            var slide1 = new StandardPopup();
            slide1.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide1.TextLine1, slide1, "Undo_Slide1_Line1"));
            slide1.TextLine2.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide1.TextLine1, slide1, "PressNextToStart"));
            Slides.Add(new WizardSlide()
            {
                Slide = slide1,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                PreviousBtnVisible = Visibility.Hidden,
                PreviousBtnEnabled = false,
                NextBtn = new CommandHandler<object>(wizardScenarios.GoToNext),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });
            #endregion Slide1: Standard Popup

            #region Slide 2
            var slideComboSelection = new StandardComboPopup();
            slideComboSelection.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slideComboSelection.TextLine1, slideComboSelection, "Undo_Slide2"));
            //Do the binding of the selectable items and the index
            Binding sourceBind = new Binding("TrimTypeCollections");
            sourceBind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            sourceBind.Source = this;
            slideComboSelection.ComboBoxL1.SetBinding(ItemsControl.ItemsSourceProperty, sourceBind);
            Binding selectedBind = new Binding("SelectedTrim");
            selectedBind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            selectedBind.Mode = BindingMode.TwoWay;
            selectedBind.Source = this;
            // SelectedItem is bound two-way to SelectedTrim, so the selection is matched by text
            // rather than by position.
            slideComboSelection.ComboBoxL1.SetBinding(Selector.SelectedItemProperty, selectedBind);

            //Register a Selectionchanged event on combobox to be sure the correct item get selected after an cancel/re execute by user
            slideComboSelection.ComboBoxL1.SelectionChanged += (sender, e) =>
            {
                // Keeps selectedIndex in step with the combo box, or restores the combo box from
                // selectedIndex when it has no selection.
                UpdateSelectedIndex(slideComboSelection.ComboBoxL1);
            };

            Slides.Add(new WizardSlide()
            {
                Slide = slideComboSelection,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                PreviousBtnVisible = Visibility.Visible,
                PreviousBtnEnabled = true,
                NextBtn = new CommandHandler<object>(wizardScenarios.GoToNext),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });
            #endregion Slide 2

            #region Slide 3: Standard Popup
            var slide3 = new StandardPopup();
            slide3.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(slide3.TextLine1, slide3, "Undo_Slide3"));

            Slides.Add(new WizardSlide()
            {
                Slide = slide3,
                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                NextBtnContent = "Execute",
                PreviousBtnVisible = Visibility.Visible,
                PreviousBtnEnabled = true,
                NextBtn = new CommandHandler<object>(Execute),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });
            #endregion Slide 3: Standard Popup
        }

        #region Methods

        /// <summary>
        /// A real selection is remembered. An index of -1 (no item selected) is overwritten with
        /// the remembered index, so the last choice comes back instead of the box staying empty.
        /// </summary>
        private void UpdateSelectedIndex(ComboBox comboBox)
        {
            if (TrimTypeCollections != null)
            {
                if (comboBox.SelectedIndex != -1)
                    selectedIndex = comboBox.SelectedIndex;
                else
                    comboBox.SelectedIndex = selectedIndex;
            }
        }
        private void UpdateTranslation(IDtmUiViewModel dtmVM)
        {
            if (TrimTypeCollections != null)
            {
                // The position is taken before the texts are replaced, because afterwards the old
                // text is no longer in the list. For example, a selection at position 1 is
                // restored as the new translation at position 1.
                int i = TrimTypeCollections.IndexOf(SelectedTrim);

                // Items are overwritten in place rather than cleared and re-added, so the
                // collection keeps its length and every position still maps to the same token.
                for (int x = 0; x < TrimTokens.Length; x++)
                {
                    TrimTypeCollections[x] = dtmVM.TranslateToken(TrimTokens[x]);
                }
                SelectedTrim = TrimTypeCollections[i];
            }
        }
        private void Execute(object arg)
        {
            // selectedIndex ranges over the eight list positions, so it fits in a byte; the second
            // entry, for example, is sent as 1.
            byte trim = Convert.ToByte(selectedIndex);

            CommunicationData = new byte[1] { trim };
            var com = new FdtList<DtmRequestMessage>() { new DtmUiMessage.ExecuteCommandRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
            {
                ParameterIds = { "" }, // to avoid to send a read after executing the command
                PageVM = WizardScenarios.WizardPopupViewModel,
                CommandId = 138,
                CommunicationData= CommunicationData,
                NewValue = TrimTypeCollections[selectedIndex]
            }};
            WizardScenarios.ExecuteAndClose(com);
        }
        #endregion Methods
    }
}
#pragma warning restore 1591
