/*
 * Drives the offline page for sensor trim points and the pressure unit. Two numeric text boxes and
 * a unit combo box are created against their parameter IDs and handed to the view through lookup
 * properties. Values come from the offline data in memory on every load, and again on each offline
 * data update message received after initialization.
 */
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
   /// Модель представления страницы блока преобразователя.
   /// </summary>
   public class TransducerBlockViewModel : PageViewModel
   {
      /// <summary>
      /// Создать свои элементы управления здесь
      /// </summary>
      protected override void CreateControlData()
      {
         ControlData.Add(new TextBoxControlViewModel(MpcParameterIds.SensorUpperTrimPointId, TextBoxType.DoubleSixDigits));
         ControlData.Add(new TextBoxControlViewModel(MpcParameterIds.SensorLowerTrimPointId, TextBoxType.DoubleSixDigits));
         // Unlike the two trim point text boxes, which use the constructor without a strategy,
         // this combo box is created with SynchronizationStrategy.OnLostFocus.
         ControlData.Add(new ComboBoxControlViewModel(HartParameterIds.PVUnitsCodeId, SynchronizationStrategy.OnLostFocus));
      }
      #region Additional initialization

      /// <summary>
      /// Зарегистрировать индивидуальные дополнительные initializationers
      /// </summary>
      protected override void CustomInitialize()
      {
         RefreshPageSummaryState();
         // Registering the handler here lets later offline data changes reach this page while it
         // stays open.
         GetDtmUiMessaging().DtmSpecificEventOccured += HandleDtmSpecificEvent;
      }

      /// <summary>
      /// Инициализация, которая выполняется при каждом отображении страницы
      /// </summary>
      public override void PageControlLoaded()
      {
         // Не забудьте вызвать обновление в настроенных реализациях
         base.PageControlLoaded();
         // Обновление отображаемых данных
         RefreshControlData(DataSource.FromMemory);
      }
      #endregion
      #region Controls Properties

      /// <summary>
      /// Getters find controls by parameter ID, not by position in ControlData, so their order here
      /// need not follow the order of creation.
      /// </summary>
      public TextBoxControlViewModel LowerSensorTrimPoint
      {
         get { return GetControlById<TextBoxControlViewModel>(MpcParameterIds.SensorLowerTrimPointId); }
      }
      public TextBoxControlViewModel UpperSensorTrimPoint
      {
         get { return GetControlById<TextBoxControlViewModel>(MpcParameterIds.SensorUpperTrimPointId); }
      }

      public ComboBoxControlViewModel PressureUnit
      {
         get { return GetControlById<ComboBoxControlViewModel>(HartParameterIds.PVUnitsCodeId); }
      }

      #endregion
      #region Event handling

      /// <summary>
      /// Вызывается, когда появляется сообщение DTM UI получено
      /// </summary>
      /// <param name="eventMessages">Сообщения о событиях</param>
      protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
      {
         base.HandleDtmSpecificEvent(eventMessages);

         foreach (DtmEventMessage eventMessage in eventMessages)
         {
            // Each offline data update message in the list causes one reload of all three controls
            // from memory.
            if (eventMessage is OfflineDataUpdateMessage)
            {
               // Обновление отображаемых данных
               RefreshControlData(DataSource.FromMemory);
            }
         }
      }

      #endregion
   }

}
