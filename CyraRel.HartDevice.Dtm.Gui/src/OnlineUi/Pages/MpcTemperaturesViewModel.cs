/*
 * Drives a page showing the secondary, third and fourth variables as read-only style text boxes
 * that are polled from the device. On load they are filled from the cache and a one-shot
 * thread-pool timer is armed. Each tick reads only the controls whose Refreshing flag is set, and
 * the response handler arms the timer again 2000 ms later while the page stays loaded. Unloading
 * clears the flag under the same lock, so polling ends after any read in flight. Offline data
 * updates refill the boxes from the cache.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows;

using CyraRel.HartDevice.Dtm.Gui.OnlineUi;
using CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages;
using CyraRel.HartUniversal.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;

using MmSoftware.DtmManager.Gui.ViewModel;

using Fdt;
using Fdt.Dtm;

using MmSoftware.DtmManager.ParameterExposure;

namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    public class MpcTemperaturesViewModel : PageViewModel
    {

        /// <summary>
        /// Created without a due time, so it fires only once PageControlLoaded arms it; it also
        /// serves as the lock for _pageLoaded.
        /// </summary>
        private readonly Timer _cyclicReadTimer;
        private bool _pageLoaded;

        private int _timerTick = 2 * 1000;

        public MpcTemperaturesViewModel()
        {
            _cyclicReadTimer = new Timer(CyclicTimerTick);
            _pageLoaded = false;
        }

        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
            // Subscribes the override below, so offline data updates reach this page even while
            // polling is idle.
            DtmUiViewModel.GetDtmUiMessaging().DtmSpecificEventOccured += HandleDtmSpecificEvent;
        }

        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            RefreshControlData(DataSource.Cache);
            lock (_cyclicReadTimer)
            {
                _pageLoaded = true;
                // A period of -1 makes each arming fire once; the response handler arms it again.
                _cyclicReadTimer.Change(_timerTick, -1);
            }
        }

        public override void PageControlUnloaded()
        {
            base.PageControlUnloaded();
            lock (_cyclicReadTimer)
            {
                _pageLoaded = false;
                _cyclicReadTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        protected override void CreateControlData()
        {
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.SecondaryVariableId));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.ThirdVariableId));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.FourthVariableId));
        }

        #region Data/Control properties

        public TextBoxControlViewModel SecondaryVariable
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.SecondaryVariableId); }
        }

        public TextBoxControlViewModel ThirdVariable
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.ThirdVariableId); }
        }
        
        public TextBoxControlViewModel FourthVariable
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.FourthVariableId); }
        }
        
        #endregion

        #region Reading values

        private void CyclicTimerTick(object state)
        {
            try
            {
                // Exceptions thrown while starting the read are swallowed here so they do not
                // escape the thread-pool callback.
                RefreshControlData(DataSource.Device, CancellableUiRequest.NotCancellable,
                    model => (model as ParameterControlViewModel) != null && ((ParameterControlViewModel) model).Refreshing,
                    CyclicReadMessageHandler);
            }
            catch
            {
                lock (_cyclicReadTimer)
                {
                    if (_pageLoaded)
                    {
                        _cyclicReadTimer.Change(_timerTick, -1);
                    }
                }
            }
        }

        private void CyclicReadMessageHandler(IEnumerable<DtmResponseMessage> responseMessages)
        {
            DefaultMessageHandler(responseMessages);
            lock (_cyclicReadTimer)
            {
                // The check and the re-arm sit under the same lock as PageControlUnloaded, so an
                // unload between them cannot restart polling.
                if (_pageLoaded)
                {
                    _cyclicReadTimer.Change(_timerTick, -1);
                }
            }
        }

        #endregion

        #region Event handling

        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);

            foreach (DtmEventMessage eventMessage in eventMessages)
            {
                if (eventMessage is OfflineDataUpdateMessage)
                {
                    // Each offline update message in the batch triggers its own cache refresh.
                    RefreshControlData(DataSource.Cache);
                }
            }
        }

        #endregion
    }
}
