/*
 * Builds the online parameter screen, the online twin of OfflineParameterUiViewModel. The pages
 * every family shows are created first; once DeviceName is set, the pages of the device's family
 * are added (chosen by the parameter ids each page reads: MPC, MPT or MSP), then the status,
 * alarm, protection, restore and user change pages. The same step asks the DTM for the device
 * model's resources and for the device revision (HART and CPU), which several pages and popups
 * read. Language, theme and preferences work as offline. The wizard popups that pages open
 * through AddPopup are shown over the view from OnlinePopupContent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CyraRel.HartDevice.Dtm.Configuration;
using CyraRel.HartDevice.Dtm.Gui.Resources;
using CyraRel.HartDevice.Dtm.Shared;
using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
using CyraRel.HartUniversal.Dtm.Commands;
using CyraRel.SharedLib.Dtm;
using CyraRel.SharedLib.Dtm.DtmUiMessage;
using CyraRel.SharedLib.Dtm.Gui.Controls;
using CyraRel.SharedLib.Dtm.Tools;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.Gui;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.Parameter.Utilities;

namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi
{
    /// <summary>
    ///     Root view model of the online parameter user interface (function 6).
    /// </summary>
    public class OnlineParameterUiViewModel : DtmUiViewModel
    {
        private const string BrandingName = "CyraRel";

        /// <summary>
        /// Theme entries in the same order as ThemeCollections, as offline.
        /// </summary>
        private readonly ResourceToken[] ThemeTokens =
        {
            new ResourceToken("", "Light"),
            new ResourceToken("", "Dark")
        };

        private LanguageSelection _selectedLanguage;
        private string _selectedTheme;
        private bool UserPreferencesInitialized;
        private UserControl _uiControl;

        public OnlineParameterUiViewModel(IUiFunctionState uiFunctionState) : base(uiFunctionState, OperationMode.Online)
        {
        }

        #region Local Properties

        public PageSelectorViewModel PageSelectorViewModel => PageSelector;

        /// <summary>
        /// Popups shown over the online view: the wizard popups of AddPopup and the preferences.
        /// </summary>
        public ObservableCollection<UserControl> OnlinePopupContent { get; } = new ObservableCollection<UserControl>();

        /// <summary>
        /// The one alarm list of the online user interface; the status page adds to it and the
        /// alarm list page shows it.
        /// </summary>
        public AlarmListViewerViewModel AlarmsViewerViewModel { get; private set; }

        /// <summary>
        /// Null until the InitDeviceRevisionResponse arrives.
        /// </summary>
        public HartRevision DeviceHartRevision { get; set; }

        /// <summary>
        /// The CPU software revision; from the InitDeviceRevisionResponse, later also from the
        /// status page's InitDiagnosticDeviceResponse.
        /// </summary>
        public Revision DeviceCpuRevision { get; set; }

        /// <summary>
        /// Null until the InitDeviceModelResourceResponse (or the status page's diagnostic
        /// response) arrives.
        /// </summary>
        public IResourceProvider DeviceModelResourceProvider { get; set; }

        /// <summary>
        /// The dispatcher of the UI thread, stored by the dashboard page.
        /// </summary>
        public Dispatcher CurrentDispatcher { get; set; }

        public CommandHandler PreferencesCommand { get; private set; }

        public ReadOnlyCollection<LanguageSelection> LanguageSelections { get; private set; }

        public LanguageSelection SelectedLanguage
        {
            get => _selectedLanguage;
            set
            {
                SetProperty(ref _selectedLanguage, value);
                SetCulture(_selectedLanguage.Culture);
                CultureInfo.DefaultThreadCurrentUICulture = _selectedLanguage.Culture;
                CultureInfo.DefaultThreadCurrentCulture = _selectedLanguage.Culture;
            }
        }

        public ObservableCollection<string> ThemeCollections { get; private set; }

        public string SelectedTheme
        {
            get => _selectedTheme;
            set
            {
                SetProperty(ref _selectedTheme, value);
                OnSelectedThemeChanged();
            }
        }

        /// <summary>
        /// The function sets it on every CreateControl; only a new control gets the Loaded handler.
        /// </summary>
        public UserControl UiControl
        {
            get => _uiControl;
            set
            {
                if (SetProperty(ref _uiControl, value))
                {
                    _uiControl.Loaded += OnUiControlLoaded;
                }
            }
        }

        #endregion

        #region Initialization

        protected override void CreateResourceTranslators()
        {
            AddResourceTranslator(new ResXResourceTranslator(null, typeof(TextResources)));
            AddResourceTranslator(ParameterModuleResourceCreator.CreateResourceTranslator());
        }

        /// <summary>
        /// The pages every family shows; the dashboard is shown first.
        /// </summary>
        protected override void CreatePageViewModels()
        {
            AddPage("Dashboard", "Dashboard", typeof(Pages.Dashboard), new Pages.DashboardViewModel()).IsSelected = true;
            AddPage("ProcessVariables", "ProcessVariables", typeof(Pages.ProcessVariables), new Pages.ProcessVariablesViewModel());
            AddPage("Chart", "Chart", typeof(Pages.ChartPage), new Pages.ChartPageViewModel());
            AddPage("AnalogInput", "AnalogInput", typeof(Pages.AnalogInput), new Pages.AnalogInputViewModel());
            AddPage("DeviceIdentification", "DeviceIdentification", typeof(Pages.DeviceIdentification), new Pages.DeviceIdentificationViewModel());
        }

        /// <summary>
        /// Languages and themes as offline, then the alarm list, the preferences command and the
        /// DeviceName hook that builds the family's pages.
        /// </summary>
        protected override void CustomInitialize()
        {
            var languageKeys = new List<LanguageSelection>
            {
                new LanguageSelection(new CultureInfo("en")), // the first one is the default one
                new LanguageSelection(new CultureInfo("pl"))
            };
            LanguageSelections = new ReadOnlyCollection<LanguageSelection>(languageKeys);
            CurrentCultureChanged += UpdateTranslation;
            SelectedLanguage = languageKeys.FirstOrDefault(item =>
                item.Culture.Equals(CurrentCulture) || item.Culture.Equals(CurrentCulture.Parent)) ?? languageKeys[0];

            ThemeCollections = new ObservableCollection<string>(ThemeTokens.Select(TranslateToken));

            HartCommandExtensions.SetReferenceToDtmUiVm(this);
            AlarmsViewerViewModel = new AlarmListViewerViewModel(this);
            PreferencesCommand = new CommandHandler(OpenPreferences, true);
            OfflineUi.OfflineParameterUiViewModel.LoadPreferences();
            // The field, not the property: the theme is applied when the control has loaded.
            _selectedTheme = ThemeCollections[Preferences.Layout];

            this.PropertyChanged += HandleOnPropertyChanged;
        }

        private void HandleOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(DeviceName))
            {
                InsertSpecificPages();
            }
        }

        /// <summary>
        /// The family pages, by the parameter ids they read: MPC pages use the MPC ids (analog
        /// output, trims, temperatures, HART 7 others, alarm configuration), MPT pages the MPT ids,
        /// MSP the MSP output and alarm ids; a SAFETY device name adds the MPT SIL proof test (the MPC
        /// one comes with the device revision: InsertMpc5SilPage). Then the pages every family shows
        /// after them, and the requests for the device model's resources and the device revision.
        /// </summary>
        private void InsertSpecificPages()
        {
            var electronicType = DeviceCasing.GetDtmElectrnicType(DeviceName);
            if (electronicType.Contains("Mpc"))
            {
                AddPage("AnalogOutput", "AnalogOutput", typeof(Pages.AnalogOutput), new Pages.AnalogOutputViewModel());
                AddPage("AnalogOutputCalib", "AnalogOutputCalib", typeof(Pages.AnalogOutputCalib), new Pages.AnalogOutputCalibViewModel());
                AddPage("SensorTrim", "SensorTrim", typeof(Pages.SensorTrim), new Pages.SensorTrimViewModel());
                AddPage("Temperatures", "Temperatures", typeof(Pages.MpcTemperatures), new Pages.MpcTemperaturesViewModel());
                AddPage("Others", "Others", typeof(Pages.MpcOthers), new Pages.MpcOthersViewModel());
                AddPage("AlarmsConfig", "AlarmsConfig", typeof(Pages.AlarmsConfig), new Pages.AlarmsConfigViewModel());
            }
            else if (electronicType.Contains("Mpt"))
            {
                AddPage("AnalogOutputCalib", "AnalogOutputCalib", typeof(Pages.MptAnalogOutputCalib), new Pages.MptAnalogOutputCalibViewModel());
                AddPage("SensorTrim", "SensorTrim", typeof(Pages.MptSensorTrim), new Pages.MptSensorTrimViewModel());
                AddPage("Temperatures", "Temperatures", typeof(Pages.MptTemperatures), new Pages.MptTemperaturesViewModel());
                AddPage("AlarmConfig", "AlarmConfig", typeof(Pages.MptAlarmConfig), new Pages.MptAlarmConfigViewModel());
                if (DeviceName.Contains("SAFETY"))
                {
                    AddPage("SilProofTest", "SilProofTest", typeof(Pages.MptSilProofTest), new Pages.MptSilProofTestViewModel());
                }
            }
            else if (electronicType.Contains("Msp"))
            {
                AddPage("AnalogOutput", "AnalogOutput", typeof(Pages.MspAnalogOutput), new Pages.MspAnalogOutputViewModel());
            }

            AddPage("DeviceSpecStatus", "DeviceSpecStatus", typeof(Pages.DeviceSpecStatus), new Pages.DeviceSpecStatusViewModel());
            AddPage("AlarmList", "AlarmList", typeof(Pages.AlarmList), new Pages.AlarmListViewModel());
            AddPage("Protection", "Protection", typeof(Pages.Protection), new Pages.ProtectionViewModel());
            AddPage("Restore", "Restore", typeof(Pages.Restore), new Pages.RestoreViewModel());
            PageSelectorViewModel.AddNode(new PageSelectorItemViewModel(GuiT("menuLine"), "MenuLine", this) { IsExpanded = true });
            AddPage("UserChanges", "UserChanges", typeof(OfflineUi.Pages.UserChanges), new Pages.UserChangesViewModel());

            SendRequestMessages(new FdtList<DtmRequestMessage>
            {
                new InitDeviceModelResourceRequest(InvokeId),
                new InitDeviceRevisionRequest(InvokeId)
            });
        }

        /// <summary>
        /// An Mpc5 whose CPU software revision says SIL gets the MPC SIL proof test, after its alarm
        /// configuration. IsMpc5Sil reads only the CPU software revision.
        /// </summary>
        private void InsertMpc5SilPage()
        {
            var mpc5Revision = new MpcSpecific.Dtm.Mpc5.StatusFlags.DeviceRevision();
            mpc5Revision.Initialize(0, 0, 0, DeviceCpuRevision);
            if (DeviceCpuRevision != null && DeviceCasing.GetDtmElectrnicType(DeviceName) == Constants.Mpc5DeviceName && mpc5Revision.IsMpc5Sil())
            {
                var page = new PageSelectorItemViewModel(GuiT("SilProofTest"), "SilProofTest", typeof(Pages.SilProofTest), new Pages.SilProofTestViewModel(), this);
                PageSelectorViewModel.Nodes.Insert(PageSelectorViewModel.Nodes.IndexOf(PageSelectorViewModel.Nodes.First(node => node.Id == "AlarmsConfig")) + 1, page);
            }
        }

        private PageSelectorItemViewModel AddPage(string titleToken, string id, Type viewType, PageViewModel pageViewModel)
        {
            var page = new PageSelectorItemViewModel(GuiT(titleToken), id, viewType, pageViewModel, this);
            PageSelectorViewModel.AddNode(page);
            return page;
        }

        #endregion

        #region Popups

        /// <summary>
        /// Shows the wizard popup whose scenario class is named name + "Popup", over the
        /// parameters with the given ids.
        /// </summary>
        public void AddPopup(string name, List<string> parameterIds)
        {
            OnlinePopupContent.Add(new WizardPopup
            {
                PopupViewModel = new WizardPopupViewModel(name, parameterIds, this, OnlinePopupContent)
            });
        }

        private void OpenPreferences()
        {
            OnlinePopupContent.Add(new PreferencesPopup
            {
                PopupViewModel = new PreferencesViewModel("Preferences", this, UiControl, OnlinePopupContent)
            });
        }

        #endregion

        #region Closing

        /// <summary>
        /// Runs the close step and completes the frame's close operation.
        /// </summary>
        public void CloseGui(ManualDtmOperation operation, ProgressCallback progress)
        {
            PerformCloseOperation(progress);
            Dispose();
            operation.SetCompleted();
        }

        #endregion

        #region Message Handling

        protected override void ProcessMessages(DtmResponseMessage dtmResponseMessage)
        {
            if (dtmResponseMessage is InitDeviceModelResourceResponse resourceResponse)
            {
                DeviceModelResourceProvider = resourceResponse.ParameterResourceProvider;
                return;
            }

            if (dtmResponseMessage is InitDeviceRevisionResponse revisionResponse)
            {
                DeviceHartRevision = revisionResponse.HartRevision;
                DeviceCpuRevision = revisionResponse.DeviceCpuSoftRevision;
                InsertMpc5SilPage();
                return;
            }

            base.ProcessMessages(dtmResponseMessage);
        }

        #endregion

        #region Language, theme and preferences

        private void UpdateTranslation(object sender, EventArgs e)
        {
            if (ThemeCollections != null)
            {
                var index = ThemeCollections.IndexOf(SelectedTheme);
                for (var i = 0; i < ThemeTokens.Length; i++)
                {
                    ThemeCollections[i] = TranslateToken(ThemeTokens[i]);
                }

                SelectedTheme = ThemeCollections[index];
            }
        }

        private Uri ThemeUri()
        {
            return SelectedTheme == null
                ? null
                : new Uri($"pack://application:,,,/CyraRel.SharedLib.Dtm;component/Gui/Themes/{BrandingName}{ThemeTokens[ThemeCollections.IndexOf(SelectedTheme)].Token}.xaml", UriKind.RelativeOrAbsolute);
        }

        /// <summary>
        /// Applies the theme on the control's own dispatcher, stores its index and saves the
        /// preferences once the control has loaded.
        /// </summary>
        private void OnSelectedThemeChanged()
        {
            if (UiControl != null)
            {
                UiControl.Dispatcher.Invoke(() =>
                {
                    ThemeSelector.SetCurrentThemeDictionary(UiControl, ThemeUri());
                    Preferences.Layout = ThemeCollections.IndexOf(SelectedTheme);
                    if (UserPreferencesInitialized && SelectedTheme != null)
                    {
                        SendRequestMessages(new FdtList<DtmRequestMessage> { new SavePreferencesRequest(InvokeId) });
                    }
                });
            }
        }

        /// <summary>
        /// As offline: display preferences as resources, the HART control styles, then the theme.
        /// </summary>
        private void OnUiControlLoaded(object sender, RoutedEventArgs e)
        {
            if (Preferences.FontTextSize >= 16.0)
            {
                UiControl.Resources["FontHeaderTextSize"] = Preferences.FontTextSize;
            }

            UiControl.Resources["FontTextSize"] = Preferences.FontTextSize;
            UiControl.Resources["FontValueSize"] = Preferences.FontValueSize;
            UiControl.Resources["GaugePrecision"] = Preferences.GaugePrecision;
            UiControl.Resources["SelectedPrecisionResource"] = Preferences.SelectedPrecision;
            UserPreferencesInitialized = true;
            UiControl.Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri(@"pack://application:,,,/CyraRel.HartDevice.Dtm.Gui;component/Controls/HartControls.xaml", UriKind.RelativeOrAbsolute)
            });
            ThemeSelector.SetCurrentThemeDictionary(UiControl, ThemeUri());
        }

        #endregion
    }
}
