/*
 * Fallback scenario for popups without a matching scenario type: a single standard slide showing
 * an error text token, with no navigation.
 */
using CyraRel.SharedLib.Dtm.Gui.Controls.PopupControls;

namespace CyraRel.SharedLib.Dtm.PopupScenarios
{
    public class MissingPopup : WizardScenarioModel
    {
        public MissingPopup(WizardScenarios wizardScenarios)
        {
            Title = "MissingScenario";
            var scenario = new StandardPopup();
            scenario.TextLine1.Text = "ErrorMissingScenario";
            Slides.Add(new WizardSlide{Slide = scenario});
        }
    }
}
