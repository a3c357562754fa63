/*
 * Presents the device identification values held in offline data: the manufacturer code as a
 * selection list and four further codes as hex text boxes. CreateControlData registers each
 * control under its parameter id, and the read-only properties fetch the same controls back by id
 * for binding. The page reloads them from offline data when it is loaded and whenever a DTM event
 * batch carries an offline data update.
 */
using System.Diagnostics.CodeAnalysis;

using CyraRel.HartUniversal.Dtm;

using Fdt.Dtm;

using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;

namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages
{
    public class DeviceIdentificationViewModel : PageViewModel
    {
        protected override void CreateControlData()
        {
            // The manufacturer code alone is a combo box; the remaining four share the HEX_4J text
            // box type.
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.ManufacturerIdentificationCodeId));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.ManufacturerDeviceTypeCodeId, TextBoxType.HEX_4J));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.DeviceIdNumberId, TextBoxType.HEX_4J));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.PrivateLabelDistributorCodeId, TextBoxType.HEX_4J));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.FinalAssemblyNumberId, TextBoxType.HEX_4J));
        }

        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
        }

        public override void PageControlLoaded()
        {
            base.PageControlLoaded();

            RefreshControlData(DataSource.OFFLINE_DATA);
        }

        /// <summary>
        /// Each getter looks the control up by the id used in CreateControlData, so an id changed
        /// in one place must be changed in the other.
        /// </summary>
        public ComboBoxControlViewModel ManufacturerIdentificationCode 
        {
            get
            {
                return GetControlById<ComboBoxControlViewModel>(ParameterIds.ManufacturerIdentificationCodeId);
            }
        }
        public TextBoxControlViewModel ManufacturerDeviceTypeCode 
        {
            get
            {
                return GetControlById<TextBoxControlViewModel>(ParameterIds.ManufacturerDeviceTypeCodeId);
            }
        }
        public TextBoxControlViewModel DeviceIdNumber 
        {
            get
            {
                return GetControlById<TextBoxControlViewModel>(ParameterIds.DeviceIdNumberId);
            }
        }
        public TextBoxControlViewModel PrivateLabelDistributorCode 
        {
            get
            {
                return GetControlById<TextBoxControlViewModel>(ParameterIds.PrivateLabelDistributorCodeId);
            }
        }
        public TextBoxControlViewModel FinalAssemblyNumber 
        {
            get
            {
                return GetControlById<TextBoxControlViewModel>(ParameterIds.FinalAssemblyNumberId);
            }
        }

        protected override void HandleDtmSpecificEvent(Fdt.FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);

            foreach (var message in eventMessages)
            {
                if (message is OfflineDataUpdateMessage)
                {
                    // Runs once for each offline update message in the batch and reloads all five
                    // controls.
                    RefreshControlData(DataSource.OFFLINE_DATA);
                }
            }
        }

    }
}
