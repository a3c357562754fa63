/*
 * Shows product, separator and manifold material codes from offline data as text boxes for viewing
 * and editing. The three controls are created under their parameter ids and exposed through
 * getters that look them up by the same ids. They are reloaded from offline data when the page
 * loads and when a DTM event batch reports changed offline data.
 */
using System.Diagnostics.CodeAnalysis;

using CyraRel.MpcSpecific.Dtm;

using Fdt.Dtm;

using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;

namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages
{
    /// <summary>
    /// Device specific page for display and edit of separator material codes
    /// </summary>
    public class SeparatorMaterialViewModel : PageViewModel
    {
        protected override void CreateControlData()
        {
            // No TextBoxType argument is passed here, unlike the float and hex fields on the other
            // pages.
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.ProductCodeId));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.SeparatorCodeId));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.ManifoldCodeId));
        }

        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();

            // register as listener for updates of the control data
            GetDtmUiMessaging().DtmSpecificEventOccured += HandleDtmSpecificEvent;
        }

        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            // Base loading runs first; values are then read from offline data, not from the
            // device.
            RefreshControlData(DataSource.OFFLINE_DATA);
        }

        public TextBoxControlViewModel ProductCode
        {
            get
            {
                return GetControlById<TextBoxControlViewModel>(ParameterIds.ProductCodeId);
            }
        }

        public TextBoxControlViewModel SeparatorCode
        {
            get
            {
                return GetControlById<TextBoxControlViewModel>(ParameterIds.SeparatorCodeId);
            }
        }

        public TextBoxControlViewModel ManifoldCode
        {
            get
            {
                return GetControlById<TextBoxControlViewModel>(ParameterIds.ManifoldCodeId);
            }
        }

        protected override void HandleDtmSpecificEvent(Fdt.FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);

            // Every message in the batch is checked; other event types are left to the base
            // handler.
            foreach (var message in eventMessages)
            {
                if (message is OfflineDataUpdateMessage)
                {
                    // Offline data has been changed on another page
                    RefreshControlData(DataSource.OFFLINE_DATA);
                }
            }
        }

    }
}
