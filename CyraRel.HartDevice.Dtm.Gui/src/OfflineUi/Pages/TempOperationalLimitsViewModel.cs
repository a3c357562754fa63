/*
 * Displays and edits the stored minimum and maximum operating temperature as two float text boxes.
 * Controls are registered by parameter id, the view reaches them through getters that look them up
 * by the same id, and values are reloaded from offline data when the page loads or when offline
 * data changes.
 */
using System.Diagnostics.CodeAnalysis;

using CyraRel.MpcSpecific.Dtm;

using Fdt.Dtm;

using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;

namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages
{
    public class TempOperationalLimitsViewModel : PageViewModel
    {
        protected override void CreateControlData()
        {
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.MinWorkTemperatureId, TextBoxType.FLOAT));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.MaxWorkTemperatureId, TextBoxType.FLOAT));
        }

        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
        }

        public override void PageControlLoaded()
        {
            base.PageControlLoaded();

            // Runs after the base load step, so the boxes show the stored offline values each time
            // the page appears.
            RefreshControlData(DataSource.OFFLINE_DATA);
        }

        public TextBoxControlViewModel MinWorkTemperature
        {
            get
            {
                return GetControlById<TextBoxControlViewModel>(ParameterIds.MinWorkTemperatureId);
            }
        }

        public TextBoxControlViewModel MaxWorkTemperature
        {
            get
            {
                return GetControlById<TextBoxControlViewModel>(ParameterIds.MaxWorkTemperatureId);
            }
        }

        protected override void HandleDtmSpecificEvent(Fdt.FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);

            foreach (var message in eventMessages)
            {
                // A batch with several offline update messages triggers one refresh per message.
                if (message is OfflineDataUpdateMessage)
                {
                    RefreshControlData(DataSource.OFFLINE_DATA);
                }
            }
        }

    }
}
