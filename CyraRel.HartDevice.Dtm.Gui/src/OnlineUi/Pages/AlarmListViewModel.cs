/*
 * Shows the device alarm list through an alarms viewer view model that belongs to the online UI
 * view model. Each load refreshes control data from the Instance source, arms the one-shot timer
 * under the loaded-flag lock, fetches the shared viewer on the first load, and clears that
 * viewer's LastAlarms. Unloading clears the flag so the response handler stops arming the timer
 * again. Offline data updates from the DTM trigger another Instance refresh.
 */
namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
    using CyraRel.HartUniversal.Dtm;
    using CyraRel.SharedLib.Dtm;
    using CyraRel.SharedLib.Dtm.Gui.Controls;
    using Fdt;
    using Fdt.Dtm;
    using MmSoftware.DtmManager.DtmUiMessages;
    using MmSoftware.DtmManager.Gui.ViewModel;
    using MmSoftware.DtmManager.ParameterExposure;
    using System.Collections.Generic;
    using System.Windows;

    public class AlarmListViewModel : PageViewModel
    {
        /// <summary>
        /// One-shot timer that also serves as the lock guarding _pageLoaded.
        /// </summary>
        private readonly System.Threading.Timer _cyclicReadTimer;

        public AlarmListViewModel()
        {
            _cyclicReadTimer = new System.Threading.Timer(CyclicTimerTick);
            _pageLoaded = false;
        }

        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
        }

        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            RefreshControlData(DataSource.Instance);

            lock (_cyclicReadTimer)
            {
                _pageLoaded = true;
                // Arms a single shot _timerTick ms (10000) from now; an infinite period keeps it
                // from repeating by itself.
                _cyclicReadTimer.Change(_timerTick, System.Threading.Timeout.Infinite);
            }
            if (AlarmsViewerViewModel == null)
            {
                // Taken from the online UI view model on the first load and kept afterwards; the
                // page holds a reference to that object, not its own copy.
                AlarmsViewerViewModel = (DtmUiViewModel as OnlineParameterUiViewModel).AlarmsViewerViewModel;
            }

            // Runs on every load, so the list of last alarms on the shared viewer starts empty
            // each time the page is shown.
            AlarmsViewerViewModel.LastAlarms.Clear();
   
        }

        public override void PageControlUnloaded()
        {
            base.PageControlUnloaded();
            lock (_cyclicReadTimer)
            {
                // Clearing the flag does not cancel a shot already armed; it only stops
                // CyclicReadMessageHandler from arming the next one.
                _pageLoaded = false;
            }
        }

        protected override void CreateControlData()
        {
        }

        public AlarmListViewerViewModel AlarmsViewerViewModel { get; set; }

        public CommandHandler ZeroCommand { get; set; }

        /// <summary>
        /// Delay in milliseconds used whenever the timer is armed.
        /// </summary>
        private int _timerTick = 10000;

        private bool _pageLoaded;

        #region  Timer routines and timer event

        /// <summary>
        /// Event handler for timer event
        /// </summary>
        /// <param name="state">Unused timer state</param>
        private void CyclicTimerTick(object state)
        {
        }
        /// <summary>
        /// Re-arms the cyclic timer if the Page is still loaded.
        /// </summary>
        /// <param name="responseMessages">Response messages</param>
        private void CyclicReadMessageHandler(IEnumerable<DtmResponseMessage> responseMessages)
        {
            // Handles the responses first, then schedules the next shot under the lock only while
            // the page is loaded.
            DefaultMessageHandler(responseMessages);
            lock (_cyclicReadTimer)
            {
                if (_pageLoaded)
                {
                    _cyclicReadTimer.Change(_timerTick, System.Threading.Timeout.Infinite);
                }
            }
        }

        private void HandleExecuteCommandResponse(ExecuteCommandResponse executeCommandResponse)
        {
        }
        #endregion

        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            // Base handling runs first; each OfflineDataUpdateMessage in the batch then triggers a
            // separate refresh from Instance data.
            base.HandleDtmSpecificEvent(eventMessages);
            foreach (var eventMessage in eventMessages)
            {
                if (eventMessage is OfflineDataUpdateMessage)
                {
                    RefreshControlData(DataSource.Instance);
                }
            }
        }

        protected override void ProcessMessage(DtmResponseMessage dtmResponseMessage)
        {
            // This page adds no handling of its own and passes every response to the base class.
            base.ProcessMessage(dtmResponseMessage);
        }
    }
}
