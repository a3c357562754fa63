/*
 * Shows and edits a device's analog-output settings: the loop current, the current alarm, the
 * range mode and the trim points. The loop current is re-read every two seconds while the page is
 * loaded. After the first control-data response, the device's revision decides whether a
 * loop-current-mode control (HART 7 devices) and a filtration control are added. Each extra
 * control comes with a visibility flag that shows its group in the view. The filtration control is
 * a text box, but the view edits it through a combo box. Two property-change handlers keep
 * FiltrationSelectedIndex and Filtration.Value in step, each guarded so they do not feed each
 * other endlessly. The cyclic read uses the same one-shot, re-arm-after-reply timer scheme as the
 * dashboard page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

using CyraRel.HartLcd.Dtm;
using CyraRel.HartUniversal.Dtm;
using CyraRel.MpcSpecific.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.Parameter.Types;
using System.Threading;
using Fdt.Dtm;
using System.Windows;

namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    public class AnalogOutputViewModel : PageViewModel
    {
        /// <summary>
        /// One-shot timer re-armed only after each read's replies are handled; the lock on it also
        /// guards _pageLoaded.
        /// </summary>
        private readonly Timer _cyclicReadTimer;

        private ComboBoxControlViewModel _loopCurrentMode;
        private TextBoxControlViewModel _filtration;
        /// <summary>
        /// Set once the revision-dependent controls have been added, so later control-data
        /// responses do not add them again.
        /// </summary>
        private bool isParamVersionDone;

        private bool _pageLoaded;

        private ObservableCollection<ComboBoxItemViewModel> _filtrationItemsSource;
        private int _filtrationSelectedIndex;

        /// <summary>
        /// Delay in milliseconds between the end of one cyclic read and the start of the next.
        /// </summary>
        private int _timerTick = 2000;

        /// <summary>
        /// Both optional groups stay hidden until AddAdditionalParams finds a device revision that
        /// supports them.
        /// </summary>
        private Visibility _group1Visibility = Visibility.Collapsed;
        private Visibility _group2Visibility = Visibility.Collapsed;

        public AnalogOutputViewModel()
        {
            _cyclicReadTimer = new Timer(CyclicTimerTick);
            _pageLoaded = false;

        }

        protected override void CreateControlData()
        {
            ControlData.Add(new TextBoxControlViewModel(HartUniversal.Dtm.ParameterIds.PrimaryVariableLoopCurrentId, TextBoxType.Double));
            ControlData.Add(new ComboBoxControlViewModel(MpcSpecific.Dtm.ParameterIds.CurrentAlarmId));
            ControlData.Add(new ComboBoxControlViewModel(MpcSpecific.Dtm.ParameterIds.CurrentRangeModeId));
            ControlData.Add(new TextBoxControlViewModel(MpcSpecific.Dtm.ParameterIds.CurrentLowerTrimPointId, TextBoxType.Double));
            ControlData.Add(new TextBoxControlViewModel(MpcSpecific.Dtm.ParameterIds.CurrentUpperTrimPointId, TextBoxType.Double));
        }
        private void AddAdditionalParams()
        {
            // If the device revision is not known yet, nothing is marked done, and the check
            // repeats on the next control-data response.
            if (!isParamVersionDone)
            {
                Group1Visibility = Visibility.Collapsed;
                Group2Visibility = Visibility.Collapsed;
                var revision = (DtmUiViewModel as OnlineParameterUiViewModel).DeviceHartRevision;
                if (revision != null)
                {
                    if (revision.IsHart7())
                    {
                        ControlData.Add(new ComboBoxControlViewModel(HartUniversal.Dtm.ParameterIds.LoopCurrentModeId));
                        LoopCurrentMode = GetControlById<ComboBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.LoopCurrentModeId);
                        Group1Visibility = Visibility.Visible;
                    }

                    // Filtration is offered only when the CPU software major version is at least 3
                    // and the hardware major version is exactly 3: software 3.x or 4.x on hardware
                    // 3.x qualifies, while hardware 2.x or 4.x does not.
                    if (revision.DeviceCpuSoftRevision.Major >= 3 && revision.DeviceCpuHardRevision.Major == 3)
                    {
                        // The item list is built before Filtration is assigned.
                        // InitFiltrationItems sets the index to -1, which PagePropertyChanged
                        // ignores, so the still-null Filtration is never touched.
                        InitFiltrationItems();
                        ControlData.Add(new TextBoxControlViewModel(MpcSpecific.Dtm.ParameterIds.FiltrationId, TextBoxType.Enum));
                        Filtration = GetControlById<TextBoxControlViewModel>(MpcSpecific.Dtm.ParameterIds.FiltrationId);
                        Group2Visibility = Visibility.Visible;
                        Filtration.PropertyChanged += Filtration_PropertyChanged;
                    }

                    isParamVersionDone = true;
                    // Reads the newly added controls so they show device values at once instead of
                    // waiting for the next full refresh.
                    RefreshControlData(MmSoftware.DtmManager.ParameterExposure.DataSource.DtmItem);
                }
            }
        }

        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
            // Subscribes to device events directly on the messaging service, and to this page's
            // own property changes to catch selections made in the combo box.
            GetDtmUiMessaging().DtmSpecificEventOccured += HandleDtmSpecificEvent;
            PropertyChanged += PagePropertyChanged;
        }

        private void Filtration_PropertyChanged (object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                // Maps the device value to a combo index. For example, a Value of "2" selects the
                // item whose Value is 2. A value matching no item gives FirstOrDefault null,
                // IndexOf returns -1, and the selection clears.
                FiltrationSelectedIndex = FiltrationItemsSource.IndexOf(FiltrationItemsSource.FirstOrDefault(i => i.Value == Convert.ToInt16(Filtration.Value)));
            }
        }

        private void PagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An index of -1 or a missing item list means there is nothing to write back, which
            // also covers the reset done by InitFiltrationItems.
            if (e.PropertyName == "FiltrationSelectedIndex" && FiltrationSelectedIndex != -1 && FiltrationItemsSource != null)
            {
                string currentValue = FiltrationItemsSource[FiltrationSelectedIndex].Value.ToString();
                // When a device read has just set the index, the item's value already equals
                // Filtration.Value, so nothing is written back. Only a real user choice changes
                // the parameter.
                if (Filtration.Value != currentValue)
                {
                    Filtration.Value = currentValue;
                }
            }
        }

        private void InitFiltrationItems()
        {
            FiltrationItemsSource = new ObservableCollection<ComboBoxItemViewModel>();

            // Each enumeration entry becomes a combo item whose caption is translated for the UI's
            // current culture and whose value is the raw entry value compared in
            // Filtration_PropertyChanged.
            foreach (EnumerationEntry entry in MpcSpecific.Dtm.ParametersEnumeration.FiltrationEntires)
            {
                FiltrationItemsSource.Add(new ComboBoxItemViewModel
                {
                    Caption = (DtmUiViewModel as OnlineParameterUiViewModel).DeviceModelResourceProvider.TranslateToken(entry.Caption, DtmUiViewModel.CurrentCulture),
                    Value = entry.Value
                });
            }
            // Leaves nothing selected until the first filtration value arrives from the device.
            FiltrationSelectedIndex = -1;
        }

        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            RefreshControlData();
            lock (_cyclicReadTimer)
            {
                _pageLoaded = true;
                // Schedules a single tick one period after loading; further ticks come only from
                // CyclicReadMessageHandler.
                _cyclicReadTimer.Change(_timerTick, Timeout.Infinite);
            }
            
        }

        public override void PageControlUnloaded()
        {
            base.PageControlUnloaded();
            lock (_cyclicReadTimer)
            {
                // Clearing the flag under the timer lock ensures that the reply to a read still in
                // flight will not re-arm the timer.
                _pageLoaded = false;
                _cyclicReadTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        #region cyclic read logic 

        private void CyclicTimerTick(object state)
        {
            try
            {
                // Reads from the DtmItem source only the parameter controls whose Refreshing flag
                // is set, with a high-priority cancel request, and sends the replies to
                // CyclicReadMessageHandler.
                RefreshControlData(MmSoftware.DtmManager.ParameterExposure.DataSource.DtmItem, CancellableUiRequest.HiPriorityCancel,
                    model => model is ParameterControlViewModel && ((ParameterControlViewModel)model).Refreshing, CyclicReadMessageHandler);
            }
            catch
            {
                // No reply will re-arm the timer, so schedule the next tick here.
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
            lock (_cyclicReadTimer)
            {
                if (_pageLoaded)
                {
                    // Re-arming after the replies are handled keeps reads from overlapping and
                    // ends the chain once the page is unloaded.
                    _cyclicReadTimer.Change(_timerTick, Timeout.Infinite);
                }
            }
        }

        #endregion cyclic read logic 

        #region Constants Being Controlled

        /// <summary>
        /// The fixed controls from CreateControlData are looked up by id on every get, so they need
        /// no backing fields.
        /// </summary>
        public TextBoxControlViewModel PrimaryVariableLoopCurrent
        {
            get { return GetControlById<TextBoxControlViewModel>(HartUniversal.Dtm.ParameterIds.PrimaryVariableLoopCurrentId); }
        }

        public ComboBoxControlViewModel CurrentAlarm
        {
            get { return GetControlById<ComboBoxControlViewModel>(MpcSpecific.Dtm.ParameterIds.CurrentAlarmId); }
        }

        public ComboBoxControlViewModel CurrentRangeMode
        {
            get { return GetControlById<ComboBoxControlViewModel>(MpcSpecific.Dtm.ParameterIds.CurrentRangeModeId); }
        }

        public TextBoxControlViewModel LowerCurrentTrimPoint
        {
            get { return GetControlById<TextBoxControlViewModel>(MpcSpecific.Dtm.ParameterIds.CurrentLowerTrimPointId); }
        }

        public TextBoxControlViewModel UpperCurrentTrimPoint
       {
            get { return GetControlById<TextBoxControlViewModel>(MpcSpecific.Dtm.ParameterIds.CurrentUpperTrimPointId); }
        }

        /// <summary>
        /// LoopCurrentMode and Filtration exist only after AddAdditionalParams, so they are stored
        /// and raise change notifications that let bindings pick them up once they appear.
        /// </summary>
        public ComboBoxControlViewModel LoopCurrentMode
        {
            get { return _loopCurrentMode; }
            set { SetProperty(ref _loopCurrentMode, value); }
        }

        public TextBoxControlViewModel Filtration
        {
            get { return _filtration; }
            set { SetProperty(ref _filtration, value); }
        }

        public int FiltrationSelectedIndex
        {
            get { return _filtrationSelectedIndex; }
            set { SetProperty(ref _filtrationSelectedIndex, value); }
        }

        public ObservableCollection<ComboBoxItemViewModel> FiltrationItemsSource
        {
            get { return _filtrationItemsSource; }
            set { SetProperty(ref _filtrationItemsSource, value); }
        }

        public Visibility Group1Visibility
        {
            get { return _group1Visibility; }
            set { SetProperty(ref _group1Visibility, value); }
        }
        public Visibility Group2Visibility
        {
            get { return _group2Visibility; }
            set { SetProperty(ref _group2Visibility, value); }
        }
        #endregion Constants Being Controlled
        protected override void ProcessMessage(DtmResponseMessage dtmResponseMessage)
        {
            base.ProcessMessage(dtmResponseMessage);
            // Runs after the base handling so that DeviceHartRevision can already be set when the
            // revision is checked. Exceptions are logged rather than thrown, so processing of the
            // response goes on even when adding controls fails.
            if (dtmResponseMessage is GetControlDataResponse)
            {
                try
                {
                    AddAdditionalParams();
                }
                catch (Exception e)
                {
                    LogException("ProcessMessages", e);
                }
            }
        }
        protected override void HandleDtmSpecificEvent(Fdt.FdtList<Fdt.Dtm.DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);
            foreach (var message in eventMessages)
            {
                // Each OfflineDataUpdateMessage in the batch triggers a full refresh of all
                // controls.
                if (message is OfflineDataUpdateMessage)
                {
                    RefreshControlData();
                }
            }
        }
    }
}
