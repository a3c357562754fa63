/*
 * Drives the analog input page: loop current, primary and secondary variable, and the lower and
 * upper range values, with commands that open the span and zero dialogs. On load it fills the
 * boxes from the cache, arms a one-shot timer that reads from the device every 10 seconds, and for
 * HART 7 devices adds a channel flags combo box and shows its group. While the user edits a range
 * value, that box's Refreshing flag is off, so the cyclic read skips it and ProcessMessage drops
 * incoming values for it. Command responses trigger a fresh device read.
 */
using System;
using System.Collections.Generic;

using System.Threading;
using System.Windows;

using CyraRel.HartUniversal.Dtm;


using MmSoftware.DtmManager.DtmUiMessages;
using CyraRel.HartDevice.Dtm.Gui.OnlineUi;
using CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages;
using CyraRel.SharedLib.Dtm;

using MmSoftware.DtmManager.Gui.ViewModel;

using Fdt;
using Fdt.Dtm;

using MmSoftware.DtmManager.ParameterExposure;
using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;

namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    public class AnalogInputViewModel : PageViewModel
    {
        /// <summary>
        /// Stays false until the HART revision is known, so AddAdditionalParams retries on each
        /// load and, once done, never adds the channel flags control a second time.
        /// </summary>
        private bool isParamVersionDone = false;
        private ComboBoxControlViewModel _pvAnalogChannelFlags;
        /// <summary>
        /// Armed as a one-shot timer and also used as the lock that guards _pageLoaded.
        /// </summary>
        private readonly Timer _cyclicReadTimer;
        private bool _pageLoaded;

        private Visibility _group1Visibility = Visibility.Collapsed;

        private Visibility _group2Visibility = Visibility.Collapsed;

        /// <summary>
        /// Delay in milliseconds from the end of one device read to the start of the next, here
        /// 10000 ms.
        /// </summary>
        private readonly int _timerTick = 10 * 1000;

        public AnalogInputViewModel()
        {
            _cyclicReadTimer = new Timer(CyclicTimerTick);
            _pageLoaded = false;
        }

        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
            // Both range boxes share one pair of handlers that switch their Refreshing flag off
            // while editing and back on afterwards.
            LowerRangeValue.EditStarted += OnEditStarted;
            LowerRangeValue.EditFinished += OnEditFinished;

            UpperRangeValue.EditStarted += OnEditStarted;
            UpperRangeValue.EditFinished += OnEditFinished;
        }

        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            RefreshControlData(DataSource.Cache);
            lock (_cyclicReadTimer)
            {
                _pageLoaded = true;
                _cyclicReadTimer.Change(_timerTick, -1);
            }

            SpanCommand = new CommandHandler(GetSpan,true);
            ZeroCommand = new CommandHandler(GetZero, true);
            // Runs after polling has started, so a control added here joins the reads from the
            // next tick on.
            AddAdditionalParams();
        }
        void AddAdditionalParams()
        {
            if (!isParamVersionDone)
            {

                // Both groups start hidden; only the HART 7 branch below makes group 1 visible.
                Group1Visibility = Visibility.Collapsed;
                Group2Visibility = Visibility.Collapsed;

                var HartRevision = (DtmUiViewModel as OnlineParameterUiViewModel).DeviceHartRevision;
                // If the revision is not known yet, the flag stays false and this block runs again
                // on the next load.
                if (HartRevision != null)
                {
                    if (HartRevision.IsHart7())
                    {
                        ControlData.Add(new ComboBoxControlViewModel(ParameterIds.PvAnalogChannelFlagsId));
                        // The control is fetched back by id so that setting the property raises
                        // its change notification for the view.
                        PvAnalogChannelFlags = GetControlById<ComboBoxControlViewModel>(ParameterIds.PvAnalogChannelFlagsId);
                        Group1Visibility = Visibility.Visible;
                    }

                    isParamVersionDone = true;
                    // Refreshes from the cache so the control that was just added shows a value at
                    // once.
                    RefreshControlData(DataSource.Cache);
                }
            }
        }

        /// <summary>
        /// Editing is over, so the box is read from the device again and accepts incoming values.
        /// </summary>
        private void OnEditFinished(object sender, EventArgs e)
        {
            ((ParameterControlViewModel) (sender as TextBoxControlViewModel)).Refreshing = true;
        }

        /// <summary>
        /// Turning Refreshing off keeps both the cyclic read filter and ProcessMessage from
        /// overwriting what the user is typing.
        /// </summary>
        private void OnEditStarted(object sender, EventArgs e)
        {
            ((ParameterControlViewModel) (sender as TextBoxControlViewModel)).Refreshing = false;
        }

        public override void PageControlUnloaded()
        {
            base.PageControlUnloaded();
            lock (_cyclicReadTimer)
            {
                // With the flag cleared under the lock, the next response handler does not re-arm
                // the timer, so polling stops.
                _pageLoaded = false;
                _cyclicReadTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        protected override void CreateControlData()
        {
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.PrimaryVariableLoopCurrentId));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.PrimaryVariableId));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.SecondaryVariableId));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.LowerRangeValueId));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.UpperRangeValueId));
        }

        #region Data/Control properties
      
        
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
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.SecondaryVariableId); }
        }

        public TextBoxControlViewModel LowerRangeValue
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.LowerRangeValueId); }
        }

        public TextBoxControlViewModel UpperRangeValue
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.UpperRangeValueId); }
        }
        
        public CommandHandler SpanCommand { get; set; }
        public CommandHandler ZeroCommand { get; set; }
        public ComboBoxControlViewModel PvAnalogChannelFlags
        {
            get { return _pvAnalogChannelFlags; }
            set { SetProperty(ref _pvAnalogChannelFlags, value, "PvAnalogChannelFlags"); }
        }
        public Visibility Group1Visibility
        {
            get { return _group1Visibility; }
            set { SetProperty(ref _group1Visibility, value, "Group1Visibility"); }
        }

        public Visibility Group2Visibility
        {
            get { return _group2Visibility; }
            set { SetProperty(ref _group2Visibility, value, "Group2Visibility"); }
        }

        #endregion
        void GetSpan()
        {
            (DtmUiViewModel as OnlineParameterUiViewModel).AddPopup("RangeSpan", new List<string>() { });
        }
        void GetZero()
        {
            (DtmUiViewModel as OnlineParameterUiViewModel).AddPopup("RangeZero", new List<string>() { });
        }
        #region Reading values

        private void CyclicTimerTick(object state)
        {
            try
            {
                // The filter reads only parameter controls whose Refreshing flag is set, so a
                // range box being edited is left out of the read.
                RefreshControlData(DataSource.Device, CancellableUiRequest.NotCancellable,
                    model => (model as ParameterControlViewModel) != null && ((ParameterControlViewModel)model).Refreshing,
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
                if (_pageLoaded)
                {
                    // Re-arming only after the response is handled keeps reads from overlapping
                    // and stops them once the page is unloaded.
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
                    RefreshControlData(DataSource.Cache);
                }
            }
        }
        #endregion
        /// <summary>
        /// Filters incoming values before the base class applies them to the controls.
        /// </summary>
        protected override void ProcessMessage(DtmResponseMessage dtmResponseMessage)
        {
            try
            {
                if (dtmResponseMessage is ExecuteCommandResponse)
                {
                    // Returning here skips base.ProcessMessage for command responses; the device
                    // read started here brings in the values the command changed.
                    RefreshControlData(DataSource.Device);
                    return;
                }
                if (dtmResponseMessage is GetControlDataResponse)
                {
                    // Filtering runs only when at least one range box is being edited; if both are
                    // refreshing, the response passes through unchanged.
                    if (!(LowerRangeValue.Refreshing && UpperRangeValue.Refreshing))
                    {
                        // The clone gives a copy to loop over while the original's parameter list
                        // is cleared and refilled.
                        GetControlDataResponse response = ((dtmResponseMessage as GetControlDataResponse)).Clone() as GetControlDataResponse;
                        (dtmResponseMessage as GetControlDataResponse).ParameterInfos.Clear();
                        foreach (KeyValuePair<ParameterLookingInfo, ParameterUiInfo> kvp in response.ParameterInfos)
                        {
                            // For example, with the lower range box in edit and a response holding
                            // lower range, upper range and PV, the refilled list keeps only upper
                            // range and PV.
                            if (kvp.Key.ParameterId == ParameterIds.LowerRangeValueId && !LowerRangeValue.Refreshing)
                                continue;
                            if (kvp.Key.ParameterId == ParameterIds.UpperRangeValueId && !UpperRangeValue.Refreshing)
                                continue;
                            (dtmResponseMessage as GetControlDataResponse).ParameterInfos.Add(kvp.Key, kvp.Value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An error is logged, and the message still goes on to the base handler in
                // whatever state it has reached.
                LogException("ProcessMessages", ex);
            }

            base.ProcessMessage(dtmResponseMessage);
        }
    }
}
