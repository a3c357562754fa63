/*
 * Keeps a dashboard of device values on gauges up to date. It reads them once a second while the
 * page is shown and re-fetches the gauge ranges whenever the units or assignments behind them
 * change. After initialization, a GetDynamicVarMinAndMaxRequest goes to the device. Its response
 * arrives in ProcessMessage, which hands it to SetGaugesVariables to bind the secondary-variable
 * control and the min/max controls of both gauges. Loading the page starts a chain of one-shot
 * timer reads. Each read re-arms the timer only after its replies have been handled, and unloading
 * the page ends the chain. The _pageLoaded flag is shared between the UI thread and the timer and
 * reply threads, and every access to it happens under a lock on the timer.
 */
using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
using CyraRel.HartLcd.Dtm;
using CyraRel.HartUniversal.Dtm;
using ParameterIds = CyraRel.HartUniversal.Dtm.ParameterIds;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    public class DashboardViewModel : PageViewModel
    {
        /// <summary>
        /// One-shot timer that is re-armed after every cyclic read rather than running at a fixed
        /// period, so there is never more than one read outstanding.
        /// </summary>
        private readonly Timer _cyclicReadTimer;
        private bool _pageLoaded;
        private TextBoxControlViewModel _secondVariable;
        private TextBoxControlViewModel _g1Min;
        private TextBoxControlViewModel _g2Min;
        private TextBoxControlViewModel _g1Max;
        private TextBoxControlViewModel _g2Max;
        private bool _additionalParamsInitialized;
        /// <summary>
        /// Delay in milliseconds between the end of one cyclic read and the start of the next.
        /// </summary>
        private int _timerTick = 1000;

        public DashboardViewModel()
        {
            // A Timer built with only a callback has no due time, so nothing is read until
            // PageControlLoaded arms it.
            _cyclicReadTimer = new Timer(CyclicTimerTick);
            _pageLoaded = false;
        }

        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
            SendRequestForGaugeRanges();
        }

        public override void PageControlLoaded()
        {
            ((DtmUiViewModel as OnlineParameterUiViewModel)).CurrentDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            base.PageControlLoaded();
            RefreshControlData();
            lock (_cyclicReadTimer)
            {
                _pageLoaded = true;
                // Schedules a single tick one period after loading; the period is
                // Timeout.Infinite, so any further ticks come only from CyclicReadMessageHandler.
                _cyclicReadTimer.Change(_timerTick, Timeout.Infinite);
            }
        }

        private void SendRequestForGaugeRanges()
        {
            // The reply is handled in ProcessMessage, which routes it to SetGaugesVariables.
            SendRequestMessages(new Fdt.FdtList<Fdt.Dtm.DtmRequestMessage>
            {
                new GetDynamicVarMinAndMaxRequest(GetInvokeId())
            });
        }

        public override void PageControlUnloaded()
        {
            base.PageControlUnloaded();
            lock (_cyclicReadTimer)
            {
                // Once this flag is false under the same lock that guards re-arming, the reply to
                // any read still in flight will not schedule another tick, so the chain stops.
                _pageLoaded = false;
                _cyclicReadTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        protected override void CreateControlData()
        {
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.PrimaryVariableLoopCurrentId, TextBoxType.Double));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.PrimaryVariableId, TextBoxType.Double));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.SecondaryVariableId, TextBoxType.Double));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.LowerRangeValueId, TextBoxType.Double));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.UpperRangeValueId, TextBoxType.Double));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.FourthVariableId, TextBoxType.Double));
            ControlData.Add(new TextBoxControlViewModel(MpcSpecific.Dtm.ParameterIds.MinWorkTemperatureId, TextBoxType.Double));
            ControlData.Add(new TextBoxControlViewModel(MpcSpecific.Dtm.ParameterIds.MaxWorkTemperatureId, TextBoxType.Double));
        }

        private void CyclicTimerTick(object state)
        {
            try
            {
                // Reads from the DtmItem source only those parameter controls whose Refreshing
                // flag is set, with a high-priority cancel request, and routes the replies to
                // CyclicReadMessageHandler rather than the default handler.
                RefreshControlData(MmSoftware.DtmManager.ParameterExposure.DataSource.DtmItem, CancellableUiRequest.HiPriorityCancel,
                    model => model is ParameterControlViewModel && ((ParameterControlViewModel)model).Refreshing, CyclicReadMessageHandler);
            }
            catch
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
        /// Обработка ответов для перечитывания значений. В конце метода запускается след итерация.
        /// </summary>
        private void CyclicReadMessageHandler(IEnumerable<Fdt.Dtm.DtmResponseMessage> responseMessages)
        {
            DefaultMessageHandler(responseMessages);
            // Re-arming only after the replies are processed keeps about one second between the
            // end of one read and the start of the next, however slow the device is.
            lock (_cyclicReadTimer)
            {
                if (_pageLoaded)
                {
                    _cyclicReadTimer.Change(_timerTick, Timeout.Infinite);
                }
            }
        }

        public bool IsMptDev { get; set; }

        #region Gauges

        public TextBoxControlViewModel PrimaryVariableLoopCurrent
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.PrimaryVariableLoopCurrentId); }
        }

        public TextBoxControlViewModel PrimaryVariable
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.PrimaryVariableId); }
        }

        public TextBoxControlViewModel SecondaryVariable
        {
            get { return _secondVariable; }
            set { SetProperty(ref _secondVariable, value); }
        }

        public TextBoxControlViewModel G1Min
        {
            get { return _g1Min; }
            set { SetProperty(ref _g1Min, value); }
        }
        public TextBoxControlViewModel G1Max
        {
            get { return _g1Max; }
            set { SetProperty(ref _g1Max, value); }
        }

        public TextBoxControlViewModel G2Min
        {
            get { return _g2Min; }
            set { SetProperty(ref _g2Min, value); }
        }
        public TextBoxControlViewModel G2Max
        {
            get { return _g2Max; }
            set { SetProperty(ref _g2Max, value); }
        }

        private void SetGaugesVariables(GetDynamicVarMinAndMaxResponse dtmResponseMessage)
        {
            // Re-resolved on every response, because the response names which parameter currently
            // plays the secondary variable.
            var newSecondaryVariable = GetControlById<TextBoxControlViewModel>(dtmResponseMessage.SecondaryVariableId);
            if (_additionalParamsInitialized && newSecondaryVariable != SecondaryVariable)
            {
                SecondaryVariable.PropertyChanged -= VariablesUnit_PropertyChanged;
                newSecondaryVariable.PropertyChanged += VariablesUnit_PropertyChanged;
            }
            SecondaryVariable = newSecondaryVariable;
            // Runs only for the first response: later ones arrive because of the handlers hooked
            // here, and hooking them again would send repeated range requests for each change.
            if (!_additionalParamsInitialized)
            {
                foreach (var param in dtmResponseMessage.AdditionalParamsCollection)
                {
                    var paramVM = new ComboBoxControlViewModel(param);
                    paramVM.PropertyChanged += AssigmentsValuesChanged_PropertyChanged;
                    ControlData.Add(paramVM);
                }
                // PrimaryVariable is looked up by id each time, so this hooks the control created
                // in CreateControlData.
                PrimaryVariable.PropertyChanged += VariablesUnit_PropertyChanged;
                SecondaryVariable.PropertyChanged += VariablesUnit_PropertyChanged;
                _additionalParamsInitialized = true;
            }
            // Gauge limit ids can repeat across responses or coincide with controls created in
            // CreateControlData, so a control is created only when no control with that id exists
            // yet.
            AddParamIfDosntExist(dtmResponseMessage.G1ParamMinId);
            AddParamIfDosntExist(dtmResponseMessage.G1ParamMaxId);
            AddParamIfDosntExist(dtmResponseMessage.G2ParamMinId);
            AddParamIfDosntExist(dtmResponseMessage.G2ParamMaxId);

            G1Min = GetControlById<TextBoxControlViewModel>(dtmResponseMessage.G1ParamMinId);
            G1Max = GetControlById<TextBoxControlViewModel>(dtmResponseMessage.G1ParamMaxId);
            G2Min = GetControlById<TextBoxControlViewModel>(dtmResponseMessage.G2ParamMinId);
            G2Max = GetControlById<TextBoxControlViewModel>(dtmResponseMessage.G2ParamMaxId);

            // A full refresh makes the newly added limit controls get their values from the
            // device.
            RefreshControlData();
        }

        private void VariablesUnit_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A unit change makes the old gauge limits meaningless, so new ones are requested;
            // changes while the control's SyncState is None are ignored.
            if (e.PropertyName.Equals("Unit") && (sender as TextBoxControlViewModel).SyncState != ControlSyncState.None)
            {
                SendRequestForGaugeRanges();
            }
        }

        private void AssigmentsValuesChanged_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A new value in one of the extra assignment combo boxes can change which parameters
            // bound the gauges, so the ranges are fetched again.
            if (e.PropertyName.Equals("Value") && (sender as ComboBoxControlViewModel).SyncState != ControlSyncState.None)
            {
                SendRequestForGaugeRanges();
            }
        }

        private void AddParamIfDosntExist(string id)
        {
            if (ControlData.FirstOrDefault(vm => vm.Id == id) == null)
            {
                ControlData.Add(new TextBoxControlViewModel(id, TextBoxType.Double));
            }
        }
        #endregion Gauges

        protected override void HandleDtmSpecificEvent(Fdt.FdtList<Fdt.Dtm.DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);
            foreach (var message in eventMessages)
            {
                // Each OfflineDataUpdateMessage in the batch triggers its own full refresh of
                // every control.
                if (message is OfflineDataUpdateMessage)
                {
                    RefreshControlData();
                }
            }
        }
        protected override void ProcessMessage(Fdt.Dtm.DtmResponseMessage dtmResponseMessage)
        {
            // The gauge bindings are set up before the base processing sees the message.
            if (dtmResponseMessage is GetDynamicVarMinAndMaxResponse)
            {
                SetGaugesVariables(dtmResponseMessage as GetDynamicVarMinAndMaxResponse);
            }
            base.ProcessMessage(dtmResponseMessage);
        }
    }
}
