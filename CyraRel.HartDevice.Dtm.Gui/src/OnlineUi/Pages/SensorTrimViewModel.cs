/*
 * Backs a sensor trim page. On load it reads its four float fields from the device, then reads
 * them again from the cache every two seconds while the page stays loaded. The timer is one-shot
 * and is re-armed only in the read response handler, so each cycle starts two seconds after the
 * previous one finished and reads never overlap. _pageLoaded is guarded by a lock on the timer and
 * stops that re-arming once the page unloads. Three commands open the trim and zero dialogs, and
 * an offline data update forces a fresh device read.
 */
using System;
using System.Collections.Generic;
using Fdt;
using Fdt.Dtm;
using System.Threading;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;
using CyraRel.MpcSpecific.Dtm;
using CyraRel.SharedLib.Dtm;

namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    public class SensorTrimViewModel : PageViewModel
    {
        /// <summary>
        /// Created with no due time, so it does not fire until PageControlLoaded calls Change; it
        /// is also the lock object for _pageLoaded.
        /// </summary>
        private readonly Timer _cyclicReadTimer;
        private bool _pageLoaded;
        /// <summary>
        /// Delay in milliseconds before each cyclic read; it is used as the due time with an
        /// infinite period, so every arming fires exactly once.
        /// </summary>
        private int _timerTick = 2000;

        public SensorTrimViewModel()
        {
            _cyclicReadTimer = new Timer(CyclicTimerTick);
            _pageLoaded = false;
        }

        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();

            GetDtmUiMessaging().DtmSpecificEventOccured += HandleDtmSpecificEvent;
        }

        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            // The first read goes to the device; the cyclic ticks after it read from the cache.
            RefreshControlData(DataSource.Device);

            lock (_cyclicReadTimer)
            {
                _pageLoaded = true;
                // Schedules one tick 2000 ms from now. The flag is set under the same lock the
                // response handler reads it with, so the handler never sees a stale value.
                _cyclicReadTimer.Change(_timerTick, Timeout.Infinite);
            }
            
            LowerSensorTrimCommand = new CommandHandler(() => LowerSensorTrim(), true);
            UpperSensorTrimCommand = new CommandHandler(() => UpperSensorTrim(), true);
            PvZeroCommand = new CommandHandler(() => PvZero(), true);
        }

        /// <summary>
        /// DtmUiViewModel must be an OnlineParameterUiViewModel, otherwise the as-cast yields null
        /// and the call throws; the dialog receives the PV id and the lower trim point id.
        /// </summary>
        private void LowerSensorTrim()
        {
            (DtmUiViewModel as OnlineParameterUiViewModel).AddPopup("SetLowerSensorTrim",
                new List<string>()
                {
                    HartUniversal.Dtm.ParameterIds.PrimaryVariableId,
                    ParameterIds.SensorLowerTrimPointId
                });
        }

        private void UpperSensorTrim()
        {
            (DtmUiViewModel as OnlineParameterUiViewModel).AddPopup("SetUpperSensorTrim",
                new List<string>()
                {
                    HartUniversal.Dtm.ParameterIds.PrimaryVariableId,
                    ParameterIds.SensorUpperTrimPointId
                });
        }

        private void PvZero()
        {
            (DtmUiViewModel as OnlineParameterUiViewModel).AddPopup("SetPvZero",
                new List<string>()
                {
                });
        }

        public override void PageControlUnloaded()
        {
            base.PageControlUnloaded();

            lock (_cyclicReadTimer)
            {
                // Only clears the flag; a read already in flight still completes, and its handler
                // then sees false and leaves the timer unarmed.
                _pageLoaded = false;
                _cyclicReadTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        protected override void CreateControlData()
        {
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.SensorLowerTrimPointId, TextBoxType.Float));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.SensorUpperTrimPointId, TextBoxType.Float));
            ControlData.Add(new TextBoxControlViewModel(HartUniversal.Dtm.ParameterIds.PrimaryVariableLoopCurrentId, TextBoxType.Float));
            ControlData.Add(new TextBoxControlViewModel(HartUniversal.Dtm.ParameterIds.PrimaryVariableId, TextBoxType.Float));
        }

        public CommandHandler LowerSensorTrimCommand { get; set; }
        public CommandHandler UpperSensorTrimCommand { get; set; }
        public CommandHandler PvZeroCommand { get; set; }
        
        public TextBoxControlViewModel LowerSensorTrimPoint =>
            GetControlById<TextBoxControlViewModel>(ParameterIds.SensorLowerTrimPointId);

        public TextBoxControlViewModel UpperSensorTrimPoint =>
            GetControlById<TextBoxControlViewModel>(ParameterIds.SensorUpperTrimPointId);
        
        public TextBoxControlViewModel PrimaryVariable =>
            GetControlById<TextBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.PrimaryVariableId);

        public TextBoxControlViewModel PrimaryVariableLoopCurrent =>
            GetControlById<TextBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.PrimaryVariableLoopCurrentId);
        
        /// <summary>
        /// Runs on a thread-pool thread. The filter limits the cache read to parameter controls
        /// whose Refreshing flag is set, and CyclicReadMessageHandler is the callback that re-arms
        /// the timer. Exceptions are caught so none escapes the timer callback, where it would end
        /// the process.
        /// </summary>
        private void CyclicTimerTick(object state)
        {
            try
            {
                RefreshControlData(DataSource.Cache, CancellableUiRequest.Type.Enabled, model =>
                            model is ParameterControlViewModel && (model as ParameterControlViewModel).Refreshing,
                        CyclicReadMessageHandler);
            }
            catch (Exception ex)
            {
                LogException("CyclicTimerTick", ex);
                lock (_cyclicReadTimer)
                {
                    if (_pageLoaded)
                    {
                        _cyclicReadTimer.Change(_timerTick, Timeout.Infinite);
                    }
                }
            }
        }

        private void CyclicReadMessageHandler(IEnumerable<DtmResponseMessage> responseMessages)
        {
            DefaultMessageHandler(responseMessages);

            // Nach einem kompletten Durchlauf der CyclicReadMessages kann der Timer wieder frei gegeben werden
            lock (_cyclicReadTimer)
            {
                // Timer erst wieder frei geben wenn Page noch geladen ist oder Daten vom Device gelesen
                // werden bzw. M&S (wahrscheinlich das Control) ein weiteres RefreshControlData triggert obwohl
                // die Page schon entladen ist. Darum wird die restliche CyclicReadMessages noch abgelaufen.
                if (_pageLoaded)
                {
                    _cyclicReadTimer.Change(_timerTick, Timeout.Infinite);
                }
            }
        }
        
        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);

            // Each OfflineDataUpdateMessage in the list starts its own device read, so two such
            // messages in one batch read twice.
            foreach (DtmEventMessage eventMessage in eventMessages)
            {
                if (eventMessage is OfflineDataUpdateMessage)
                {
                    RefreshControlData(DataSource.Device);
                }
            }
        }

    }
}
