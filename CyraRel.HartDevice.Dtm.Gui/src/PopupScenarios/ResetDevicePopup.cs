/*
 * Runs a two-slide wizard that makes the device perform a reset (HART command 42, Perform Device
 * Reset). The first slide explains the function, and the second slide's Execute button sends the
 * command and closes the wizard.
 */
using System.Collections.Generic;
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
    public class ResetDevicePopup : WizardScenarioModel
    {
        #region Constructor

        public ResetDevicePopup(WizardScenarios wizardScenarios)
        {
            Title = "ResetDevice";

            WizardScenarios = wizardScenarios;

            // First slide
            var standardPopup = new StandardPopup();

            standardPopup.TextLine1.SetBinding(
                TextBlock.TextProperty,
                GenerateTranslationBindingSource(standardPopup.TextLine1, standardPopup, Title + "_Slide1_Line1")
            );
            standardPopup.TextLine2.SetBinding(
                TextBlock.TextProperty,
                GenerateTranslationBindingSource(standardPopup.TextLine2, standardPopup, "PressNextToStart")
            );

            Slides.Add(new WizardSlide
            {
                Slide = standardPopup,

                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                PreviousBtnVisible = Visibility.Hidden,
                PreviousBtnEnabled = false,
                NextBtn = new CommandHandler<object>(wizardScenarios.GoToNext),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });

            // Last slide: its Next button reads Execute and sends the command.
            standardPopup = new StandardPopup();

            standardPopup.TextLine1.SetBinding(
                TextBlock.TextProperty,
                GenerateTranslationBindingSource(standardPopup.TextLine1, standardPopup, Title + "_Slide2")
            );
            Slides.Add(new WizardSlide
            {
                Slide = standardPopup,

                NextBtnVisible = Visibility.Visible,
                NextBtnEnabled = true,
                NextBtnContent = nameof(Execute),
                PreviousBtnVisible = Visibility.Visible,
                PreviousBtnEnabled = true,
                NextBtn = new CommandHandler<object>(Execute),
                PreviousBtn = new CommandHandler(wizardScenarios.GoToPrevious, true)
            });
        }

        #endregion Constructor

        #region Private Helpers

        private void Execute(object arg)
        {
            var requests = new FdtList<DtmRequestMessage>();

            // The command has no request data; the empty parameter id asks for no read afterwards.
            requests.Add(new ExecuteCommandRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
            {
                ParameterIds = new List<string>() { "" },
                PageVM = WizardScenarios.WizardPopupViewModel,
                CommandId = 42
            });

            WizardScenarios.ExecuteAndClose(requests);
        }

        #endregion Private Helpers
    }
}
