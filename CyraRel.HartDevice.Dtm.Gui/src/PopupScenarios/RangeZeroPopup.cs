/*
 * Runs a two-slide wizard that ends by sending a zero request for the measuring range to the
 * device. The first slide only asks the user to press Next. The second slide shows the text under
 * the key "RangeZeroPopup_Slide2", and its Next button runs Execute. Execute builds one
 * ExecuteCommandRequest with command id 37 and the "ZERO" parameter and token, tagged with the
 * popup view model's custom-page invoke id. It hands the list to ExecuteAndClose. WizardScenarios
 * is stored in the constructor because Execute reads it later.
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
    public class RangeZeroPopup : WizardScenarioModel
    {
        #region Constructor

        public RangeZeroPopup(WizardScenarios wizardScenarios)
        {
            // nameof gives "RangeZeroPopup", which is also the prefix of the second slide's
            // translation key.
            Title = nameof(RangeZeroPopup);

            WizardScenarios = wizardScenarios;

            // First slide
            var standardPopup = new StandardPopup();

            standardPopup.TextLine1.SetBinding(
                TextBlock.TextProperty,
                GenerateTranslationBindingSource(standardPopup.TextLine1, standardPopup, nameof(Localization.PressNextToStart))
            );

            // The first slide has no earlier slide, so Previous is hidden and disabled. A
            // GoToPrevious command is still attached.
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

            // Second slide
            standardPopup = new StandardPopup();

            standardPopup.TextLine1.SetBinding(
                TextBlock.TextProperty,
                GenerateTranslationBindingSource(standardPopup.TextLine1, standardPopup, Title + "_Slide2")
            );
            // The Next button's label is the text "Execute", taken from nameof. Unlike the first
            // slide, this button runs the request instead of moving forward.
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

            // The request carries the wizard's view model and its invoke id, so the command is
            // tied to this popup's page.
            requests.Add(new ExecuteCommandRequest(WizardScenarios.WizardPopupViewModel.GetCustomPageInvokeId())
            {
                ParameterIds = new List<string>() { "ZERO" },
                PageVM = WizardScenarios.WizardPopupViewModel,
                CommandId = 37,
                ActionTokenName = "ZERO"
            });

            // The list holds exactly one request. The span popup builds the same request with
            // command id 36 and "SPAN".
            WizardScenarios.ExecuteAndClose(requests);
        }

        #endregion Private Helpers
    }
}
