/*
 * Builds the offline parameter screen: a fixed set of pages is created first, and more pages are
 * inserted once DeviceName changes, chosen by the electronics type derived from that name. Every
 * page inserted later is also sent to the DTM as a RegisterPageRequest, and the same batch ends
 * with a request whose response supplies DeviceModelResourceProvider. Language and theme selection
 * are kept in step through the CurrentCultureChanged event. Display preferences are loaded from an
 * XML file at start-up, but they are applied to the UserControl only when its Loaded event fires.
 * Theme changes are saved back only after that Loaded event has run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using CyraRel.HartDevice.Dtm.Configuration;
using CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages;
using CyraRel.HartDevice.Dtm.Gui.Resources;
using CyraRel.HartUniversal.Dtm.Commands;
using CyraRel.SharedLib.Dtm;
using CyraRel.SharedLib.Dtm.DtmUiMessage;
using CyraRel.SharedLib.Dtm.Gui.Controls;
using CyraRel.SharedLib.Dtm.Tools;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.Gui;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.Parameter.Utilities;
using DataSource = Fdt.Dtm.Ui.DataSource;

namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi
{
    /// <summary>
    ///     Use this class to implement the ui view model and its communication with the dtm.
    /// </summary>
    public class OfflineParameterUiViewModel : DtmUiViewModel
    {
        /// <summary>
        /// Backing field for SelectedLanguage, whose setter also pushes the culture to the DTM and
        /// to the thread defaults.
        /// </summary>
        private LanguageSelection _selectedLanguage;
        /// <summary>
        /// Set to true only inside the UiControl Loaded handler; until then SavePreferences sends
        /// nothing, so theme changes made during start-up are not saved.
        /// </summary>
        private bool UserPreferencesInitialized;
        /// <summary>
        /// Default logo path, used until SetDeviceLogo finds an image that matches the device name.
        /// </summary>
        private string _deviceLogo = "../Images/DeviceLogo.png";
        private string _vendorLogo;
        private string _selectedTheme;
        /// <summary>
        /// Prefix placed in front of the theme file names and the company logo file name;
        /// CustomInitialize sets it from this type's namespace.
        /// </summary>
        private string _brandingName = "";

        /// <summary>
        /// Theme entries in the same order as ThemeCollections, so an index in that list also picks
        /// the token here. The Token of the chosen entry becomes part of the theme dictionary file
        /// name, and the index is what Preferences.Layout stores.
        /// </summary>
        private readonly ResourceToken[] ThemeTokens =
        {
            new ResourceToken("", "Light"),
            new ResourceToken("", "Dark")
        };

        private UserControl _uiControl;

        /// <summary>
        /// Popups shown over the offline view; OpenPreferences adds to it, and the preferences view
        /// model gets the same collection.
        /// </summary>
        public ObservableCollection<UserControl> OfflinePopupContent { get; set; } = new ObservableCollection<UserControl>();

        public OfflineParameterUiViewModel(IUiFunctionState uiFunctionState) : base(uiFunctionState, OperationMode.Offline)
        {
            
        }

        #region Initialization

        /// <summary>
        /// Typed view of the base PageSelector; the cast throws if the base holds a selector of
        /// another type.
        /// </summary>
        public PageSelectorViewModel PageSelectorViewModel => (PageSelectorViewModel) PageSelector;

        /// <summary>
        /// Adds the pages every device family shows, in menu order. DeviceIdentification is the
        /// only one marked as selected, so it is the page shown first.
        /// </summary>
        protected override void CreatePageViewModels()
        {
            var deviceIdentification = new PageSelectorItemViewModel(GuiT("DeviceIdentification"),
                "DeviceIdentification",
                 typeof(Pages.DeviceIdentification),
                new DeviceIdentificationViewModel(),
                this)
            {IsSelected = true};

            var hartOutput = new PageSelectorItemViewModel(GuiT("HartOutput"),
                    "HartOutput",
                     typeof(Pages.HartOutput),
                    new HartOutputViewModel(),
                    this)
            { IsSelected = false };

            var deviceRevisions = new PageSelectorItemViewModel(GuiT("DeviceRevisions"),
                "DeviceRevisions",
                 typeof(Pages.DeviceRevisions),
                new DeviceRevisionsViewModel(),
                this)
            {IsSelected = false};

            var deviceFunctionFlags = new PageSelectorItemViewModel(GuiT("DeviceFunctionFlags"),
                    "DeviceFunctionFlags",
                     typeof(Pages.DeviceFunctionFlags),
                    new DeviceFunctionFlagsViewModel(),
                    this)
            { IsSelected = false };

            var tempLimits = new PageSelectorItemViewModel(GuiT("TempLimits"),
                    "TempOperationalLimits",
                     typeof(Pages.TempOperationalLimits),
                    new TempOperationalLimitsViewModel(),
                    this)
            { IsSelected = false };


            // Nodes appear in the order they are added, and the family-specific and user pages are
            // appended after these five.
            PageSelectorViewModel.AddNode(deviceIdentification);
            PageSelectorViewModel.AddNode(hartOutput);
            PageSelectorViewModel.AddNode(deviceRevisions);
            PageSelectorViewModel.AddNode(deviceFunctionFlags);
            PageSelectorViewModel.AddNode(tempLimits);
        }

        /// <summary>
        /// Two translators are added: one for this assembly's own TextResources and one for the
        /// parameter module's texts.
        /// </summary>
        protected override void CreateResourceTranslators()
        {
            // Following lines translate all controls in your xaml and code behind 
            AddResourceTranslator(new ResXResourceTranslator(null, typeof(TextResources)));

            // Parameter module resources
            AddResourceTranslator(ParameterModuleResourceCreator.CreateResourceTranslator());
        }

        protected override void InitializeFdtDataSource()
        {
            // Offline mode reads its parameter values from the offline electronics data source,
            // not from a connected device.
            SetFdtDataSource(DataSource.OfflineElectronics);
        }

        /// <summary>
        /// Start-up sequence: branding, language, themes, the command hook-up, preferences and
        /// finally the property-change hook. The order matters because the theme list must exist
        /// before Preferences.Layout can index into it.
        /// </summary>
        protected override void CustomInitialize()
        {
            // Every theme file name and the company logo file name depend on this prefix, so it
            // must be set before any theme URI is built.
            _brandingName = GetType().Namespace.Contains("CyraRel") ? "CyraRel" : "";

            var languageKeys = new List<LanguageSelection>
            {
                new LanguageSelection(new CultureInfo("en")), // the first one should be the default one
                new LanguageSelection(new CultureInfo("pl"))
            };
            // The first entry, English, is the fallback when the current culture matches none of
            // the entries.
            LanguageSelections = new ReadOnlyCollection<LanguageSelection>(languageKeys);
            // Subscribed before SelectedLanguage is first set. At that point ThemeCollections is
            // still null, and the null check in UpdateTranslation skips retranslation if the event
            // fires then.
            CurrentCultureChanged += UpdateTranslation;
            // Matches the exact culture or its neutral parent. For example, a current culture of
            // pl-PL has Parent pl and selects Polish, while de-DE matches neither entry and falls
            // back to English.
            var selectedLanguage = languageKeys.FirstOrDefault(item =>
                item.Culture.Equals(CurrentCulture) || item.Culture.Equals(CurrentCulture.Parent));

            if (selectedLanguage != null)
            {
                SelectedLanguage = selectedLanguage;
            }
            else
            {
                SelectedLanguage = languageKeys[0];
            }

            // Holds the translated theme names that the theme selector shows, in ThemeTokens
            // order.
            ThemeCollections = new ObservableCollection<string>();
            foreach (var themeToken in ThemeTokens)
            {
                ThemeCollections.Add(TranslateToken(themeToken));
            }

            // Passes a reference to this view model to HartCommandExtensions.
            HartCommandExtensions.SetReferenceToDtmUiVm(this);

            PreferencesCommand = new CommandHandler(OpenPreferences, true);
            // This must run before the next line, because that line indexes the theme list with
            // the loaded Layout value.
            LoadPreferences();
            // Assigns the field directly rather than the property, so OnSelectedThemeChanged does
            // not run yet. The theme is applied later by the Loaded handler, and no save request
            // is sent at start-up.
            _selectedTheme = ThemeCollections[Preferences.Layout];

            // Hooked last so that the property changes made during initialisation are not handled
            // here.
            this.PropertyChanged += HandleOnPropertyChanged;
        }

        /// <summary>
        /// Reacts only to DeviceName. Each change of DeviceName appends the family pages and the
        /// user pages to the selector and then updates the logos.
        /// </summary>
        private void HandleOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var viewModel = sender as OfflineParameterUiViewModel;
            if (e.PropertyName == nameof(viewModel.DeviceName))
            {
                // Family pages are inserted before the user pages, so the MenuLine group and
                // UserChanges always come after them in the menu.
                viewModel.InsertSpecificPages();
                viewModel.InsertUserPages();
                SetDeviceLogo();
            }
        }

        /// <summary>
        /// Slashes are not valid in a file name, so a device name such as A/B is looked up as
        /// A-B.png in this assembly's Images folder.
        /// </summary>
        private void SetDeviceLogo()
        {
            var imageName = DeviceName.Replace('/', '-');
            var imageUri = new Uri($"pack://application:,,,/CyraRel.HartDevice.Dtm.Gui;component/Images/{imageName}.png");
            var converter = new ImageSourceConverter();
            // The logos change only when the converter accepts the pack URI. Otherwise DeviceLogo
            // keeps its default and VendorLogo keeps its earlier value.
            if (converter.IsValid(imageUri))
            {
                // The view uses a relative path; the pack URI above is used only for the check.
                DeviceLogo = $"../Images/{imageName}.png";
                VendorLogo = $"../Images/{_brandingName}CompanyLogo.png";
            }
        }

        /// <summary>
        /// Chooses the pages by substring tests on the electronics type, which are case-sensitive.
        /// Each page added to the selector is queued as a RegisterPageRequest with its Id. The LCD
        /// page is then added for three exact type names, and all requests go out in one batch.
        /// </summary>
        private void InsertSpecificPages()
        {
            var messages = new FdtList<DtmRequestMessage>();
            // Every branch test below works on this string, which is derived from DeviceName.
            var electornicType = DeviceCasing.GetDtmElectrnicType(DeviceName);
            // Checked before Mpt and Msp. A type such as Mpc5 contains Mpc, so it takes this
            // branch, and the inner test then picks the Mpc5 signal-condition page.
            if (electornicType.Contains("Mpc"))
            {
                //From universal commands
                if (electornicType.Contains("Mpc5"))
                {
                    // Mpc5 uses its own signal-condition page and view model in place of the
                    // universal one in the else branch. Both use the same SignalCondition key.
                    var mpc5 = new PageSelectorItemViewModel(GuiT("SignalCondition"),
                        "SignalCondition",
                         typeof(Pages.Mpc5SignalCondition),
                        new Mpc5SignalConditionViewModel(),
                        this)
                    { IsSelected = false };

                    PageSelectorViewModel.AddNode(mpc5);
                    // Queued right after the node is added, so the Id sent is the one the selector
                    // already holds.
                    messages.Add(new RegisterPageRequest(InvokeId) { PageId = mpc5.Id });
                }
                else
                {
                    var universalSc = new PageSelectorItemViewModel(GuiT("SignalCondition"),
                        "SignalCondition",
                         typeof(Pages.SignalCondition),
                        new SignalConditionViewModel(),
                        this)
                    { IsSelected = false };

                    PageSelectorViewModel.AddNode(universalSc);
                    messages.Add(new RegisterPageRequest(InvokeId) { PageId = universalSc.Id });
                }

                // Pages shared by every Mpc type are added after the signal-condition page that
                // was chosen above.
                var transducerBlock = new PageSelectorItemViewModel(GuiT("TransducerBlock"),
                        "TransducerBlock",
                         typeof(Pages.TransducerBlock),
                        new TransducerBlockViewModel(),
                        this)
                { IsSelected = false };

                var analogInput = new PageSelectorItemViewModel(GuiT("AnalogInput"),
                        "AnalogInput",
                         typeof(Pages.AnalogInput),
                        new AnalogInputViewModel(),
                        this)
                { IsSelected = false };

                // Reuses the generic LinearizationTable page; the constructor arguments set that
                // table up for this family. The Mpt tables below pass different values.
                var linearizationTable = new PageSelectorItemViewModel(GuiT("LinearizationTable"),
                        "LinearizationTable",
                         typeof(Pages.LinearizationTable),
                        new LinearizationTableViewModel(21, "Linear"),
                        this)
                { IsSelected = false };

                var separatorMeterial = new PageSelectorItemViewModel(GuiT("SeparatorMaterial"),
                        "SeparatorMaterial",
                         typeof(Pages.SeparatorMaterial),
                        new SeparatorMaterialViewModel(),
                        this)
                { IsSelected = false };

                var staticDataMaterial = new PageSelectorItemViewModel(GuiT("StaticDataMaterials"),
                        "StaticDataMaterials",
                         typeof(Pages.StaticDataMaterials),
                        new StaticDataMaterialsViewModel(),
                        this)
                { IsSelected = false };

                var deviceInformation = new PageSelectorItemViewModel(GuiT("DeviceInformation"),
                        "DeviceInformation",
                         typeof(Pages.MpcDeviceInformation),
                        new MpcDeviceInformationViewModel(),
                        this)
                { IsSelected = false };

                // Menu order follows these AddNode calls; the message order below is independent
                // of it.
                PageSelectorViewModel.AddNode( transducerBlock);
                PageSelectorViewModel.AddNode( analogInput);
                PageSelectorViewModel.AddNode( linearizationTable);
                PageSelectorViewModel.AddNode( separatorMeterial);
                PageSelectorViewModel.AddNode( staticDataMaterial);
                PageSelectorViewModel.AddNode( deviceInformation);

                messages.Add(new RegisterPageRequest(InvokeId) { PageId = transducerBlock.Id });
                messages.Add(new RegisterPageRequest(InvokeId) { PageId = analogInput.Id });
                messages.Add(new RegisterPageRequest(InvokeId) { PageId = linearizationTable.Id });
                messages.Add(new RegisterPageRequest(InvokeId) { PageId = separatorMeterial.Id });
                messages.Add(new RegisterPageRequest(InvokeId) { PageId = staticDataMaterial.Id });
                messages.Add(new RegisterPageRequest(InvokeId) { PageId = deviceInformation.Id });

            }
            else if (electornicType.Contains("Mpt"))
            {

                // Mpt has its own device-information page type, while Mpc and Msp share
                // MpcDeviceInformation.
                var deviceInformation = new PageSelectorItemViewModel(GuiT("DeviceInformation"),
                        "DeviceInformation",
                         typeof(Pages.MptDeviceInformation),
                        new MptDeviceInformationViewModel(),
                        this)
                { IsSelected = false };

                var inputType = new PageSelectorItemViewModel(GuiT("InputType"),
                        "InputType",
                         typeof(Pages.MptInputType),
                        new MptInputTypeViewModel(),
                        this)
                { IsSelected = false };

                var processVariables = new PageSelectorItemViewModel(GuiT("ProcessVariables"),
                        "ProcessVariables",
                         typeof(Pages.MptProcessVariables),
                        new MptProcessVariablesViewModel(),
                        this)
                { IsSelected = false };

                var additionalParameters = new PageSelectorItemViewModel(GuiT("AdditionalParameters"),
                        "AdditionalParameters",
                         typeof(Pages.MptAdditionalParameters),
                        new MptAdditionalParametersViewModel(),
                        this)
                { IsSelected = false };

                var outputConfig = new PageSelectorItemViewModel(GuiT("OutputConfiguration"),
                        "OutputConfiguration",
                         typeof(Pages.MptOutputConfig),
                        new MptOutputConfigViewModel(),
                        this)
                { IsSelected = false };

                // Output and input each get a status page and a linearization page. They share
                // page types, and the string passed to each view model chooses which table it
                // works on.
                var outputTableStatus = new PageSelectorItemViewModel(GuiT("OutputTableStatus"),
                        "OutputTableStatus",
                         typeof(Pages.MptTableStatus),
                        new MptTableStatusViewModel("Output"),
                        this)
                { IsSelected = false };

                var outputLinearization = new PageSelectorItemViewModel(GuiT("OutputTableLinearization"),
                        "OutputTableLinearization",
                         typeof(Pages.LinearizationTable),
                        new LinearizationTableViewModel(60, "Linear"),
                        this)
                { IsSelected = false };

                var inputTableStatus = new PageSelectorItemViewModel(GuiT("InputTableStatus"),
                        "InputTableStatus",
                         typeof(Pages.MptTableStatus),
                        new MptTableStatusViewModel("Input"),
                        this)
                { IsSelected = false };

                var inputLinearization = new PageSelectorItemViewModel(GuiT("InputTableLinearization"),
                        "InputTableLinearization",
                         typeof(Pages.LinearizationTable),
                        new LinearizationTableViewModel(60, "InputLinear"),
                        this)
                { IsSelected = false };

                PageSelectorViewModel.AddNode(deviceInformation);
                PageSelectorViewModel.AddNode(inputType);
                PageSelectorViewModel.AddNode(processVariables);
                PageSelectorViewModel.AddNode(additionalParameters);
                PageSelectorViewModel.AddNode(outputConfig);
                PageSelectorViewModel.AddNode(outputTableStatus);
                PageSelectorViewModel.AddNode(outputLinearization);
                PageSelectorViewModel.AddNode(inputTableStatus);
                PageSelectorViewModel.AddNode(inputLinearization);

                messages.Add(new RegisterPageRequest(InvokeId) { PageId = deviceInformation.Id });
                messages.Add(new RegisterPageRequest(InvokeId) { PageId = inputType.Id });
                messages.Add(new RegisterPageRequest(InvokeId) { PageId = processVariables.Id });
                messages.Add(new RegisterPageRequest(InvokeId) { PageId = additionalParameters.Id });
                messages.Add(new RegisterPageRequest(InvokeId) { PageId = outputConfig.Id });
                messages.Add(new RegisterPageRequest(InvokeId) { PageId = outputTableStatus.Id });
                messages.Add(new RegisterPageRequest(InvokeId) { PageId = outputLinearization.Id });
                messages.Add(new RegisterPageRequest(InvokeId) { PageId = inputTableStatus.Id });
                messages.Add(new RegisterPageRequest(InvokeId) { PageId = inputLinearization.Id });


            }
            else if (electornicType.Contains("Msp"))
            {
                // Msp starts with the pressure limits page, placed after the temperature limits
                // page added in CreatePageViewModels.
                var pressureLimits = new PageSelectorItemViewModel(GuiT("PressLimits"),
                        "PressOperationalLimits",
                         typeof(Pages.PressOperationalLimits),
                        new PressOperationalLimitsViewModel(),
                        this)
                { IsSelected = false };

                var deviceInformation = new PageSelectorItemViewModel(GuiT("DeviceInformation"),
                        "DeviceInformation",
                         typeof(Pages.MpcDeviceInformation),
                        new MpcDeviceInformationViewModel(),
                        this)
                { IsSelected = false };

                var processVariables = new PageSelectorItemViewModel(GuiT("ProcessVariables"),
                        "ProcessVariables",
                         typeof(Pages.MspProcessVariables),
                        new MspProcessVariablesViewModel(),
                        this)
                { IsSelected = false };

                // Msp gets its own LCD page under the MspLcdConfig key; Msp types are not in the
                // exact-match list below.
                var mspLcdConfig = new PageSelectorItemViewModel(GuiT("LcdConfig"),
                        "MspLcdConfig",
                         typeof(Pages.MspLcdConfig),
                        new MspLcdConfigViewModel(),
                        this)
                { IsSelected = false };

                var linearization = new PageSelectorItemViewModel(GuiT("LinearizationTable"),
                        "LinearizationTable",
                         typeof(Pages.LinearizationTable),
                        new LinearizationTableViewModel(21, "Linear"),
                        this)
                { IsSelected = false };

                var ptInfo = new PageSelectorItemViewModel(GuiT("PtInfo"),
                        "PtInfo",
                         typeof(Pages.MspPtInfo),
                        new MspPtInfoViewModel(),
                        this)
                { IsSelected = false };

                var userAlarms = new PageSelectorItemViewModel(GuiT("UserAlarms"),
                        "UserAlarms",
                         typeof(Pages.MspUserAlarms),
                        new MspUserAlarmsViewModel(),
                        this)
                { IsSelected = false };

                PageSelectorViewModel.AddNode( pressureLimits);
                PageSelectorViewModel.AddNode( deviceInformation);
                PageSelectorViewModel.AddNode( processVariables);
                PageSelectorViewModel.AddNode( mspLcdConfig);
                PageSelectorViewModel.AddNode( linearization);
                PageSelectorViewModel.AddNode(ptInfo);
                PageSelectorViewModel.AddNode(userAlarms);

                messages.Add(new RegisterPageRequest(InvokeId) { PageId = pressureLimits.Id });
                messages.Add(new RegisterPageRequest(InvokeId) { PageId = deviceInformation.Id });
                messages.Add(new RegisterPageRequest(InvokeId) { PageId = processVariables.Id });
                messages.Add(new RegisterPageRequest(InvokeId) { PageId = mspLcdConfig.Id });
                messages.Add(new RegisterPageRequest(InvokeId) { PageId = linearization.Id });
                messages.Add(new RegisterPageRequest(InvokeId) { PageId = ptInfo.Id });
                messages.Add(new RegisterPageRequest(InvokeId) { PageId = userAlarms.Id });

            }

            // Exact comparison, unlike the substring tests above. For example, Mpc5 gets this page
            // after its Mpc pages, but a type such as Mpc5x would not.
            if (electornicType == "Mpt3" || electornicType == "Mpt5" || electornicType == "Mpc5")
            {
                var lcdConfig = new PageSelectorItemViewModel(GuiT("LcdConfig"),
                        "LcdConfig",
                         typeof(Pages.LcdConfig),
                        new LcdConfigViewModel(),
                        this)
                { IsSelected = false };
                PageSelectorViewModel.AddNode( lcdConfig);
                messages.Add(new RegisterPageRequest(InvokeId) { PageId = lcdConfig.Id });
            }

            // Always appended last, even when no page was queued. Its response is handled in
            // ProcessMessages, which stores DeviceModelResourceProvider.
            messages.Add(new InitDeviceModelResourceRequest(InvokeId));
            // One batch per call, so all family pages are registered together.
            SendRequestMessages(messages);
        }

        /// <summary>
        /// Adds a MenuLine group node followed by the UserChanges page. Only the page is registered
        /// with the DTM, in a separate request batch.
        /// </summary>
        public void InsertUserPages()
        {
            // Built without a page type or view model, so it has no content of its own; IsExpanded
            // opens the group in the tree.
            var menuline = new PageSelectorItemViewModel(GuiT("menuLine"), 
                "MenuLine",
                this) { IsSelected = false, IsExpanded= true};
            // The offline page type is paired with the view model from the OnlineUi namespace.
            var userChanges = new PageSelectorItemViewModel(GuiT("UserChanges"),
                "UserChanges",
                 typeof(OfflineUi.Pages.UserChanges),
                new OnlineUi.Pages.UserChangesViewModel(),
                this)
            { IsSelected = false };
            PageSelectorViewModel.AddNode(menuline);
            PageSelectorViewModel.AddNode(userChanges);

            var messages = new FdtList<DtmRequestMessage>();
            messages.Add(new RegisterPageRequest(InvokeId) { PageId = userChanges.Id });
            SendRequestMessages(messages);
        }
        #endregion

        #region Local Properties
        /// <summary>
        /// Stays null until the InitDeviceModelResourceResponse arrives, so code that reads it
        /// before then sees null.
        /// </summary>
        public IResourceProvider DeviceModelResourceProvider { get; internal set; }

        /// <summary>
        /// Bound to the preferences button; the true argument is passed on to CommandHandler
        /// together with OpenPreferences.
        /// </summary>
        public CommandHandler PreferencesCommand { get; set; }
        #endregion

        /// <summary>
        /// Assigning the control also hooks its Loaded event, and that event is where preferences
        /// and the theme are first applied.
        /// </summary>
        public UserControl UiControl
        {
            get => _uiControl;
            set
            {
                SetProperty(ref _uiControl, value);
                // Runs on every assignment, and each call adds one more Loaded handler to the
                // control that is now assigned.
                OnUiControlLoaded();
            }
        }

        /// <summary>
        /// Retranslates the theme names after a culture change and keeps the same theme selected,
        /// matched by position and not by text.
        /// </summary>
        private void UpdateTranslation(object sender, EventArgs e)
        {
            if (ThemeCollections != null)
            {
                // The index must be read before retranslation, because afterwards the old
                // translated string is no longer in the list.
                var index = ThemeCollections.IndexOf(SelectedTheme);
                for (var i = 0; i < ThemeTokens.Length; i++)
                {
                    ThemeCollections[i] = TranslateToken(ThemeTokens[i]);
                }

                // Sets the property rather than the field, so OnSelectedThemeChanged runs. It
                // applies the same theme again and stores the same Layout index.
                SelectedTheme = ThemeCollections[index];
            }
        }

        public ReadOnlyCollection<LanguageSelection> LanguageSelections { get; private set; }

        /// <summary>
        /// The setter pushes the culture to the base view model and to the default thread cultures,
        /// so threads started later also use it.
        /// </summary>
        public LanguageSelection SelectedLanguage
        {
            get => _selectedLanguage;
            set
            {
                SetProperty(ref _selectedLanguage, value);
                // Runs after SetProperty and dereferences the value, so it expects a non-null
                // selection.
                SetCulture(_selectedLanguage.Culture);
                CultureInfo.DefaultThreadCurrentUICulture = _selectedLanguage.Culture;
                CultureInfo.DefaultThreadCurrentCulture = _selectedLanguage.Culture;
            }
        }

        public ObservableCollection<string> ThemeCollections { get; set; }

        public string DeviceLogo
        {
            get => _deviceLogo;
            set => SetProperty(ref _deviceLogo, value);
        }

        public string VendorLogo
        {
            get => _vendorLogo;
            set => SetProperty(ref _vendorLogo, value);
        }

        /// <summary>
        /// Every assignment through the property reapplies the theme and may save preferences; only
        /// the start-up path writes the field directly.
        /// </summary>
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
        /// Builds the theme dictionary URI from the branding prefix and the token at the selected
        /// index. It applies the theme only when a UiControl exists, then stores that index in
        /// Preferences.Layout and requests a save.
        /// </summary>
        private void OnSelectedThemeChanged()
        {
            Uri dictionaryUri = null;
            // A null theme leaves the URI null, and SetCurrentThemeDictionary is then called with
            // null.
            if (SelectedTheme != null)
            {
                dictionaryUri = new Uri($"pack://application:,,,/CyraRel.SharedLib.Dtm;component/Gui/Themes/{_brandingName}{ThemeTokens[ThemeCollections.IndexOf(SelectedTheme)].Token}.xaml",
                    UriKind.RelativeOrAbsolute);
            }

            if (UiControl != null)
            {
                // The Invoke goes to the control's own (UI) dispatcher and runs synchronously.
                UiControl.Dispatcher.Invoke(() =>
                {
                    ThemeSelector.SetCurrentThemeDictionary(UiControl, dictionaryUri);
                    // The index is stored rather than the name, so a saved theme survives a
                    // language change; for example, 1 means the second entry in ThemeTokens.
                    Preferences.Layout = ThemeCollections.IndexOf(SelectedTheme);
                    SavePreferences();
                });
            }
        }
        
        /// <summary>
        /// Nothing is sent until the Loaded handler has set UserPreferencesInitialized, or while
        /// there is no theme. This keeps start-up and translation changes before Loaded from
        /// writing preferences.
        /// </summary>
        private void SavePreferences()
        {
            if (UserPreferencesInitialized && SelectedTheme != null)
            {
                SendRequestMessages(new FdtList<DtmRequestMessage>
                {
                    new SavePreferencesRequest(InvokeId)
                });
            }
        }

        /// <summary>
        /// Each call adds a new popup to OfflinePopupContent. Its view model gets this view model,
        /// the current UiControl and the same collection.
        /// </summary>
        private void OpenPreferences()
        {
            var prefWindow = new PreferencesPopup()
            {
                PopupViewModel = new PreferencesViewModel("Preferences",
                    this,
                    UiControl, OfflinePopupContent)
            };
            OfflinePopupContent.Add(prefWindow);
        }

        #region Message Handling

        /// <summary>
        /// Only forwards to the base handler; events specific to this DTM would be handled here.
        /// </summary>
        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);
        }

        /// <summary>
        /// Consumes the device-model resource response here, and the return keeps it away from the
        /// base handler. Any other response, or one whose handling throws, goes on to
        /// base.ProcessMessages.
        /// </summary>
        protected override void ProcessMessages(DtmResponseMessage dtmResponseMessage)
        {
            try
            {
                if (dtmResponseMessage is InitDeviceModelResourceResponse resourceResponse)
                {
                    DeviceModelResourceProvider = resourceResponse.ParameterResourceProvider;
                    return;
                }
            }
            catch (Exception exception)
            {
                // The exception is logged, and control then falls through to the base handler with
                // the same message.
                LogException(nameof(ProcessMessages), exception);
            }

            base.ProcessMessages(dtmResponseMessage);
        }

        #endregion
        #region Preferences

        /// <summary>
        /// Reads the file only if it exists; otherwise Preferences keeps the values it already
        /// holds. Each field is copied one at a time, and Layout is the theme index that
        /// CustomInitialize uses next.
        /// </summary>
        internal static void LoadPreferences()
        {
            if (File.Exists(Preferences.DtmsTempPath + @"\UserPreferences.xml"))
            {
                var loadedPreferences = new XmlOperations().LoadPreferences();
                Preferences.SignificantPrecision = loadedPreferences.SignificantPrecision;
                Preferences.ValuePrecision = loadedPreferences.ValuePrecision;
                Preferences.SelectedPrecision = loadedPreferences.SelectedPrecision;
                Preferences.FontTextSize = loadedPreferences.FontTextSize;
                Preferences.FontValueSize = loadedPreferences.FontValueSize;
                Preferences.GaugePrecision = loadedPreferences.GaugePrecision;
                Preferences.Layout = loadedPreferences.Layout;
            }
        }

        /// <summary>
        /// Applies the stored font sizes and precision as resources when the control loads. It then
        /// enables saving, merges the HART control styles and sets the theme dictionary.
        /// </summary>
        private void OnUiControlLoaded()
        {
            UiControl.Loaded += (sender, e) =>
            {
                // The header size is raised to the text size only from 16 upward. For example, 18
                // sets the header to 18, while 12 leaves the header resource as the dictionaries
                // define it.
                if (Preferences.FontTextSize >= 16.0)
                {
                    UiControl.Resources["FontHeaderTextSize"] = Preferences.FontTextSize;
                }

                UiControl.Resources["FontTextSize"] = Preferences.FontTextSize;
                UiControl.Resources["FontValueSize"] = Preferences.FontValueSize;
                UiControl.Resources["GaugePrecision"] = Preferences.GaugePrecision;
                UiControl.Resources["SelectedPrecisionResource"] = Preferences.SelectedPrecision;

                // From here on, theme changes send SavePreferencesRequest.
                UserPreferencesInitialized = true;

                Uri dictionary = null;
                var resourceDictionary = new ResourceDictionary();
                resourceDictionary.Source = new Uri(
                    @"pack://application:,,,/CyraRel.HartDevice.Dtm.Gui;component/Controls/HartControls.xaml",
                    UriKind.RelativeOrAbsolute);
                // Merged before the theme is set, so the HART control styles are in place when the
                // theme dictionary is applied.
                UiControl.Resources.MergedDictionaries.Add(resourceDictionary);

                // The same URI scheme as OnSelectedThemeChanged. It applies the theme chosen from
                // Preferences.Layout in CustomInitialize, which was written to the field and not
                // applied until now.
                if (SelectedTheme != null)
                {
                    dictionary = new Uri(
                        $"pack://application:,,,/CyraRel.SharedLib.Dtm;component/Gui/Themes/{_brandingName}{ThemeTokens[ThemeCollections.IndexOf(SelectedTheme)].Token}.xaml",
                        UriKind.RelativeOrAbsolute);
                }

                ThemeSelector.SetCurrentThemeDictionary(UiControl, dictionary);
            };
        }

        #endregion
    }
}
