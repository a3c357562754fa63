/*
 * Shows the device identity parameters of the offline data set as bindable control view models:
 * tag, descriptor, date and message. CreateControlData registers one control per parameter id, and
 * each property fetches its control back by that same id. After CustomInitialize hooks the page to
 * DTM events, loading the page and every offline-data update message reload all controls from the
 * offline data.
 */
using System.Linq;

using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;
using CyraRel.HartDevice.Dtm.Shared;
using CyraRel.HartUniversal.Dtm;
using CyraRel.HartDevice.Dtm.Configuration;
using MpcParameterIds = CyraRel.MpcSpecific.Dtm.ParameterIds;

namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages
{
    /// <summary>
    /// Computes all relevant properties for the MPT device information.
    /// </summary>
    public class MptDeviceInformationViewModel : PageViewModel
    {
        /// <summary>
        /// Tag, descriptor and message get plain text boxes and the date gets a date picker. A
        /// getter must ask for the same control type that is registered here for its id.
        /// </summary>
        protected override void CreateControlData()
        {
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.DeviceTagId, TextBoxType.Text));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.DescriptorId, TextBoxType.Text));
            ControlData.Add(new DatePickerControlViewModel(ParameterIds.DateId));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.MessageId, TextBoxType.Text));
        }

        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
            // Each call adds one more subscription, so calling this twice makes every event batch
            // run the handler twice.
            base.GetDtmUiMessaging().DtmSpecificEventOccured += new DtmUiEventOccuredEventHandler(this.HandleDtmSpecificEvent);
        }

        public override void PageControlLoaded()
        {
            // initialize basic parameters
            base.PageControlLoaded();

            // Refresh from paramterset (from offline data)
            RefreshControlData(DataSource.OfflineData);
        }

        /// <summary>
        /// Device tag
        /// </summary>
        public TextBoxControlViewModel DeviceTag
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.DeviceTagId); }
        }
        /// <summary>
        /// Descriptor
        /// </summary>
        public TextBoxControlViewModel Descriptor
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.DescriptorId); }
        }
        /// <summary>
        /// Device date
        /// </summary>
        public DatePickerControlViewModel DeviceDate
        {
            get { return GetControlById<DatePickerControlViewModel>(ParameterIds.DateId); }
        }
        /// <summary>
        /// Device long tag
        /// </summary>
        public TextBoxControlViewModel DeviceLongTag
        {
            get { return GetControlById<TextBoxControlViewModel>(MpcParameterIds.DeviceLongTagId); }
        }
        /// <summary>
        /// Device message
        /// </summary>
        public TextBoxControlViewModel DeviceMessage
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.MessageId); }
        }

        /// <summary>
        /// Base event handling runs first, then the batch is scanned. Each OfflineDataUpdateMessage
        /// triggers a full reload from offline data, so a batch holding two of them reloads twice.
        /// </summary>
        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            // call base handling of events
            base.HandleDtmSpecificEvent(eventMessages);

            foreach (var messgage in eventMessages)
            {
                if (messgage is OfflineDataUpdateMessage)
                {
                    RefreshControlData(DataSource.OfflineData);
                }
            }
        }
    }
}
