/*
 * Polls a transmitter for its device-specific status bits, shows the tab set that fits the device
 * type and raises alarms when a status bit switches on. A one-shot timer fires ten seconds after
 * initialization. While the page is still uninitialized, that tick sends an init request and a
 * status read. The init response records whether it succeeded. The next control-data response then
 * marks the page initialized and picks the tabs. The first data response after that arms alarm
 * handling and checks every bit once. After each cyclic read completes, the timer is re-armed, so
 * reads never overlap. Alarms are found by comparing each bit with its previous value.
 */
namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.InteropServices;
    using CyraRel.HartDevice.Dtm.Configuration;
    using CyraRel.HartDevice.Dtm.Gui.OnlineUi;
    using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
    using CyraRel.HartUniversal.Dtm;
    using CyraRel.SharedLib.Dtm;
    using Fdt;
    using Fdt.Dtm;
    using MmSoftware.DtmManager.Gui.ViewModel;
    using MmSoftware.DtmManager.DtmUiMessages;
    using MmSoftware.DtmManager.ParameterExposure;
    using System.Windows;
    using Microsoft.Win32;
    using System.Threading;
    using FlagsConfig = SharedLib.Dtm.FlagsConfig;

    public class DeviceSpecStatusViewModel : PageViewModel
    {
        /// <summary>
        /// One-shot timer: it is always armed with Timeout.Infinite as the period, so every further
        /// tick needs an explicit Change call; the timer object also serves as the lock for that
        /// call.
        /// </summary>
        private readonly Timer _cyclicReadTimer;
        /// <summary>
        /// Delay in milliseconds between the end of one cyclic read and the next tick, ten seconds.
        /// </summary>
        private readonly int _timerTick = 10000;
        private bool _pageLoaded;
        /// <summary>
        /// Starts true, so the first tick sends the init requests; it becomes false only when a
        /// control-data response arrives after a successful init response.
        /// </summary>
        private bool _notInitialized = true;
        private string _initStatus;
        /// <summary>
        /// Holds the Success flag of the latest init response; the next control-data response
        /// leaves the uninitialized state only if it is true.
        /// </summary>
        private bool _notInitializedWaitToRefresh;
        /// <summary>
        /// Set before the init requests are sent (the answer can come back before the send
        /// returns) and cleared by the init response, so ticks in between do not send them again.
        /// </summary>
        private bool _inProgress;
        /// <summary>
        /// Stays false until the first control-data response after initialization has been applied;
        /// until then, value changes raise no alarms.
        /// </summary>
        private bool _readyToSetValues;
        private Visibility _tabsVisibility = Visibility.Collapsed;
        private Visibility _tabsHart7Visibility = Visibility.Collapsed;
        private Visibility _mpcMptTabsVisibility = Visibility.Collapsed;
        private Visibility _mspTabsVisibility = Visibility.Collapsed;
        private bool AddedAdditionalParams;
        private int _selectedTabIndex;
        /// <summary>
        /// One entry per status bit (25 × 8 = 200), holding the value last seen while the bit was
        /// visible, for detecting false-to-true changes.
        /// </summary>
        private List<PreviousStatusValues> _previousStatusValuesList = new List<PreviousStatusValues>();


        public DeviceSpecStatusViewModel()
        {
            // The single-callback Timer constructor leaves the timer disarmed; CustomInitialize
            // arms it.
            _cyclicReadTimer = new Timer(CyclicTimerTick);
            _pageLoaded = false;
        }

        protected override void CustomInitialize()
        {
            InitParamsCollection();
            RefreshPageSummaryState();
            // Arms the first tick ten seconds from now, under the same lock that the read callback
            // uses to re-arm it.
            lock (_cyclicReadTimer)
            {
                _pageLoaded = true;
                _cyclicReadTimer.Change(_timerTick, Timeout.Infinite);
            }
            _tabsVisibility = Visibility.Collapsed;
            _tabsHart7Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Builds a 25 × 8 grid for the view: outer index i is the status byte, inner index j is
        /// the bit, so byte 3, bit 5 is the control with id "Fld_dev_stat3_5". It finds each
        /// control by the same id pattern used in CreateControlData, so both methods must keep the
        /// pattern and bounds in step.
        /// </summary>
        private void InitParamsCollection()
        {
            TransmitterSpecificStatus = new ObservableCollection<ObservableCollection<CheckBoxControlViewModel>>();

            for (int i = 0; i < 25; i++)
            {
                ObservableCollection<CheckBoxControlViewModel> bitCollection = new ObservableCollection<CheckBoxControlViewModel>();
                TransmitterSpecificStatus.Add(bitCollection);
                for (int j = 0; j < 8; j++)
                {
                    string id = string.Format("Fld_dev_stat{0}_{1}", i, j);
                    CheckBoxControlViewModel controlViewModel = GetControlById<CheckBoxControlViewModel>(id);
                    bitCollection.Add(controlViewModel);
                }
            }
        }

        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
        }

        public override void PageControlUnloaded()
        {
            base.PageControlUnloaded();
            lock (_cyclicReadTimer)
            {
                _pageLoaded = false;
            }
        }

        protected override void CreateControlData()
        {
            ControlData.Add(new CheckBoxControlViewModel(ParameterIds.OperatingMode1Id));
            ControlData.Add(new CheckBoxControlViewModel(ParameterIds.OperatingMode2Id));
            ControlData.Add(new CheckBoxControlViewModel(ParameterIds.DeviceChangedFlagId));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.SoftwareRevisionId, TextBoxType.INTEGER));
            ControlData.Add(new TextBoxControlViewModel(ParameterIds.UniversalCommandRevisionId, TextBoxType.STRING));
            // Creates the 200 status-bit checkboxes. Each one gets the alarm handler and a
            // previous value of false, so a bit that is already set at the first read counts as
            // switching on.
            for (int i = 0; i < 25; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    string id = string.Format("Fld_dev_stat{0}_{1}", i, j);
                    CheckBoxControlViewModel cb = new CheckBoxControlViewModel(id);
                    cb.PropertyChanged += AddAlarmWhenValueChanged;
                    ControlData.Add(cb);
                    _previousStatusValuesList.Add(new PreviousStatusValues(id, false));
                }
            }
        }

        /// <summary>
        /// Mutable record of one status bit's last seen value, matched to its checkbox by Id.
        /// </summary>
        public class PreviousStatusValues
        {
            public string Id;
            public bool value;

            public PreviousStatusValues(string id, bool value)
            {
                Id = id;
                this.value = value;
            }
        }

        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; }
            set { SetProperty(ref _selectedTabIndex, value, "SelectedTabIndex"); }
        }

        public Visibility Mpc5TabsVisibility
        {
            get { return _tabsVisibility; }
            set { SetProperty(ref _tabsVisibility, value, "Mpc5TabsVisibility"); }
        }

        public Visibility MspTabsVisibility
        {
            get { return _mspTabsVisibility; }
            set { SetProperty(ref _mspTabsVisibility, value, "MspTabsVisibility"); }
        }


        public Visibility MpcMptTabsVisibility
        {
            get { return _mpcMptTabsVisibility; }
            set { SetProperty(ref _mpcMptTabsVisibility, value, "MpcMptTabsVisibility"); }
        }

        public Visibility Mpc5Hart7TabsVisibility
        {
            get { return _tabsHart7Visibility; }
            set { SetProperty(ref _tabsHart7Visibility, value, "Mpc5Hart7TabsVisibility"); }
        }

        public CheckBoxControlViewModel OperatingMode1
        {
            get { return GetControlById<CheckBoxControlViewModel>(ParameterIds.OperatingMode1Id); }
        }

        public CheckBoxControlViewModel OperatingMode2
        {
            get { return GetControlById<CheckBoxControlViewModel>(ParameterIds.OperatingMode2Id); }
        }

        public CheckBoxControlViewModel DeviceChangedFlag
        {
            get { return GetControlById<CheckBoxControlViewModel>(ParameterIds.DeviceChangedFlagId); }
        }

        public TextBoxControlViewModel HartRevision
        {
            get { return GetControlById<TextBoxControlViewModel>(ParameterIds.UniversalCommandRevisionId); }
        }

        /// <summary>
        /// The Mpc5 CPU software revision controls; null until a successful init added them.
        /// </summary>
        public TextBoxControlViewModel CpuSoftwareMajorRevision
        {
            get { return GetControlById<TextBoxControlViewModel>(MpcSpecific.Dtm.ParameterIds.CpuSoftwareMajorRevisionId); }
        }

        public TextBoxControlViewModel CpuSoftwareMinorRevision
        {
            get { return GetControlById<TextBoxControlViewModel>(MpcSpecific.Dtm.ParameterIds.CpuSoftwareMiniorRevisionId); }
        }

        public ObservableCollection<ObservableCollection<CheckBoxControlViewModel>> TransmitterSpecificStatus
        {
            get;
            set;
        }

        public string InitStatus
        {
            get { return _initStatus; }
            set { SetProperty(ref _initStatus, value, "InitStatus"); }
        }

        public bool NotInitialized
        {
            get { return _notInitialized; }
            set { SetProperty(ref _notInitialized, value, "NotInitialized"); }
        }

        /// <summary>
        /// Runs on a thread-pool thread. Before initialization, and only when no init is pending,
        /// it clears every checkbox and then sends the init request together with a status read
        /// (HartUniversalCommand.ReadOutputDevicesStatus, with alarm display off). Every tick then
        /// starts the cyclic device read; an exception re-arms the timer, as the read's answer does.
        /// </summary>
        private void CyclicTimerTick(object state)
        {
            try
            {
                if (NotInitialized && !_inProgress)
                {
                    foreach (ControlViewModel control in ControlData)
                    {
                        if (control is CheckBoxControlViewModel)
                        {
                            (control as CheckBoxControlViewModel).UpdateValue(false);
                        }
                    }

                    InitStatus = "Loading revision from device ...";
                    _inProgress = true;
                    SendCancellableRequestMessages(new FdtList<DtmRequestMessage>
                    {
                        new InitDiagnosticDeviceRequest(GetInvokeId()),
                        new ExecuteCommandRequest(GetInvokeId()) {CommandId = (byte) HartUniversalCommand.ReadOutputDevicesStatus, DisplayAlarm = false}
                    });
                }

                // Reads from the device only the parameter controls whose Refreshing flag is set.
                // The responses go to CyclicReadMessageHandler, which re-arms the timer, so the
                // next tick comes ten seconds after this read finishes, not ten seconds after it
                // started.
                RefreshControlData(DataSource.Device, CancellableUiRequest.DoPleaseAllocationNotAvailableDomainAccessError, model => model is ParameterControlViewModel && ((ParameterControlViewModel)model).Refreshing, CyclicReadMessageHandler);
                RefreshControlData(DataSource.DataModel);
            }
            catch (Exception exception)
            {
                lock (_cyclicReadTimer)
                {
                    _cyclicReadTimer.Change(_timerTick, Timeout.Infinite);
                }
            }
        }

        /// <summary>
        /// Called for any property change on a status checkbox, and directly with null event args
        /// from ProcessMessage, so it ignores which property changed. It does nothing before
        /// initialization and before the first post-init data response.
        /// </summary>
        private void AddAlarmWhenValueChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!NotInitialized && _readyToSetValues)
            {
                List<Alarm> alarmList = new List<Alarm>();
                CheckBoxControlViewModel controlVM = sender as CheckBoxControlViewModel;
                // Hidden bits are skipped entirely and their previous value is not updated; a bit
                // that is true while hidden therefore raises an alarm on its first visible change
                // notification.
                if (controlVM.Visible)
                {
                    if (controlVM.Value == true)
                    {
                        
                        PreviousStatusValues statusItem = _previousStatusValuesList.FirstOrDefault(previousStatusItem => previousStatusItem.Id == controlVM.Id);
                        // An alarm is raised only on a false-to-true edge. If the bit was false
                        // and is now true, one alarm is added; further notifications while it
                        // stays true find previous = true and add nothing.
                        if (statusItem != null && statusItem.value == false)
                        {
                            // The alarm level comes from the first flag-level entry whose Flag
                            // contains this checkbox's Unit text; with no match it is "H". For
                            // example, a match with Level 2 gives "M". Unit also serves as the
                            // alarm token.
                            FlagsConfig.FlagLevel flagLevel =
                                FlagsConfig.FlagLevelCollection.FirstOrDefault(x => x.Flag.Contains(controlVM.Unit));

                            alarmList.Add(new Alarm
                            {
                                Time = DateTime.Now,
                                AlarmLevel = flagLevel == null ? "H" : ConvertAlarmLevel(flagLevel.Level),
                                AlarmToken = controlVM.Unit,
                                Id = controlVM.Id
                            });
                        }
                    }

                    // The stored value follows the bit both ways, so when a bit falls back to
                    // false, its next rise alarms again.
                    var previousStatusItem2 = _previousStatusValuesList.FirstOrDefault(previousStatusItem => previousStatusItem.Id == controlVM.Id);
                    if (previousStatusItem2 != null)
                    {
                        previousStatusItem2.value = controlVM.Value;
                    }
                }

                // The list is handed over even when it is empty, but not while the selected page's
                // view model text contains "ProofTest"; edges that occur then are still recorded
                // above, so they are not reported later. A selected node without a page (the menu
                // line) hands it over too.
                if (((OnlineParameterUiViewModel) DtmUiViewModel).PageSelectorViewModel.SelectedNode.PageViewModel?.ToString().Contains("ProofTest") != true)
                {
                    ((OnlineParameterUiViewModel) DtmUiViewModel).AlarmsViewerViewModel.AddAlarm(alarmList);
                }
            }
        }

        /// <summary>
        /// Completion callback for the cyclic read. It passes the responses to the default handler
        /// first and then re-arms the one-shot timer; this re-arm is the only thing that keeps
        /// polling going after the first tick.
        /// </summary>
        private void CyclicReadMessageHandler(IEnumerable<DtmResponseMessage> responseMessages)
        {
            // Will call message handler using simple message handling method
            DefaultMessageHandler(responseMessages);

            lock (_cyclicReadTimer)
            {
                _cyclicReadTimer.Change(_timerTick, Timeout.Infinite);
            }
        }

        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);

            foreach (DtmEventMessage dtmEventMessage in eventMessages)
            {
                if (dtmEventMessage is OfflineDataUpdateMessage)
                {
                    RefreshControlData(DataSource.DataModel);
                }
            }
        }

        protected override void ProcessMessage(DtmResponseMessage dtmResponseMessage)
        {
            bool baseProcessed = false;
            try
            {
                // Updates the init status text and stores the response's Success flag. It also
                // copies the resource provider and CPU revision into the shared online UI view
                // model. Clearing _inProgress and returning early keeps the response away from the
                // base handler and lets a later tick retry if Success was false.
                if (dtmResponseMessage is InitDiagnosticDeviceResponse)
                {
                    RefreshControlData(DataSource.DataModel);

                    InitStatus = ((InitDiagnosticDeviceResponse) dtmResponseMessage).Status;

                    _notInitializedWaitToRefresh = ((InitDiagnosticDeviceResponse)dtmResponseMessage).Success;

                    // AddedAdditionalParams limits this block to one run after a successful init;
                    // the two CPU revision controls are added only when the electronic type of
                    // the device name is exactly "Mpc5".
                    if (_notInitializedWaitToRefresh && AddedAdditionalParams == false)
                    {
                        if (DeviceCasing.GetDtmElectrnicType(((OnlineParameterUiViewModel)DtmUiViewModel).DeviceName) == "Mpc5")
                        {
                            ControlData.Add(new TextBoxControlViewModel(MpcSpecific.Dtm.ParameterIds.CpuSoftwareMajorRevisionId, TextBoxType.MpcHexSoftwareRevision));
                            ControlData.Add(new TextBoxControlViewModel(MpcSpecific.Dtm.ParameterIds.CpuSoftwareMiniorRevisionId, TextBoxType.MpcHexSoftwareRevision));
                            OnPropertyChanged(nameof(CpuSoftwareMajorRevision));
                            OnPropertyChanged(nameof(CpuSoftwareMinorRevision));
                        }
                        AddedAdditionalParams = true;
                    }

                    ((OnlineParameterUiViewModel)DtmUiViewModel).DeviceModelResourceProvider = ((InitDiagnosticDeviceResponse)dtmResponseMessage).ParameterResourceProvider;
                    ((OnlineParameterUiViewModel)DtmUiViewModel).DeviceCpuRevision = ((InitDiagnosticDeviceResponse)dtmResponseMessage).DeviceCpuRevision;
                    _inProgress = false;
                    return;
                }


                if (dtmResponseMessage is GetControlDataResponse)
                {
                    // While uninitialized, a data response ends initialization only after a
                    // successful init response, and then picks the tabs; otherwise NotInitialized
                    // stays true and the next tick sends the init requests again. In both cases
                    // the response still reaches the base handler at the end.
                    if (NotInitialized)
                    {
                        if (_notInitializedWaitToRefresh)
                        {
                            NotInitialized = false;
                            string deviceDtmType = DeviceCasing.GetDtmElectrnicType(((OnlineParameterUiViewModel)DtmUiViewModel).DeviceName);
                            ShowTabs(deviceDtmType);
                        }
                    }
                    else
                    {
                        // The first data response after initialization is applied by the base
                        // handler while _readyToSetValues is still false, so the resulting value
                        // changes raise no alarms. The page then sets the flag and runs the alarm
                        // check on every checkbox once, so bits that are already on are reported;
                        // the return stops the base handler from applying the response twice.
                        if (!_readyToSetValues)
                        {
                            base.ProcessMessage(dtmResponseMessage);
                            baseProcessed = true;
                            _readyToSetValues = true;
                            foreach (ControlViewModel control in ControlData)
                            {
                                if (control is CheckBoxControlViewModel)
                                {
                                    AddAlarmWhenValueChanged(control, null);
                                }
                            }
                            return;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                LogException("ProcessMessages", exception);
            }
            if (!baseProcessed)
            {
                base.ProcessMessage(dtmResponseMessage);
            }
        }

        /// <summary>
        /// Only ever turns tabs on. The default tab index is 10; "Mpc" or "Mpt" in the type shows
        /// the shared tabs; "Msp" shows its own tabs and selects index 1. For exactly "Mpc5", HART
        /// revision below 7 shows the Mpc5 tabs, otherwise the HART 7 set; so "Mpc5" with revision
        /// 7 shows the shared and HART 7 tabs and keeps index 10.
        /// </summary>
        private void ShowTabs(string deviceDtmType)
        {
            SelectedTabIndex = 10;
            if (deviceDtmType.Contains("Mpc") || deviceDtmType.Contains("Mpt"))
            {
                MpcMptTabsVisibility = Visibility.Visible;
            }
            if (deviceDtmType.Contains("Msp"))
            {
                MspTabsVisibility = Visibility.Visible;
                SelectedTabIndex = 1;
            }
            if (deviceDtmType == "Mpc5")
            {
                if (((OnlineParameterUiViewModel)DtmUiViewModel).DeviceHartRevision.Revision < CyraRel.HartDevice.Dtm.Shared.Constants.Hart7)
                {
                    Mpc5TabsVisibility = Visibility.Visible;
                }
                else
                {
                    Mpc5Hart7TabsVisibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Maps levels 1, 2 and 3 to "L", "M" and "H"; any other level, including 0 or a negative
        /// value, also gives "H".
        /// </summary>
        public string ConvertAlarmLevel(int level)
        {
            switch (level)
            {
                case 1:
                    return "L";
                case 2:
                    return "M";
                case 3:
                    return "H";
                default:
                    return "H";
            }
        }
    }
}
