/*
 * Shows the sensor parameters of the offline data set for editing: upper and lower sensor limits,
 * minimum span, damping, the MPC5 maximum and minimum working pressures and the sensor serial
 * number. Controls are registered by parameter id and read back through properties that use the
 * same id. Once CustomInitialize has subscribed to DTM events, loading the page or receiving an
 * offline-data update message reloads every control from the offline data.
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
    /// Computes all relevant properties for the MPC5 sensor edge.
    /// </summary>
    public class Mpc5SignalConditionViewModel : PageViewModel
    {
        /// <summary>
        /// The first six values use unit-type text boxes and the serial number an id-type text box.
        /// The two working pressures take their ids from the MPC-specific id set instead of the
        /// shared ParameterIds.
        /// </summary>
        protected override void CreateControlData()
        {
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.UpperSensorLimitId, TextBoxType.Unit));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.LowerSensorLimitId, TextBoxType.Unit));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.MinimumSpanId, TextBoxType.Unit));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.DampingValueId, TextBoxType.Unit));
            ControlData.Add(new TextBoxControlViewModel(MpcParameterIds.MaxWorkPressureId, TextBoxType.Unit));
            ControlData.Add(new TextBoxControlViewModel(MpcParameterIds.MinWorkPressureId,TextBoxType.Unit));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.SensorSerialNumberId, TextBoxType.Id));
        }

        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
            // Each call adds another subscription, so a repeated CustomInitialize would make every
            // event batch refresh the controls twice.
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
		/// Upper range value
		/// </summary>
		public TextBoxControlViewModel UpperSensorLimit
		{
			// Each getter looks up its control by the id used in CreateControlData. The id and
			// control type here must match that registration.
			get { return GetControlById<TextBoxControlViewModel>(ParameterIds.UpperSensorLimitId); }
		}
        /// <summary>
        /// Lower range value
        /// </summary>
        public TextBoxControlViewModel LowerSensorLimit
		{
			get { return GetControlById<TextBoxControlViewModel>(ParameterIds.LowerSensorLimitId); }
		}
        /// <summary>
        /// Minimum span
        /// </summary>
        public TextBoxControlViewModel MinimumSpan
		{
			get { return GetControlById<TextBoxControlViewModel>(ParameterIds.MinimumSpanId); }
		}
        /// <summary>
        /// Damping value
        /// </summary>
        public TextBoxControlViewModel DampingValue
		{
			get { return GetControlById<TextBoxControlViewModel>(ParameterIds.DampingValueId); }
		}
        /// <summary>
        /// MPC 5 sensor max working pressure
        /// </summary>
        public TextBoxControlViewModel MaxWorkPressure
		{
			get { return GetControlById<TextBoxControlViewModel>(MpcParameterIds.MaxWorkPressureId); }
		}
        /// <summary>
        /// MPC 5 sensor minimum working pressure
        /// </summary>
        public TextBoxControlViewModel MinWorkPressure
		{
			get { return GetControlById<TextBoxControlViewModel>(MpcParameterIds.MinWorkPressureId); }
		}
		/// <summary>
		/// Property for accessing and updating the sensor serial number
		/// </summary>
		public TextBoxControlViewModel SensorSerialNumber
		{
			get { return GetControlById<TextBoxControlViewModel>(ParameterIds.SensorSerialNumberId); }
		}

		/// <summary>
		/// Base handling runs first. Each OfflineDataUpdateMessage in the batch then reloads all
		/// controls from offline data, and other message types are skipped, so two update messages
		/// in one batch cause two reloads.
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
