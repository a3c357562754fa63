/*
 * Backs the preferences dialog. It reads text size, value size, gauge precision and the chosen
 * precision option from the host control's resources. It writes every later change back to those
 * resources and to Preferences, then sends a save request. The precision radio buttons report
 * their choice through SelectedCommand. A one-shot timer repeatedly refreshes the refreshing
 * parameter models from the online device; it is re-armed only after each batch of responses is
 * handled and only while the page counts as loaded, and ClosePopup ends that state before emptying
 * the popup host collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Threading;
using System.ComponentModel;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.DtmUiMessages;
using CyraRel.SharedLib.Dtm.DtmUiMessage;
using Fdt.Dtm;
using MmSoftware.DtmManager.Gui;
using MmSoftware.DtmManager.Globalization;
using Fdt;
using MmSoftware.DtmManager.ParameterExposure;

namespace CyraRel.SharedLib.Dtm.Gui.Controls
{
    public class PreferencesViewModel : PageViewModel
    {
        #region Members

        string _popupTitle;
        UserControl UiControl;
        DtmUiViewModel _uiViewModel;

        ObservableCollection<UserControl> PopupContent;
        /// <summary>
        /// Created without a due time, so it fires only after InitializeTimer arms it. It is also
        /// the lock object that guards _pageLoaded between the timer thread and the UI.
        /// </summary>
        private readonly Timer _cyclicReadTimer;
        private bool _pageLoaded;

        CommandHandler _closeBtnCommand;
        CommandHandler _setDefaultCommand;
        double _textSize;
        double _valueSize;
        int _significantCount;
        int _valuePrecisionCount;
        int _gaugePrecision;
        bool _selectedPrecision1;
        bool _selectedPrecision2;
        bool _selectedPrecision3;
        /// <summary>
        /// Delay in milliseconds between the handling of one cyclic read's responses and the next
        /// read.
        /// </summary>
        int _timerTick = 2000;


        #endregion

        #region construction
        public PreferencesViewModel(string title, DtmUiViewModel dtmUiViewModel, UserControl uiControl, ObservableCollection<UserControl> popupContent)
        {
            UiControl = uiControl;
            
            _cyclicReadTimer = new Timer(CyclicTimerTick);

            _pageLoaded = false;
            _uiViewModel = dtmUiViewModel;
            PopupContent = popupContent;

            Initialize(dtmUiViewModel);

            PopupTitle = title;
            PopupTitleToken = title;

            CloseBtnCommand = new CommandHandler(ClosePopup, true);
            SetDefaultCommand = new CommandHandler(SetDefault, true);
            _uiViewModel.CurrentCultureChanged += new EventHandler(CurrentCultureChanged);
            // PopupTitle was set to the raw title just above; this replaces it with its
            // translation.
            InitializeTranslation();
            InitializeTimer();

            // The host control's resources must already hold doubles under both font keys, since
            // the values are unboxed directly.
            TextSize = (double)UiControl.Resources["FontTextSize"];
            ValueSize = (double)UiControl.Resources["FontValueSize"];
            GaugePrecision = Convert.ToInt16(UiControl.Resources["GaugePrecision"]);

            // Resource values 1 to 3 tick the matching radio button; any other value leaves all
            // three unticked.
            switch (Convert.ToInt16(UiControl.Resources["SelectedPrecisionResource"]))
            {
                case 1:
                    SelectedPrecision1 = true;
                    break;

                case 2:
                    SelectedPrecision2 = true;
                    break;

                case 3:
                    SelectedPrecision3 = true;
                    break;

                default:
                    break;

            }

            // Significant and value precision come from Preferences rather than from the host
            // resources.
            SignificantCount = Preferences.SignificantPrecision;
            ValuePrecisionCount = Preferences.ValuePrecision;

        }

        #endregion

        #region Developer Specific


        protected override void CreateControlData()
        {
        }


        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
            // From here on, every property change is written back and saved.
            PropertyChanged += PreferencesViewModel_PropertyChanged;
        }

        /// <summary>
        /// Routes each changed property to its resource key and Preferences field. SavePreferences
        /// runs after the chain for every property name, including names with no branch, such as
        /// PopupTitle.
        /// </summary>
        private void PreferencesViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "TextSize")
            {
                UiControl.Resources["FontTextSize"] = TextSize;
                Preferences.FontTextSize = TextSize;
                // The header size never drops below 16: a text size of 20 gives a header of 20,
                // while 12 gives 16.
                if (TextSize > 16)
                {
                    UiControl.Resources["FontHeaderTextSize"] = TextSize;
                }
                else
                { 
                    UiControl.Resources["FontHeaderTextSize"] = (double)16; 
                }               
            }
            else if (e.PropertyName == "ValueSize")
            {
                UiControl.Resources["FontValueSize"] = ValueSize;
                Preferences.FontValueSize = ValueSize;
            }
            else if (e.PropertyName == "GaugePrecision")
            {
                UiControl.Resources["GaugePrecision"] = GaugePrecision;
                Preferences.GaugePrecision = GaugePrecision;
            }
            else if (e.PropertyName == "SignificantCount")
            {
                Preferences.SignificantPrecision = SignificantCount;
            }
            else if (e.PropertyName == "ValuePrecisionCount")
            {
                Preferences.ValuePrecision = ValuePrecisionCount;
            }
            SavePreferences();
        }

        private void SavePreferences()
        {
            SendRequestMessages(new FdtList<DtmRequestMessage>()
            {
                new SavePreferencesRequest(GetInvokeId())
            });
        }

        #endregion

        #region Events And Worked

        /// <summary>
        /// Refreshes once right away, then schedules the first cyclic tick _timerTick ms later with
        /// no repeat period. Each later tick therefore has to be re-armed by
        /// CyclicReadMessageHandler.
        /// </summary>
        public void InitializeTimer()
        {
            RefreshControlData(DataSource.OnlineDevice);

            lock (_cyclicReadTimer)
            {
                _pageLoaded = true;
                _cyclicReadTimer.Change(_timerTick, Timeout.Infinite);

            }
        }

        /// <summary>
        /// Clearing the flag under the lock means a response handler that runs afterwards cannot
        /// re-arm the timer. A tick that is already armed is cancelled.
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

        void CurrentCultureChanged(object sender, EventArgs e)
        {
            InitializeTranslation();
        }

        private void InitializeTranslation()
        {
            PopupTitle = Translate(PopupTitleToken);
        }

        public void ClosePopup()
        {
            // Stops the cyclic reads from being re-armed before the popup content is removed from
            // the shared collection.
            PageControlUnloaded();
            _cyclicReadTimer.Dispose();
            _uiViewModel.CurrentCultureChanged -= CurrentCultureChanged;

            PopupContent.Clear();
        }


        /// <summary>
        /// Each assignment goes through its property setter, so with the PropertyChanged handler
        /// attached every value is pushed to the resources and Preferences and saved again.
        /// </summary>
        private void SetDefault()
        {
            TextSize = 14;
            ValueSize = 13;
            SignificantCount = 5;
            GaugePrecision = 4;
            SelectedPrecision3 = true;
            // The precision option is written straight to the resource and to Preferences, because
            // the handler has no branch for SelectedPrecision3, and then saved once more.
            UiControl.Resources["SelectedPrecisionResource"] = 3;
            Preferences.SelectedPrecision = 3;
            SavePreferences();
        }

        private string Translate(string value)
        {
            return _uiViewModel.TranslateToken(new ResourceToken("", value));
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Runs on a thread-pool thread and reads only ParameterControlViewModel instances whose
        /// Refreshing flag is set. An exception re-arms the timer while the popup is loaded.
        /// </summary>
        private void CyclicTimerTick(object state)
        {
            try
            {
                RefreshControlData(
                    DataSource.OnlineDevice,
                    CancellableUiRequest.AutoTriggered,
                    model =>
                        model is ParameterControlViewModel
                        && ((ParameterControlViewModel)model).Refreshing,
                    CyclicReadMessageHandler);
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
        /// Re-arms only after the responses are handled, so one cycle's read completes before the
        /// next is scheduled, and only while _pageLoaded is set.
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

        #endregion



        #region Data Field Properties
        /// <summary>
        /// Tokenized version of the PopupTitle property. It is used in the event handler
        /// that handles changes to the current display language, so that the title
        /// can be re-translated to reflect the current display language
        /// </summary>
        public string PopupTitleToken { get; set; }

        /// <summary>
        /// Gets or sets the title of popup
        /// </summary>
        public string PopupTitle
        {
            get { return _popupTitle; }
            set { SetProperty(ref _popupTitle, value, "PopupTitle"); }
        }

        public CommandHandler CloseBtnCommand
        {
            get { return _closeBtnCommand; }
            set { SetProperty(ref _closeBtnCommand, value, "CloseBtnCommand"); }
        }

        public CommandHandler SetDefaultCommand
        {
            get { return _setDefaultCommand; }
            set { SetProperty(ref _setDefaultCommand, value, "SetDefaultCommand"); }
        }

        public double TextSize
        {
            get { return _textSize; }
            set { SetProperty(ref _textSize, value, "TextSize"); }
        }
        public double ValueSize
        {
            get { return _valueSize; }
            set { SetProperty(ref _valueSize, value, "ValueSize"); }
        }
        public int SignificantCount
        {
            get { return _significantCount; }
            set { SetProperty(ref _significantCount, value, "SignificantCount"); }
        }
        public int ValuePrecisionCount
        {
            get { return _valuePrecisionCount; }
            set { SetProperty(ref _valuePrecisionCount, value, "ValuePrecisionCount"); }
        }

        public int GaugePrecision
        {
            get { return _gaugePrecision; }
            set { SetProperty(ref _gaugePrecision, value, "GaugePrecision"); }
        }

        public bool SelectedPrecision1
        {
            get { return _selectedPrecision1; }
            set { SetProperty(ref _selectedPrecision1, value, "SelectedPrecision1"); }
        }
        public bool SelectedPrecision2
        {
            get { return _selectedPrecision2; }
            set { SetProperty(ref _selectedPrecision2, value, "SelectedPrecision2"); }
        }
        public bool SelectedPrecision3
        {
            get { return _selectedPrecision3; }
            set { SetProperty(ref _selectedPrecision3, value, "SelectedPrecision3"); }
        }

        /// <summary>
        /// Builds a new command on every read. The parameter is the radio button's
        /// CommandParameter, so "RadioOption2" becomes 2 and is stored in both the resource and
        /// Preferences, and saved.
        /// </summary>
        public CommandHandler<object> SelectedCommand
        {
            get
            {
                return new CommandHandler<object>(p => 
                {
                   short seletedNum = Convert.ToInt16(((string)p).Replace("RadioOption", ""));
                   UiControl.Resources["SelectedPrecisionResource"] = seletedNum;
                   Preferences.SelectedPrecision = seletedNum;
                   // Saved here, because the save raised by the radio button's IsChecked change
                   // ran before the new precision was written.
                   SavePreferences();

                });
            }
        }

        #endregion

        #region Base Class Methods
        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);
            foreach (var dtmEventMessage in eventMessages)
            {
                // Every OfflineDataUpdateMessage in the batch triggers its own refresh from the
                // online device, so two such messages cause two refreshes.
                if (dtmEventMessage is OfflineDataUpdateMessage)
                {
                    RefreshControlData(DataSource.OnlineDevice);
                }
            }
        }

        /// <summary>
        /// Processes a DTM response message dispatched to this ViewModel
        /// </summary>
        /// <param name="dtmResponseMessage">Response message</param>
        protected override void ProcessMessage(DtmResponseMessage dtmResponseMessage)
        {
            base.ProcessMessage(dtmResponseMessage);
        } 
        #endregion
    }
}
