/*
 * Builds a one-slide wizard that warns before the communication mode is switched. The constructor
 * hides the wizard's close button, so the only way out is the slide's "GotIt" button. That button
 * calls Execute, which closes the wizard through the shared WizardScenarios without building any
 * device request.
 */
using System.Windows;
using System.Windows.Controls;

using Fdt;
using Fdt.Dtm;

using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;

using CyraRel.SharedLib.Dtm;
using CyraRel.SharedLib.Dtm.PopupScenarios;
using CyraRel.SharedLib.Dtm.Gui.Controls.PopupControls;

namespace CyraRel.HartDevice.Dtm.Gui.PopupScenarios
{
    public class HartSwitchWarningPopup : WizardScenarioModel
    {
        #region Constructor

        public HartSwitchWarningPopup(WizardScenarios wizardScenarios)
        {
            Title = "HartSwitchWarning";

            WizardScenarios = wizardScenarios;

            // Hiding the close button leaves the acknowledge button as the only way to leave the
            // warning.
            WizardScenarios.WizardPopupViewModel.CloseBtnVisible = Visibility.Collapsed;

            var warningPopup = new WarningPopup();

            // The translation key is the title plus "_Info", which gives "HartSwitchWarning_Info".
            warningPopup.TextLine1.SetBinding(
                TextBlock.TextProperty,
                GenerateTranslationBindingSource(warningPopup.TextLine1, warningPopup, Title + "_Info")
            );

            Slides.Add(new WizardSlide
            {
                Slide = warningPopup,

                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                NextBtnContent = "GotIt",
                NextBtn = new CommandHandler<object>(Execute),
            });
        }

        #endregion Constructor

        #region Private Helpers

        private void Execute(object arg)
        {
            // No request is sent; an empty list, as the other popups pass, only closes the popup.
            WizardScenarios.ExecuteAndClose(new FdtList<DtmRequestMessage>());
        }

        #endregion Private Helpers
    }
}
