/*
 * Shows the fourth device variable and rereads it from the device while the page is loaded. The
 * timer runs one shot at a time: loading the page arms it, each tick sends a cancellable device
 * read, and that read's response handler arms it again only if the page is still loaded. This
 * gives about 2 seconds between one response and the next read and never overlapping reads. The
 * timer object also serves as the lock around _pageLoaded.
 */
namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    using CyraRel.HartUniversal.Dtm;
    using CyraRel.SharedLib.Dtm;
    using Fdt;
    using Fdt.Dtm;
    using MmSoftware.DtmManager.DtmUiMessages;
    using MmSoftware.DtmManager.Globalization;
    using MmSoftware.DtmManager.Gui.ViewModel;
    using MmSoftware.DtmManager.ParameterExposure;
    using System.Collections.Generic;
    using System.Windows;

    public class MptTemperaturesViewModel : PageViewModel
    {
        /// <summary>
        /// Created with only a callback, so it stays idle until Change arms it; it doubles as the
        /// lock object for _pageLoaded.
        /// </summary>
        private readonly System.Threading.Timer _cyclicReadTimer;

        public MptTemperaturesViewModel()
        {
            _cyclicReadTimer = new System.Threading.Timer(CyclicTimerTick);
            _pageLoaded = false;
        }

        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
            GetDtmUiMessaging().DtmSpecificEventOccured += this.HandleDtmSpecificEvent;
        }

        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            RefreshControlData(DataSource.Instance);

            // Holding the lock keeps setting the flag and arming the timer atomic with respect to
            // the re-arm check in CyclicReadMessageHandler.
            lock (_cyclicReadTimer)
            {
                _pageLoaded = true;
                // With an infinite period the timer fires once, _timerTick ms (2000) from now.
                _cyclicReadTimer.Change(_timerTick, System.Threading.Timeout.Infinite);
            }
        }

        public override void PageControlUnloaded()
        {
            base.PageControlUnloaded();
            lock (_cyclicReadTimer)
            {
                // Clearing the flag does not cancel a shot that is already armed; that shot still
                // reads once, but its handler will not arm the timer again.
                _pageLoaded = false;
                _cyclicReadTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
            }
        }

        protected override void CreateControlData()
        {
            this.ControlData.Add(new TextBoxControlViewModel(ParameterIds.FourthVariableId, TextBoxType.Text));
        }

        public TextBoxControlViewModel FourthVariable
        {
            get
            {
                return GetControlById<TextBoxControlViewModel>(ParameterIds.FourthVariableId);
            }
        }

        /// <summary>
        /// Delay in milliseconds between a read's response and the next read.
        /// </summary>
        private int _timerTick = 2000;

        private bool _pageLoaded;

        #region  Timer routines and timer event

        /// <summary>
        /// Event handler for timer event
        /// </summary>
        /// <param name="state">Unused timer state</param>
        private void CyclicTimerTick(object state)
        {
            try
            {
                // Reads from the device only those controls whose Refreshing flag is set, and
                // routes the responses to CyclicReadMessageHandler. Exceptions thrown while
                // sending are caught and dropped.
                RefreshControlData(DataSource.Device,
                CancellableUiRequest.YES, (model) => { return model is ParameterControlViewModel && (model as ParameterControlViewModel).Refreshing; }, CyclicReadMessageHandler);
            }
            catch
            {
                lock (_cyclicReadTimer)
                {
                    if (_pageLoaded)
                    {
                        _cyclicReadTimer.Change(_timerTick, System.Threading.Timeout.Infinite);
                    }
                }
            }
        }
        /// <summary>
        /// Re-arms the cyclic timer if the Page is still loaded.
        /// </summary>
        /// <param name="responseMessages">Response messages</param>
        private void CyclicReadMessageHandler(IEnumerable<DtmResponseMessage> responseMessages)
        {
            // Normal response handling comes first; only afterwards is the next shot scheduled,
            // under the lock.
            DefaultMessageHandler(responseMessages);
            lock (_cyclicReadTimer)
            {
                if (_pageLoaded)
                {
                    _cyclicReadTimer.Change(_timerTick, System.Threading.Timeout.Infinite);
                }
            }
        }

        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);
            foreach (var eventMessage in eventMessages)
            {
                if (eventMessage is OfflineDataUpdateMessage)
                {
                    RefreshControlData(DataSource.Instance);
                }
            }
        }
        #endregion
    }
}
