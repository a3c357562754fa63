/*
 * The analog output test of the MPT SIL proof test: the same slides and commands as the AO loop
 * test, with the MPT checks at 12 mA and 20 mA and its own test name.
 */
using CyraRel.SharedLib.Dtm.PopupScenarios;

namespace CyraRel.HartDevice.Dtm.Gui.PopupScenarios
{
    public class MptAOLoopTestPopup : AOLoopTestPopup
    {
        public MptAOLoopTestPopup(WizardScenarios wizardScenarios)
            : base(wizardScenarios, "MptAOLoopTest",
                   new[] { "MptAOLoopTest_Check2082", "MptAOLoopTest_Check328" },
                   new[] { 12f, 20f })
        {
        }
    }
}
