// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): root view model of a DTM user
// interface: its culture, its page selector and its message channel to the DTM. Initialize takes the channel and
// the device type name from the user interface function, then runs the set-up steps of the derived view model in
// order (translators, data source, pages, custom set-up) and sets DeviceName last.
using System;
using System.Diagnostics;
using System.Globalization;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Globalization;

namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public class DtmUiViewModel : ViewModelBase, IDtmUiViewModel, ICurrentCultureInfo, IResourceProvider
    {
        private DtmUiMessaging dtmUiMessaging = new DtmUiMessaging();
        private string deviceName;

        public DtmUiViewModel()
        {
        }

        protected DtmUiViewModel(IUiFunctionState uiFunctionState, OperationMode operationMode)
        {
            this.OperationMode = operationMode;
        }

        public event EventHandler CurrentCultureChanged;

        /// <summary>Raised after any user interface changed its culture, for translations bound in views.</summary>
        internal static event EventHandler AnyCultureChanged;

        public CultureInfo CurrentCulture { get; private set; } = CultureInfo.CurrentUICulture;

        public OperationMode OperationMode { get; }

        /// <summary>The invoke id of the requests the user interface itself sends.</summary>
        public Guid InvokeId { get; } = Guid.NewGuid();

        public PageSelectorViewModel PageSelector { get; } = new PageSelectorViewModel();

        /// <summary>The name of the device type the DTM runs for.</summary>
        public string DeviceName
        {
            get { return this.deviceName; }
            set { this.SetProperty(ref this.deviceName, value); }
        }

        /// <summary>Joins the user interface to its DTM and builds it.</summary>
        public void Initialize(IUiFunctionState component)
        {
            this.dtmUiMessaging = component.DtmUiMessaging ?? this.dtmUiMessaging;
            this.dtmUiMessaging.DtmSpecificEventOccured += this.HandleDtmSpecificEvent;
            this.CreateResourceTranslators();
            this.InitializeFdtDataSource();
            this.CreatePageViewModels();
            this.CustomInitialize();
            this.DeviceName = component.DeviceName;
        }

        /// <summary>Shows the user interface in <paramref name="culture"/> from now on.</summary>
        public void SetCulture(CultureInfo culture)
        {
            this.CurrentCulture = culture;
            ResourceProvider.Culture = culture;
            this.CurrentCultureChanged?.Invoke(this, EventArgs.Empty);
            AnyCultureChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Translates a token through the translators that the loaded DTM registered.</summary>
        public string TranslateToken(ResourceToken token)
        {
            return ResourceProvider.Default.TranslateToken(token);
        }

        public string TranslateToken(ResourceToken token, CultureInfo culture)
        {
            return ResourceProvider.Default.TranslateToken(token, culture);
        }

        /// <summary>The translation of a key of the user interface's own texts.</summary>
        public string GuiT(string token)
        {
            return this.TranslateToken(new ResourceToken(string.Empty, token));
        }

        public DtmUiMessaging GetDtmUiMessaging()
        {
            return this.dtmUiMessaging;
        }

        /// <summary>Applies the changes of all pages (of the page, when guided) to the DTM's data.</summary>
        public void HandleApply()
        {
            this.SendRequestMessages(new FdtList<DtmRequestMessage> { new ApplyChangesRequest(this.InvokeId) { Apply = true } });
        }

        public void HandleClose()
        {
        }

        public void HandleHelp()
        {
        }

        public void HandleCustomAction(int actionId)
        {
        }

        /// <summary>Discards the changes not applied and leaves the DTM's events.</summary>
        public void PerformCloseOperation(ProgressCallback progress)
        {
            this.SendRequestMessages(new FdtList<DtmRequestMessage> { new ApplyChangesRequest(this.InvokeId) { Apply = false } });
            this.dtmUiMessaging.DtmSpecificEventOccured -= this.HandleDtmSpecificEvent;
        }

        /// <summary>The pages leave the DTM's events.</summary>
        public void Dispose()
        {
            foreach (PageSelectorItemViewModel node in this.PageSelector.Nodes)
            {
                node.PageViewModel?.LeaveDtmEvents();
            }
        }

        /// <summary>Sends the requests to the DTM; each answer goes to ProcessMessages.</summary>
        public void SendRequestMessages(FdtList<DtmRequestMessage> requests)
        {
            this.dtmUiMessaging.SendRequestMessages(requests, responses =>
            {
                foreach (DtmResponseMessage response in responses)
                {
                    this.ProcessMessages(response);
                }
            });
        }

        public void LogException(string source, Exception exception)
        {
            Trace.TraceError("{0}: {1}", source, exception);
        }

        protected void AddResourceTranslator(ResXResourceTranslator translator)
        {
            ResourceProvider.Default.AddTranslator(translator);
        }

        protected void SetFdtDataSource(Fdt.Dtm.Ui.DataSource dataSource)
        {
        }

        protected virtual void CreateResourceTranslators()
        {
        }

        protected virtual void InitializeFdtDataSource()
        {
        }

        protected virtual void CreatePageViewModels()
        {
        }

        protected virtual void CustomInitialize()
        {
        }

        protected virtual void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
        }

        /// <summary>An answer of the DTM to a request of the user interface; an error answer is logged.</summary>
        protected virtual void ProcessMessages(DtmResponseMessage dtmResponseMessage)
        {
            if (dtmResponseMessage is ErrorResponse error)
            {
                Trace.TraceError(error.Message);
            }
        }
    }
}
