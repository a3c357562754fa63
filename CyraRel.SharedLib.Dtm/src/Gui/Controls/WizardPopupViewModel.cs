/*
 * Backs a wizard popup that shows one read-write text box for each given parameter id and keeps
 * those values current. The constructor connects to the host DtmUiViewModel, translates the
 * captions, subscribes to culture changes and starts a one-shot timer. Each tick asks the device
 * for the values of refreshing parameter controls, and the response handler rearms the timer only
 * while the page is loaded, so reads never overlap. The _pageLoaded flag is shared between the UI
 * thread and timer callbacks and is guarded by locking the timer object. Offline data update
 * events reload offline values, and closing clears the host's popup collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Cyrarel.Sharedlib.Dtm.Properties;
using CyraRel.SharedLib.Dtm.PopupScenarios;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager;
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.Gui;
using MmSoftware.DtmManager.Gui.ViewModel;
using System.Threading;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.ParameterExposure;

namespace CyraRel.SharedLib.Dtm.Gui.Controls
{
    public class WizardPopupViewModel : PageViewModel
    {
        private string _popupTitle;
        private Visibility _previousBtnVisible = Visibility.Hidden;
        private Visibility _closeBtnVisible;
        private Visibility _nextBtnVisible;
        private bool _closeBtnEnabled = true;
        private bool _nextBtnEnabled = true;
        private bool _previousBtnEnabled;
        private string _popupAdditionalTitle;
        private string _previousBtnContent;
        private string _previousBtnContentToken;
        private string _nextBtnContent;
        private string _nextBtnContentToken;
        private string _closeBtnContent;
        private FrameworkElement _mainPopupContent;
        private DtmUiViewModel _onlineVM;
        private List<string> _parameterIds;
        private Visibility _inProgress = Visibility.Collapsed;
        private string _deviceResponse;
        /// <summary>
        /// Created with no due time, so it does not fire until InitializeTimer calls Change. It
        /// also serves as the lock object for _pageLoaded.
        /// </summary>
        private readonly System.Threading.Timer _cyclicReadTimer;
        /// <summary>
        /// The delay in milliseconds from arming the timer to the next device read. Because the
        /// timer is rearmed only after a response, reads happen at most once per 500 ms plus the
        /// device's response time.
        /// </summary>
        private int _timerTick = 500;
        /// <summary>
        /// Read and written only under lock on _cyclicReadTimer. Setting it to false stops the read
        /// cycle after the next response.
        /// </summary>
        private bool _pageLoaded;

        private ObservableCollection<UserControl> _onlinePopupContent;

        private CommandHandler<object> _nextBtnCommand;
        private CommandHandler _previousBtnCommand;
        private CommandHandler _closeBtnCommand;

        /// <summary>
        /// The order of parameterIds matters: the first three entries become Param1, Param2 and
        /// Param3.
        /// </summary>
        public WizardPopupViewModel(String title, List<string> parameterIds, DtmUiViewModel dtmUiViewModel, ObservableCollection<UserControl> onlinePopupContent)
        {
            _onlineVM = dtmUiViewModel;
            _parameterIds = parameterIds;
            _cyclicReadTimer = new System.Threading.Timer(CyclicTimerTick);
            _pageLoaded = false;
            _onlinePopupContent = onlinePopupContent;

            // CreateControlData reads _parameterIds, so the fields above are assigned before this
            // call.
            Initialize(dtmUiViewModel);

            PopupTitle = title;
            // The untranslated text is kept as a token so that InitializeTranslation can translate
            // it again after a culture change.
            PopupTitleToken = title;
            PopupAdditionalTitle = "";
            PopupAdditionalTitleToken = "";

            // These setters translate at once. CloseBtnContentToken is a plain property, so the
            // Close caption gets its text only from InitializeTranslation below.
            PreviousBtnContentToken = "Previous";
            NextBtnContentToken = "Next";
            CloseBtnContentToken = "Close";

            CloseBtnCommand = new CommandHandler(ClosePopup, true);




            ScenarioBuilder myScenarioBuilder = new ScenarioBuilder(this);

            _onlineVM.CurrentCultureChanged += CurrentCultureChanged;
            InitializeTranslation();

            // Loads offline values first, then arms the first device read 500 ms later.
            InitializeTimer();//Initiate timer response

        }




        #region PageViewModel members

        /// <summary>
        /// Adds one ReadWrite text box per id, in list order. An empty list yields a page with no
        /// controls.
        /// </summary>
        protected override void CreateControlData()
        {
            foreach (string paraId in _parameterIds)
            {
                ControlData.Add(new TextBoxControlViewModel(paraId, TextBoxType.ReadWrite));

            }
        }



        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();

            // This subscription routes DTM events to HandleDtmSpecificEvent, where offline data
            // updates trigger a reload.
            GetDtmUiMessaging().DtmSpecificEventOccured += HandleDtmSpecificEvent;
        }



        /// <summary>
        /// Passing Timeout.Infinite as the period makes each arming fire only once. Calling this
        /// again after PageControlUnloaded sets the flag again and restarts the read cycle.
        /// </summary>
        public void InitializeTimer()
        {
            RefreshControlData(DataSource.Offline);

            lock (_cyclicReadTimer)
            {
                _pageLoaded = true;
                _cyclicReadTimer.Change(_timerTick, Timeout.Infinite);
            }
        }


        /// <summary>
        /// An armed tick is cancelled here, and a response handler that runs afterwards sees
        /// _pageLoaded as false and does not rearm.
        /// </summary>
        public override void PageControlUnloaded()
        {
            base.PageControlUnloaded();

            lock (_cyclicReadTimer)
            {
                _pageLoaded = false;
                _cyclicReadTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }
        #endregion

        /// <summary>
        /// Ids beyond the list's length fall back to an empty id. For example, with two ids Param3
        /// looks up "", which is why ReloadValuesAfterCultureChanged checks each of these for null.
        /// </summary>
        public TextBoxControlViewModel Param1 => GetControlById<TextBoxControlViewModel>(_parameterIds.Count>0 ? _parameterIds[0] : "");
        public TextBoxControlViewModel Param2 => GetControlById<TextBoxControlViewModel>(_parameterIds.Count>1 ? _parameterIds[1] : "");
        public TextBoxControlViewModel Param3 => GetControlById<TextBoxControlViewModel>(_parameterIds.Count>2 ? _parameterIds[2] : "");

        #region Properties

        public string PopupTitleToken { get; set; }
        public string PopupTitle
        {
            get { return _popupTitle; }
            set { SetProperty(ref _popupTitle, value); }
        }


        public string PopupAdditionalTitleToken { get; set; }
        public string PopupAdditionalTitle
        {
            get { return _popupAdditionalTitle; }
            set { SetProperty(ref _popupAdditionalTitle, value); }
        }


        /// <summary>
        /// Setting the token also translates it into PreviousBtnContent, so the caption follows any
        /// token change without waiting for a culture change.
        /// </summary>
        public string PreviousBtnContentToken
        {
            get { return _previousBtnContentToken; }
            set
            {
                SetProperty(ref _previousBtnContentToken, value, "PreviousBtnContent");
                PreviousBtnContent = Translate(PreviousBtnContentToken);
            }
        }
        public string PreviousBtnContent
        {
            get { return _previousBtnContent; }
            set { SetProperty(ref _previousBtnContent, value); }
        }


        public string NextBtnContentToken
        {
            get { return _nextBtnContentToken; }
            set
            {
                SetProperty(ref _nextBtnContentToken, value, "NextBtnContent");
                NextBtnContent = Translate(NextBtnContentToken);
            }
        }
        public string NextBtnContent
        {
            get
            {
                return _nextBtnContent;
            }
            set { SetProperty(ref _nextBtnContent, value); }
        }


        /// <summary>
        /// Unlike the Previous and Next tokens, assigning this does not update CloseBtnContent
        /// until InitializeTranslation runs.
        /// </summary>
        public string CloseBtnContentToken { get; set; }


        public string CloseBtnContent
        {
            get { return _closeBtnContent; }
            set { SetProperty(ref _closeBtnContent, value); }
        }

        public CommandHandler<object> NextBtnCommand
        {
            get { return _nextBtnCommand; }
            set { SetProperty(ref _nextBtnCommand, value); }
        }
        public CommandHandler PreviousBtnCommand
        {
            get { return _previousBtnCommand; }
            set { SetProperty(ref _previousBtnCommand, value); }
        }
        public CommandHandler CloseBtnCommand
        {
            get { return _closeBtnCommand; }
            set { SetProperty(ref _closeBtnCommand, value); }
        }


        public FrameworkElement MainPopupContent
        {
            get { return _mainPopupContent; }
            set { SetProperty(ref _mainPopupContent, value); }
        }


        public Visibility PreviousBtnVisible
        {
            get { return _previousBtnVisible; }
            set { SetProperty(ref _previousBtnVisible, value); }
        }
        public Visibility NextBtnVisible
        {
            get { return _nextBtnVisible; }
            set { SetProperty(ref _nextBtnVisible, value); }
        }

        public Visibility CloseBtnVisible
        {
            get { return _closeBtnVisible; }
            set { SetProperty(ref _closeBtnVisible, value); }
        }

        public bool PreviousBtnEnabled
        {
            get { return _previousBtnEnabled; }
            set { SetProperty(ref _previousBtnEnabled, value);}
        }
        public bool NextBtnEnabled
        {
            get { return _nextBtnEnabled; }
            set { SetProperty(ref _nextBtnEnabled, value);}
        }

        public bool CloseBtnEnabled
        {
            get { return _closeBtnEnabled; }
            set { SetProperty(ref _closeBtnEnabled, value);}
        }

        public Visibility InProgress
        {
            get { return _inProgress; }
            set { SetProperty(ref _inProgress, value);}
        }

        public string DeviceResponse
        {
            get { return _deviceResponse; }
            set { SetProperty(ref _deviceResponse, value);}
        }
        #endregion

        private void CurrentCultureChanged(object sender, EventArgs e)
        {
            InitializeTranslation();
        }
        /// <summary>
        /// Copies the host's culture to each parameter that exists, then reloads offline values so
        /// they are shown in that culture.
        /// </summary>
        public void ReloadValuesAfterCultureChanged()
        {
            if (Param1 != null) Param1.CurrentCulture = ((ICurrentCultureInfo)DtmUiViewModel).CurrentCulture;
            if (Param2 != null) Param2.CurrentCulture = ((ICurrentCultureInfo)DtmUiViewModel).CurrentCulture;
            if (Param3 != null) Param3.CurrentCulture = ((ICurrentCultureInfo)DtmUiViewModel).CurrentCulture;

            RefreshControlData(DataSource.Offline);
        }
        /// <summary>
        /// Retranslates every stored token. It runs from the constructor and on every
        /// CurrentCultureChanged event.
        /// </summary>
        private void InitializeTranslation()
        {
            PopupTitle = Translate(PopupTitleToken);
            string translatedAdditionalText = Translate(PopupAdditionalTitleToken);

            // A translation that comes back as "()" is shown as an empty additional title.
            PopupAdditionalTitle = (translatedAdditionalText != "()") ? translatedAdditionalText : "";

            PreviousBtnContent = Translate(PreviousBtnContentToken);
            NextBtnContent = Translate(NextBtnContentToken);
            CloseBtnContent = Translate(CloseBtnContentToken);




        }
        /// <summary>
        /// Unloading first makes the read cycle stop rescheduling. Clearing the shared collection
        /// then removes the popup content from the host view.
        /// </summary>
        public void ClosePopup()
        {
            PageControlUnloaded();
            _cyclicReadTimer.Dispose();
            _onlineVM.CurrentCultureChanged -= CurrentCultureChanged;
            _onlinePopupContent.Clear();
            
        }

        /// <summary>
        /// Reloads offline values once for each OfflineDataUpdateMessage in the batch. A batch
        /// holding two such messages therefore triggers two reloads.
        /// </summary>
        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);

            //if an event is off type offline data update, RefreshControlData() has to be triggered in order to refresh the view model data
            foreach (DtmEventMessage dtmEventMessage in eventMessages)
            {
                if (dtmEventMessage is OfflineDataUpdateMessage)
                {
                    RefreshControlData(DataSource.Offline);
                }

            }
        }

        /// <summary>
        /// Makes the protected SendCancellableRequestMessages available to code outside this class,
        /// such as the scenario classes.
        /// </summary>
        public void CustomSendRequestMessage(FdtList<DtmRequestMessage> list)
        {
            SendCancellableRequestMessages(list);
        }

        /// <summary>
        /// Makes the page's invoke id available outside the class.
        /// </summary>
        public Guid GetCustomPageInvokeId()
        {
            return GetInvokeId();
        }

        /// <summary>
        /// A null token is translated as an empty one. The resource token is built with an empty
        /// first argument and the given value.
        /// </summary>
        private string Translate(string value)
        {
            if (value == null)
                value = "";

            return _onlineVM.TranslateToken(new ResourceToken("", value));
        }

        /// <summary>
        /// Runs on a thread-pool thread. It reads from the device only controls that are
        /// ParameterControlViewModel instances with Refreshing set, and hands the responses to
        /// CyclicReadMessageHandler.
        /// </summary>
        private void CyclicTimerTick(object state)
        {
            try
            {
                RefreshControlData(DataSource.Device, CancellableUiRequest.Procedure, model => (model is ParameterControlViewModel && ((ParameterControlViewModel)model).Refreshing), CyclicReadMessageHandler);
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
        /// Applies the default response handling first. Only then does it arm the next read, so the
        /// 500 ms delay counts from the end of this response.
        /// </summary>
        private void CyclicReadMessageHandler(IEnumerable<DtmResponseMessage> responseMessages)
        {
            DefaultMessageHandler(responseMessages);
            
            lock (_cyclicReadTimer)
            {
                if (_pageLoaded)
                {
                    _cyclicReadTimer.Change(_timerTick, Timeout.Infinite);
                }
            }
        }

        protected override void ProcessMessage(DtmResponseMessage dtmResponseMessage)
        {
            base.ProcessMessage(dtmResponseMessage);
        }
    }
}
