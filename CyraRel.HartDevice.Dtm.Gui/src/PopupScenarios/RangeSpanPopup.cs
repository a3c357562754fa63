/*
 * Runs a two-slide wizard that ends by sending a span request for the measuring range to the
 * device. The first slide only asks the user to press Next. The second slide shows the text under
 * the key "RangeSpanPopup_Slide2", and its Next button runs Execute. Execute builds one
 * ExecuteCommandRequest with command id 36 and the "SPAN" parameter and token, tagged with the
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
    public class RangeSpanPopup : WizardScenarioModel
    {
        #region Constructor

        public RangeSpanPopup(WizardScenarios wizardScenarios)
        {
            // nameof gives "RangeSpanPopup", which is also the prefix of the second slide's
            // translation key.
            Title = nameof(RangeSpanPopup);

            WizardScenarios = wizardScenarios;

            // First slide
            var standardPopup = new StandardPopup();

            standardPopup.TextLine1.SetBinding(
                TextBlock.TextProperty,
                GenerateTranslationBindingSource(standardPopup.TextLine1, standardPopup, nameof(Localization.PressNextToStart))
            );

            // Previous is hidden and disabled because this is the first slide, though a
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
            // This slide's Next button, labelled "Execute" through nameof, sends the request.
            // Previous returns to the first slide.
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
                ParameterIds = new List<string>() { "SPAN" },
                PageVM = WizardScenarios.WizardPopupViewModel,
                CommandId = 36,
                ActionTokenName = "SPAN"
            });

            // One request goes to ExecuteAndClose. It matches the zero popup except for command id
            // 36 and the "SPAN" names.
            WizardScenarios.ExecuteAndClose(requests);
        }

        #endregion Private Helpers
    }
}
