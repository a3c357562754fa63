/*
 * Fallback scenario for popups without a matching scenario type: a single standard slide showing
 * the translated error text, with no navigation.
 */
using System.Windows.Controls;
using CyraRel.SharedLib.Dtm.Gui.Controls.PopupControls;

namespace CyraRel.SharedLib.Dtm.PopupScenarios
{
    public class MissingPopup : WizardScenarioModel
    {
        public MissingPopup(WizardScenarios wizardScenarios)
        {
            Title = "MissingScenario";
            var scenario = new StandardPopup();
            scenario.TextLine1.SetBinding(TextBlock.TextProperty, GenerateTranslationBindingSource(scenario.TextLine1, scenario, "ErrorMissingScenario"));
            Slides.Add(new WizardSlide{Slide = scenario});
        }
    }
}
