/*
 * Drives the online chart page: on load it reads the three process values from the device, asks
 * for historical chart data and arms a one-shot two-second timer. Each tick refreshes the controls
 * flagged as refreshing from the cache and requests new chart points. After loading, only the
 * response handlers rearm the timer, and only while _pageLoaded is true, so unloading the page
 * ends the polling. Chart responses add their points to ChartComponent, and the export command
 * sends the chosen CSV path in a request.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CyraRel.HartDevice.Dtm.Shared;
using CyraRel.HartUniversal.Dtm;
using CyraRel.SharedLib.Dtm;
using CyraRel.SharedLib.Dtm.Shared;
using CyraRel.SharedLib.Dtm.Shared.DtmUiMessage;
using Fdt;
using Fdt.Dtm;
using Microsoft.Win32;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;

namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    public class ChartPageViewModel : PageViewModel
    {
        /// <summary>
        /// One-shot timer that is also the lock object guarding _pageLoaded and every Change call,
        /// so a rearm and an unload cannot interleave.
        /// </summary>
        private readonly Timer _cyclicReadTimer;
        /// <summary>
        /// Delay in milliseconds, used as the due time with period -1, so each arm fires exactly
        /// once instead of repeating.
        /// </summary>
        private readonly int _timerTick = 2000;
        private bool _pageLoaded;
        private PlotViewModel _chartComponent;

        public ChartPageViewModel()
        {
            // The callback-only constructor leaves the timer unarmed; nothing fires until
            // PageControlLoaded calls Change.
            _cyclicReadTimer = new Timer(CyclicTimerTick);
            _pageLoaded = false;
        }

        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
        }

        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            // The first read goes to the device, while later ticks read from the cache.
            RefreshControlData(DataSource.Device);
            lock (_cyclicReadTimer)
            {
                _pageLoaded = true;
                // Schedules a single tick 2000 ms out; each later tick is scheduled only when a
                // response arrives.
                _cyclicReadTimer.Change(_timerTick, -1);
            }
            // A new plot on every load, so earlier points are dropped; the historical request
            // below refills it. Set through the property, so the view binds to the new plot.
            ChartComponent = new PlotViewModel();
            ExportCommand = new CommandHandler(ExportDataRequest, true);
            GetHistoricalChartData();
        }

        public override void PageControlUnloaded()
        {
            base.PageControlUnloaded();
            lock (_cyclicReadTimer)
            {
                // The timer is not stopped here; clearing the flag only makes later responses skip
                // the rearm, so a tick that is already scheduled can still fire once.
                _pageLoaded = false;
                _cyclicReadTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        protected override void CreateControlData()
        {
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.PrimaryVariableLoopCurrentId, TextBoxType.ReadOnlyFloat));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.PrimaryVariableId, TextBoxType.ReadOnlyFloat));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.SecondaryVariableId, TextBoxType.ReadOnlyFloat));
        }

        /// <summary>
        /// Gets the variable loop current textbox view model.
        /// </summary>
        public TextBoxControlViewModel PrimaryVariableLoopCurrent
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.PrimaryVariableLoopCurrentId); }
        }
        /// <summary>
        /// Gets the primary variable textbox view model.
        /// </summary>
        public TextBoxControlViewModel PrimaryVariable
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.PrimaryVariableId); }
        }
        /// <summary>
        /// Gets the secondary variable textbox view model.
        /// </summary>
        public TextBoxControlViewModel SecondaryVariable
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.SecondaryVariableId); }
        }

        public PlotViewModel ChartComponent
        {
            get
            {
                return _chartComponent;
            }
            set
            {
                SetProperty(ref _chartComponent, value, "ChartComponent");
            }
        }

        public CommandHandler ExportCommand { get; set; }

        private void CyclicTimerTick(object state)
        {
            // An exception from either request does not escape the timer callback; it re-arms
            // the timer while the page is loaded.
            try
            {
                RefreshControlData(DataSource.Cache, CancellableUiRequest.RequestCanBeCancelled,
                delegate (ControlViewModel model)
                {
                    // A control that is not a ParameterControlViewModel yields false through the
                    // 'as' null check; a parameter control qualifies only while Refreshing is
                    // true.
                    return (model as ParameterControlViewModel) != null && ((ParameterControlViewModel)model).Refreshing;
                },
                    CyclicReadMessageHandler);

                GetChartData();
            }
            catch (Exception)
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

        private void GetChartData()
        {
            FdtList<DtmRequestMessage> requestMessages = new FdtList<DtmRequestMessage>
            {
                    new GetChartDataRequest(GetInvokeId())
            };
            SendCancellableRequestMessages(requestMessages);
        }

        private void GetHistoricalChartData()
        {
            FdtList<DtmRequestMessage> requestMessages = new FdtList<DtmRequestMessage>
            {
                    new GetHistoricalChartDataRequest(GetInvokeId())
            };
            SendCancellableRequestMessages(requestMessages);
        }

        private void CyclicReadMessageHandler(IEnumerable<DtmResponseMessage> responseMessages)
        {
            // Default handling runs first, then the timer is rearmed if the page is still loaded.
            DefaultMessageHandler(responseMessages);
            lock (_cyclicReadTimer)
            {
                if (_pageLoaded)
                {
                    // If the chart response also rearms, Change just restarts the two-second
                    // countdown, so ticks do not pile up.
                    _cyclicReadTimer.Change(_timerTick, -1);
                }
            }
        }

        private void ExportDataRequest()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Filter = "CSV files (*.csv)|*.csv"
            };

            // ShowDialog returns a nullable bool; only an explicit true sends the export, while
            // false or null (cancelled) does nothing.
            if (saveFileDialog.ShowDialog() == true)
            {
                FdtList<DtmRequestMessage> requestMessages = new FdtList<DtmRequestMessage>
                {
                    new ExportChartDataRequest(GetInvokeId())
                    {
                        FileName = saveFileDialog.FileName
                    }
                };
                SendCancellableRequestMessages(requestMessages);
            }
        }

        protected override void ProcessMessage(DtmResponseMessage dtmResponseMessage)
        {
            try
            {
                // Chart responses are consumed here and return early; every other message goes to
                // the base handler.
                if (dtmResponseMessage is GetChartDataResponse)
                {
                    GetChartDataResponse sendCommandResponse = (GetChartDataResponse)dtmResponseMessage;
                    HanleGetChartDataResponse(sendCommandResponse);
                    return;
                }
            }
            catch (Exception e)
            {
                // If handling a chart response throws, it is logged and the message then falls
                // through to base.ProcessMessage.
                LogException("ProcessMessages", e);
            }

            base.ProcessMessage(dtmResponseMessage);
        }

        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);

            foreach (var message in eventMessages)
            {
                if (message is OfflineDataUpdateMessage)
                {
                    // Each OfflineDataUpdateMessage in the batch triggers its own device read, so
                    // two such messages cause two refreshes.
                    RefreshControlData(DataSource.Device);
                }
            }
        }

        private void HanleGetChartDataResponse(GetChartDataResponse getChartDataResponse)
        {
            ChartComponent.AddPoints(getChartDataResponse.ChartData);

            lock (_cyclicReadTimer)
            {
                if (_pageLoaded)
                {
                    // The second rearm path: polling continues as long as chart responses keep
                    // arriving.
                    _cyclicReadTimer.Change(_timerTick, -1);
                }
            }
        }
    }
}
