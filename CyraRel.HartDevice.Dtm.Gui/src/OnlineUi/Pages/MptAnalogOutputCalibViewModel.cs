/*
 * Shows the primary variable loop current and keeps it updated while the page is loaded. It uses a
 * one-shot timer that is re-armed only after each read finishes. Loading the page reads from the
 * device, starts the timer and creates the loop-test and trim popup commands. Unloading clears a
 * flag so the cycle stops after the read in progress. The timer object also serves as the lock
 * around that flag and the re-arming.
 */
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;
using System.Collections.Generic;
using System.Threading;
using CyraRel.HartUniversal.Dtm;
using CyraRel.SharedLib.Dtm;

namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
	public class MptAnalogOutputCalibViewModel : PageViewModel
	{
		/// <summary>
		/// Always armed with a period of -1, so it fires once per arming, and reads never overlap.
		/// </summary>
		private readonly Timer _cyclicReadTimer;

		private bool _pageLoaded;

		/// <summary>
		/// In milliseconds. The next read starts about 2 s after the previous one finishes.
		/// </summary>
		private int _timerTick = 2000;

		public CommandHandler LoopTestCommand { get; set; }

		public CommandHandler DA_TrimCommand { get; set; }

		public TextBoxControlViewModel PrimaryVariableLoopCurrent
		{
			get
			{
				return base.GetControlById<TextBoxControlViewModel>(ParameterIds.PrimaryVariableLoopCurrentId);
			}
		}
		
		public MptAnalogOutputCalibViewModel()
		{
			// No due time is given, so the timer does not fire until PageControlLoaded arms it.
			this._cyclicReadTimer = new Timer(CyclicTimerTick);
			this._pageLoaded = false;
		}

		protected override void CustomInitialize()
		{
			RefreshPageSummaryState();
			this.GetDtmUiMessaging().DtmSpecificEventOccured += HandleDtmSpecificEvent;
		}

		public override void PageControlLoaded()
		{
			base.PageControlLoaded();
			RefreshControlData(DataSource.Device);
			lock (_cyclicReadTimer)
			{
				this._pageLoaded = true;
				this._cyclicReadTimer.Change(this._timerTick, -1);
			}
            // New command objects are created on every load.
            LoopTestCommand = new CommandHandler(LoopTest, true);
            DA_TrimCommand = new CommandHandler(DA_Trim, true);
        }

        private void LoopTest()
        {
            (base.DtmUiViewModel as OnlineParameterUiViewModel).AddPopup("LoopTest", new List<string> {ParameterIds.PrimaryVariableLoopCurrentId, ParameterIds.FixedCurrentId});
        }

        private void DA_Trim()
        {
            (base.DtmUiViewModel as OnlineParameterUiViewModel).AddPopup("DA_Trim", new List<string>());
        }

		public override void PageControlUnloaded()
		{
			base.PageControlUnloaded();
			// Clearing the flag under the lock means a response handler that runs afterwards does
			// not re-arm the timer. A tick that is already scheduled can still fire once.
			lock (_cyclicReadTimer)
			{
				this._pageLoaded = false;
				this._cyclicReadTimer.Change(Timeout.Infinite, Timeout.Infinite);
			}
		}

		protected override void CreateControlData()
		{
			base.ControlData.Add(new TextBoxControlViewModel(ParameterIds.PrimaryVariableLoopCurrentId, TextBoxType.RealValue));
		}

		private void CyclicTimerTick(object state)
		{
			try
			{
				// Reads from the device only those controls whose Refreshing is true, and routes
				// the responses to CyclicReadMessageHandler.
				RefreshControlData(DataSource.Device, CancellableUiRequest.OnlineData, (ControlViewModel model) => model is ParameterControlViewModel && ((ParameterControlViewModel)(object)model).Refreshing, CyclicReadMessageHandler);
			}
			catch
			{
				lock (this._cyclicReadTimer)
				{
					if (this._pageLoaded)
					{
						this._cyclicReadTimer.Change(this._timerTick, -1);
					}
				}
			}
		}

        /// <summary>
        /// Re-arms the timer only after the responses have been handled.
        /// </summary>
        private void CyclicReadMessageHandler(IEnumerable<DtmResponseMessage> responseMessages)
		{
			DefaultMessageHandler(responseMessages);
			lock (_cyclicReadTimer)
			{
				if (this._pageLoaded)
				{
					this._cyclicReadTimer.Change(this._timerTick, -1);
				}
			}
		}

		protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
		{
			base.HandleDtmSpecificEvent(eventMessages);
			foreach (DtmEventMessage item in eventMessages)
			{
				if (item is OfflineDataUpdateMessage)
				{
					RefreshControlData(DataSource.Device);
				}
			}
		}
	}
}
