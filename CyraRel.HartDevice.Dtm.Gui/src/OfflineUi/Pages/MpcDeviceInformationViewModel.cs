/*
 * Backs the offline device information page, which shows the short tag, long tag, descriptor, date
 * and message of the device. Controls are created once, each bound to a parameter ID, and the
 * properties look them up by that ID for the view. The page reads its values from the offline data
 * in memory when it loads. It reads them again whenever an offline data update message arrives
 * through the DTM UI messaging subscription made at initialization.
 */
using System;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;
using CyraRel.HartDevice.Dtm.Shared;
using HartParameterIds = CyraRel.HartUniversal.Dtm.ParameterIds;
using MpcParameterIds = CyraRel.MpcSpecific.Dtm.ParameterIds;

namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages
{
   /// <summary>
   /// Device information page view model.
   /// </summary>
   public class MpcDeviceInformationViewModel : PageViewModel
   {
      /// <summary>
      /// Create your controls here
      /// </summary>
      protected override void CreateControlData()
      {
         // Tags, descriptor and message are plain string text boxes, while the date gets a date
         // picker. Each control is found again by the same parameter ID in the getters, so the IDs
         // here and there must match.
         ControlData.Add(new TextBoxControlViewModel(HartParameterIds.DeviceTagId, TextBoxType.String));
         ControlData.Add(new TextBoxControlViewModel(MpcParameterIds.DeviceLongTagId, TextBoxType.String));
         ControlData.Add(new TextBoxControlViewModel(HartParameterIds.DescriptorId, TextBoxType.String));
         ControlData.Add(new DatePickerControlViewModel(HartParameterIds.DateId));
         ControlData.Add(new TextBoxControlViewModel(HartParameterIds.MessageId, TextBoxType.String));
      }

      #region Additional initialization

      /// <summary>
      /// Register individual additional initializationers
      /// </summary>
      protected override void CustomInitialize()
      {
         RefreshPageSummaryState();
         // Without this subscription the page would refresh only when it is loaded again, and
         // offline changes made while it stays open would not appear.
         GetDtmUiMessaging().DtmSpecificEventOccured += HandleDtmSpecificEvent;
      }

      /// <summary>
      /// Initialization which is done whenever the gui page is displayed
      /// </summary>
      public override void PageControlLoaded()
      {
         // Do not forget to call refresh in the customized implementations
         base.PageControlLoaded();
         // Refresh the displayed data
         RefreshControlData(DataSource.FromMemory);
      }

      #endregion

      #region Controls Properties
      public TextBoxControlViewModel DeviceTag
      {
         get { return GetControlById<TextBoxControlViewModel>(HartParameterIds.DeviceTagId); }
      }

      public TextBoxControlViewModel Descriptor
      {
         get { return GetControlById<TextBoxControlViewModel>(HartParameterIds.DescriptorId); }
      }

      public DatePickerControlViewModel DeviceDate
      {
         get { return GetControlById<DatePickerControlViewModel>(HartParameterIds.DateId); }
      }

      public TextBoxControlViewModel DeviceLongTag
      {
         get { return GetControlById<TextBoxControlViewModel>(MpcParameterIds.DeviceLongTagId); }
      }

      public TextBoxControlViewModel DeviceMessage
      {
         get { return GetControlById<TextBoxControlViewModel>(HartParameterIds.MessageId); }
      }

      #endregion
      #region Event handling

      /// <summary>
      /// Is called when a DTM UI message was received
      /// </summary>
      /// <param name="eventMessages">event messages</param>
      protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
      {
         base.HandleDtmSpecificEvent(eventMessages);

         foreach (DtmEventMessage eventMessage in eventMessages)
         {
            // The message list is checked item by item, so each offline data update in a batch
            // triggers its own reload from memory. Any other message type causes nothing beyond
            // the base call.
            if (eventMessage is OfflineDataUpdateMessage)
            {
               // Refresh the displayed data
               RefreshControlData(DataSource.FromMemory);
            }
         }
      }

      #endregion
   }

}
