/*
 * Backs the process variables page. Ten fields are read from the device on load, then refreshed
 * from the cache every two seconds by a one-shot timer that is re-armed only after each read
 * response has been handled, and only while the page is loaded. Lower range, upper range and PV
 * units are written to the device. While the user edits a range value, its Refreshing flag is
 * cleared. That drops it from the cyclic read filter and strips it from incoming control data
 * responses in ProcessMessage, so the typed value is not overwritten.
 */
using System;
using System.Collections.Generic;
using Fdt;
using Fdt.Dtm;
using System.Threading;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;

namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    public class ProcessVariablesViewModel : PageViewModel
    {
        /// <summary>
        /// Created with no due time, so PageControlLoaded arms it; it is also the lock object for
        /// _pageLoaded.
        /// </summary>
        private readonly Timer _cyclicReadTimer;
        private bool _pageLoaded;
        private int _timerTick = 2000;

        public ProcessVariablesViewModel()
        {
            _cyclicReadTimer = new Timer(CyclicTimerTick);
            _pageLoaded = false;
        }

        protected override void CustomInitialize()
        {
            // Hooks the start and end of edits on both range fields to toggle their Refreshing
            // flag; both controls must resolve here, or the subscriptions throw.
            RefreshPageSummaryState();

            (LowerRangeValue as ParameterControlViewModel).EditStarted += OnEditStarted;
            (LowerRangeValue as ParameterControlViewModel).EditFinished += OnEditFinished;
            (UpperRangeValue as ParameterControlViewModel).EditStarted += OnEditStarted;
            (UpperRangeValue as ParameterControlViewModel).EditFinished += OnEditFinished;
        }

        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            RefreshControlData(DataSource.Device);

            lock (_cyclicReadTimer)
            {
                _pageLoaded = true;
                // Schedules one tick 2000 ms later; the flag is set under the same lock the
                // response handler reads it with.
                _cyclicReadTimer.Change(_timerTick, Timeout.Infinite);
            }
        }

        public override void PageControlUnloaded()
        {
            base.PageControlUnloaded();

            lock (_cyclicReadTimer)
            {
                // Only clears the flag; an outstanding read still finishes, and its handler then
                // leaves the timer unarmed.
                _pageLoaded = false;
                _cyclicReadTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        protected override void CreateControlData()
        {
            ControlData.Add(new TextBoxControlViewModel(HartUniversal.Dtm.ParameterIds.PrimaryVariableLoopCurrentId, TextBoxType.Float));
            ControlData.Add(new TextBoxControlViewModel(HartUniversal.Dtm.ParameterIds.PrimaryVariableId, TextBoxType.Float));
            ControlData.Add(new TextBoxControlViewModel(HartUniversal.Dtm.ParameterIds.SecondaryVariableId, TextBoxType.Float));
            // Only these three use WriteToDevice; the other seven controls are created without a
            // strategy argument.
            ControlData.Add(new TextBoxControlViewModel(HartUniversal.Dtm.ParameterIds.LowerRangeValueId, TextBoxType.Float, SynchronizationStrategy.WriteToDevice));
            ControlData.Add(new TextBoxControlViewModel(HartUniversal.Dtm.ParameterIds.UpperRangeValueId, TextBoxType.Float, SynchronizationStrategy.WriteToDevice));
            ControlData.Add(new ComboBoxControlViewModel(HartUniversal.Dtm.ParameterIds.PVUnitsCodeId, SynchronizationStrategy.WriteToDevice));
            ControlData.Add(new TextBoxControlViewModel(HartUniversal.Dtm.ParameterIds.PercentRangeId, TextBoxType.Float));
            ControlData.Add(new TextBoxControlViewModel(HartUniversal.Dtm.ParameterIds.DampingValueId, TextBoxType.Float));
            ControlData.Add(new TextBoxControlViewModel(HartUniversal.Dtm.ParameterIds.ThirdVariableId, TextBoxType.Float));
            ControlData.Add(new TextBoxControlViewModel(HartUniversal.Dtm.ParameterIds.FourthVariableId, TextBoxType.Float));
        }

        public TextBoxControlViewModel PrimaryVariableLoopCurrent =>
            GetControlById<TextBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.PrimaryVariableLoopCurrentId);

        public TextBoxControlViewModel PrimaryVariable =>
            GetControlById<TextBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.PrimaryVariableId);

        public TextBoxControlViewModel SecondaryVariable =>
            GetControlById<TextBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.SecondaryVariableId);

        public TextBoxControlViewModel LowerRangeValue =>
            GetControlById<TextBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.LowerRangeValueId);

        public TextBoxControlViewModel UpperRangeValue =>
            GetControlById<TextBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.UpperRangeValueId);

        public TextBoxControlViewModel PercentRange =>
            GetControlById<TextBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.PercentRangeId);

        public ComboBoxControlViewModel PVUnitsCode =>
            GetControlById<ComboBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.PVUnitsCodeId);

        public TextBoxControlViewModel DampingValue =>
            GetControlById<TextBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.DampingValueId);

        public TextBoxControlViewModel ThirdVariable =>
            GetControlById<TextBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.ThirdVariableId);

        public TextBoxControlViewModel FourthVariable =>
            GetControlById<TextBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.FourthVariableId);

        /// <summary>
        /// Turns cyclic refresh back on for the field once editing ends; sender must be a
        /// TextBoxControlViewModel, which both range fields are.
        /// </summary>
        private void OnEditFinished(object sender, EventArgs e)
        {
            (sender as TextBoxControlViewModel).Refreshing = true;
        }
        /// <summary>
        /// Stops cyclic refresh for the field being edited; the filter in CyclicTimerTick and the
        /// check in ProcessMessage both honour this flag.
        /// </summary>
        private void OnEditStarted(object sender, EventArgs e)
        {
            (sender as TextBoxControlViewModel).Refreshing = false;
        }

        /// <summary>
        /// Runs on a thread-pool thread. Only parameter controls with Refreshing set are read from
        /// the cache, and the response goes to CyclicReadMessageHandler, which re-arms the timer.
        /// Exceptions are caught so none escapes the timer callback.
        /// </summary>
        private void CyclicTimerTick(object state)
        {
            try
            {
                RefreshControlData(DataSource.Cache, CancellableUiRequest.Type.Enabled, model =>
                            model is ParameterControlViewModel && (model as ParameterControlViewModel).Refreshing,
                        CyclicReadMessageHandler);
            }
            catch (Exception)
            {
                lock (_cyclicReadTimer)
                {
                    if (_pageLoaded)
                    {
                        _cyclicReadTimer.Change(_timerTick, Timeout.Infinite);
                    }
                }
            }
        }

        /// <summary>
        /// Der Handler wird von einem externen Thread aufgerufen
        /// </summary>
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
                    // Re-arming here rather than using a periodic timer means a slow device delays
                    // the next read instead of stacking requests.
                    _cyclicReadTimer.Change(_timerTick, Timeout.Infinite);
                }
            }
        }
        
        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);

            foreach (DtmEventMessage eventMessage in eventMessages)
            {
                // Each matching message in the batch triggers its own device read.
                if (eventMessage is OfflineDataUpdateMessage)
                {
                    RefreshControlData(DataSource.Device);
                }
            }
        }

        protected override void ProcessMessage(DtmResponseMessage dtmResponseMessage)
        {
            try
            {
                // Prüfen, ob Msg der OnlineUi über die Daten des Devices beschreibt und die Parameter LRV und URV dabei sind.
                // In diesem Fall diese löschen, da sonst das Kontrollkästchen und der Text falsch gesetzt werden.
                if (dtmResponseMessage is GetControlDataResponse)
                {
                    // Responses pass through unchanged unless at least one range value is being
                    // edited.
                    if (!LowerRangeValue.Refreshing || !UpperRangeValue.Refreshing)
                    {
                        // The loop reads from this clone while the original's ParameterInfos is
                        // cleared and refilled, because a collection cannot be changed while it is
                        // being enumerated.
                        var response = (dtmResponseMessage as GetControlDataResponse).Clone() as GetControlDataResponse;
                        (dtmResponseMessage as GetControlDataResponse).ParameterInfos.Clear();
                        foreach (KeyValuePair<ParameterLookingInfo, ParameterUiInfo> pair in response.ParameterInfos)
                        {
                            // A pair is kept unless it is the LRV while the LRV is being edited,
                            // or the URV while the URV is being edited. Example: with the LRV
                            // being edited and the URV refreshing, a response holding PV, LRV and
                            // URV comes out holding PV and URV.
                            if (pair.Key.ParameterId != HartUniversal.Dtm.ParameterIds.LowerRangeValueId || LowerRangeValue.Refreshing)
                            {
                                if(pair.Key.ParameterId != HartUniversal.Dtm.ParameterIds.UpperRangeValueId || UpperRangeValue.Refreshing)
                                {
                                    (dtmResponseMessage as GetControlDataResponse).ParameterInfos.Add(pair.Key, pair.Value);
                                }
                            }
                        }
                    }
                    
                }
            }
            catch (Exception x)
            {
                // Any failure is logged, and the message still reaches base.ProcessMessage below.
                LogException("ProcessMessages", x);
            }
            
            base.ProcessMessage(dtmResponseMessage);
        }
    }
}
