/*
 * Serves the offline sensor page: upper and lower sensor limits, minimum span, damping value,
 * maximum working pressure and sensor serial number. Each value is a text box control created
 * against its parameter ID, and the view reaches it through a property that looks it up by that
 * ID. The page subscribes to DTM UI messages at initialization. It reloads every control from the
 * offline data in memory when shown and each time an offline data update message comes in.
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
   /// Модель представления страницы параметров сенсора.
   /// </summary>
   public class SignalConditionViewModel : PageViewModel
   {
      /// <summary>
      /// Создать свои элементы управления здесь
      /// </summary>
      protected override void CreateControlData()
      {
         ControlData.Add(new TextBoxControlViewModel(HartParameterIds.UpperSensorLimitId, TextBoxType.DoubleSixDigits));
         ControlData.Add(new TextBoxControlViewModel(HartParameterIds.LowerSensorLimitId, TextBoxType.DoubleSixDigits));
         ControlData.Add(new TextBoxControlViewModel(HartParameterIds.MinimumSpanId, TextBoxType.DoubleSixDigits));
         ControlData.Add(new TextBoxControlViewModel(HartParameterIds.DampingValueId, TextBoxType.DoubleSixDigits));
         ControlData.Add(new TextBoxControlViewModel(MpcParameterIds.MaxWorkPressureId, TextBoxType.DoubleSixDigits));
         // The serial number is the only integer text box; the other five values use the
         // DoubleSixDigits type.
         ControlData.Add(new TextBoxControlViewModel(HartParameterIds.SensorSerialNumberId, TextBoxType.Integer));
      }

      #region Additional initialization

      /// <summary>
      /// Зарегистрировать индивидуальные дополнительные initializationers
      /// </summary>
      protected override void CustomInitialize()
      {
         RefreshPageSummaryState();
         // The subscription made here lets HandleDtmSpecificEvent refresh this page after later
         // offline edits, while PageControlLoaded covers only the moment of display.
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

      public TextBoxControlViewModel UpperSensorLimit
      {
         get { return GetControlById<TextBoxControlViewModel>(HartParameterIds.UpperSensorLimitId); }
      }

      public TextBoxControlViewModel LowerSensorLimit
      {
         get { return GetControlById<TextBoxControlViewModel>(HartParameterIds.LowerSensorLimitId); }
      }

      public TextBoxControlViewModel MinimumSpan
      {
         get { return GetControlById<TextBoxControlViewModel>(HartParameterIds.MinimumSpanId); }
      }
      public TextBoxControlViewModel DampingValue
      {
         get { return GetControlById<TextBoxControlViewModel>(HartParameterIds.DampingValueId); }
      }
      public TextBoxControlViewModel MaxWorkPressure
      {
         get { return GetControlById<TextBoxControlViewModel>(MpcParameterIds.MaxWorkPressureId); }
      }
      /// <summary>
      /// Like the other getters, this one must use the same ID as CreateControlData to reach its
      /// control.
      /// </summary>
      public TextBoxControlViewModel SensorSerialNumber
      {
         get { return GetControlById<TextBoxControlViewModel>(HartParameterIds.SensorSerialNumberId); }
      }

      #endregion

      #region Event handling

      /// <summary>
      /// Вызывается, когда появляется сообщение DTM UI получено
      /// </summary>
      /// <param name="eventMessages">Сообщения о событиях</param>
      protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
      {
         // The base handler runs first, before this page reacts to offline data updates.
         base.HandleDtmSpecificEvent(eventMessages);

         foreach (DtmEventMessage eventMessage in eventMessages)
         {
            // Messages other than offline data updates are ignored here, and several updates in
            // one batch mean several reloads from memory.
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
