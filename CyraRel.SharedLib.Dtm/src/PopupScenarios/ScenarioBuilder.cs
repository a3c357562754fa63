/*
 * Picks the wizard scenario for a popup and feeds its slides into the popup's view model. The
 * scenario is found by type name (the popup's title token plus "Popup") among the
 * WizardScenarioModel subclasses that WizardScenarios gathers. It is created by reflection, with
 * the WizardScenarios instance as its only constructor argument. CurrentSlide is shared with
 * WizardScenarios, which moves it and calls LoadSlide. Without a match, a fallback scenario shows
 * one error slide with navigation hidden.
 */
using System;
using System.Linq;
using System.Windows;

namespace CyraRel.SharedLib.Dtm.PopupScenarios
{
    public class ScenarioBuilder
    {
        Type _scenarioType;
        WizardScenarioModel _scenarioInstance;
        Gui.Controls.WizardPopupViewModel _wizardPopupViewModel;
        WizardScenarios _wizardScenarios;

        /// <summary>
        /// Index into the current scenario's Slides. LoadSlide does not check bounds, so callers
        /// must keep this value in range.
        /// </summary>
        public int CurrentSlide = 0;

        public ScenarioBuilder(Gui.Controls.WizardPopupViewModel wizardPopupViewModel)
        {
            // Must run before the lookup, because the WizardScenarios constructor collects the
            // candidate scenario types.
            _wizardScenarios = new WizardScenarios(this, wizardPopupViewModel);
            _wizardPopupViewModel = wizardPopupViewModel;
            FindSceanrio(wizardPopupViewModel.PopupTitleToken);
        }
        private void FindSceanrio(string popupTitle)
        {
            // Example: a title token of "Calibration" matches a type named "CalibrationPopup".
            // Only the simple name is compared, so if two types share a name, the first one
            // returned by the assembly wins.
            _scenarioType = _wizardScenarios.ScenariosCollection.FirstOrDefault(t => t.Name == popupTitle + "Popup");
            if (_scenarioType == null)
            {
                _scenarioInstance = new MissingPopup(_wizardScenarios);
                _wizardPopupViewModel.MainPopupContent = _scenarioInstance.Slides[0].Slide;
                
                // The title token is replaced by the fallback scenario's own title, so the
                // looked-up name no longer appears in the view model.
                _wizardPopupViewModel.PopupTitleToken = _scenarioInstance.Title;
                _wizardPopupViewModel.NextBtnVisible = Visibility.Hidden;
                _wizardPopupViewModel.NextBtnVisible = Visibility.Hidden;
                _wizardPopupViewModel.PreviousBtnVisible = Visibility.Hidden;
            }
            else
            {
                // The constructor is matched against the argument types, so the scenario type
                // needs a constructor that accepts a WizardScenarios. Without one, the call
                // throws.
                _scenarioInstance = (WizardScenarioModel) _scenarioType.Assembly.CreateInstance(_scenarioType.FullName, false,
                    System.Reflection.BindingFlags.CreateInstance,
                    null,
                    new object[] { _wizardScenarios}, null, null);

                if (_scenarioInstance != null)
                {
                    LoadSlide(0);
                    _wizardPopupViewModel.PopupTitleToken = _scenarioInstance.Title;
                    _wizardPopupViewModel.PopupAdditionalTitleToken = _scenarioInstance.AdditionalTitle;
                }
            }
        }

        

        /// <summary>
        /// Copies slide pos's content, button visibility, enabled state and commands into the view
        /// model. A null caption falls back to the tokens "Next" and "Previous". A pos outside
        /// Slides throws ArgumentOutOfRangeException.
        /// </summary>
        public void LoadSlide(int pos)
        {
            _wizardPopupViewModel.MainPopupContent = _scenarioInstance.Slides[pos].Slide;
            _wizardPopupViewModel.NextBtnVisible = _scenarioInstance.Slides[pos].NextBtnVisible;
            _wizardPopupViewModel.PreviousBtnVisible = _scenarioInstance.Slides[pos].PreviousBtnVisible;

            _wizardPopupViewModel.NextBtnEnabled = _scenarioInstance.Slides[pos].NextBtnEnabled;
            _wizardPopupViewModel.PreviousBtnEnabled = _scenarioInstance.Slides[pos].PreviousBtnEnabled;

            _wizardPopupViewModel.NextBtnCommand = _scenarioInstance.Slides[pos].NextBtn;
            _wizardPopupViewModel.PreviousBtnCommand = _scenarioInstance.Slides[pos].PreviousBtn;

            _wizardPopupViewModel.NextBtnContentToken = _scenarioInstance.Slides[pos].NextBtnContent == null ? "Next" : _scenarioInstance.Slides[pos].NextBtnContent;
            _wizardPopupViewModel.PreviousBtnContentToken = _scenarioInstance.Slides[pos].PreviousBtnContent == null ? "Previous" : _scenarioInstance.Slides[pos].PreviousBtnContent;
        }

    }
}
