// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): base of the view model of one page (or
// popup) of a DTM user interface: its controls, and its requests to the DTM through the root view model. A value
// the user edits in one of its parameter controls goes to the DTM as a SetControlDataRequest.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.ParameterExposure;

namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public class PageViewModel : ViewModelBase
    {
        private readonly Guid invokeId = Guid.NewGuid();

        public PageViewModel()
        {
            this.ControlData.CollectionChanged += this.OnControlDataChanged;
        }

        public DtmUiViewModel DtmUiViewModel { get; private set; }

        /// <summary>The id of the page's node, under which the user interface registers the page; null for a popup.</summary>
        public string PageId { get; internal set; }

        public ObservableCollection<ControlViewModel> ControlData { get; } = new ObservableCollection<ControlViewModel>();

        /// <summary>Joins the page to its user interface and its DTM's events, then builds its controls and runs its
        /// own set-up.</summary>
        public void Initialize(IDtmUiViewModel dtmUiViewModel)
        {
            this.DtmUiViewModel = (DtmUiViewModel)dtmUiViewModel;
            this.GetDtmUiMessaging().DtmSpecificEventOccured += this.HandleDtmSpecificEvent;
            this.CreateControlData();
            this.CustomInitialize();
        }

        /// <summary>The page of a closed user interface stops listening to the DTM's events.</summary>
        internal void LeaveDtmEvents()
        {
            this.GetDtmUiMessaging().DtmSpecificEventOccured -= this.HandleDtmSpecificEvent;
        }

        protected virtual void CreateControlData()
        {
        }

        protected virtual void CustomInitialize()
        {
        }

        /// <summary>The page's view has been loaded (shown).</summary>
        public virtual void PageControlLoaded()
        {
        }

        public virtual void PageControlUnloaded()
        {
        }

        protected virtual void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
        }

        /// <summary>Takes the values of a control data answer into the page's controls.</summary>
        protected virtual void ProcessMessage(DtmResponseMessage dtmResponseMessage)
        {
            if (dtmResponseMessage is GetControlDataResponse controlData)
            {
                foreach (KeyValuePair<ParameterLookingInfo, ParameterUiInfo> pair in controlData.ParameterInfos)
                {
                    this.GetControlById<ParameterControlViewModel>(pair.Key.ParameterId)?.Apply(pair.Value);
                }
            }
        }

        /// <summary>The control registered under <paramref name="id"/>, or null.</summary>
        public T GetControlById<T>(string id) where T : ControlViewModel
        {
            return this.ControlData.OfType<T>().FirstOrDefault(control => control.Id == id);
        }

        /// <summary>The page's summary marks (modified, error) are not shown by this stand-in.</summary>
        public void RefreshPageSummaryState()
        {
        }

        /// <summary>Reads all controls from the data set the user interface works on.</summary>
        public void RefreshControlData()
        {
            this.RefreshControlData(this.DtmUiViewModel.OperationMode == OperationMode.Offline ? DataSource.Offline : DataSource.Device);
        }

        public void RefreshControlData(DataSource dataSource)
        {
            this.RefreshControlData(dataSource, CancellableUiRequest.Procedure, control => true, this.DefaultMessageHandler);
        }

        /// <summary>Asks the DTM for the values of the parameter controls that pass <paramref name="filter"/>.</summary>
        public void RefreshControlData(DataSource dataSource, CancellableUiRequest cancellable, Predicate<ControlViewModel> filter, Action<IEnumerable<DtmResponseMessage>> callback)
        {
            var request = new GetControlDataRequest(this.GetInvokeId()) { DataSource = dataSource, PageId = this.PageId };
            foreach (ParameterControlViewModel control in this.ControlData.Where(c => filter(c)).OfType<ParameterControlViewModel>())
            {
                request.ParameterLookings.Add(new ParameterLookingInfo(control.Id));
            }

            this.GetDtmUiMessaging().SendRequestMessages(new FdtList<DtmRequestMessage> { request }, callback);
        }

        protected void DefaultMessageHandler(IEnumerable<DtmResponseMessage> responseMessages)
        {
            foreach (DtmResponseMessage response in responseMessages)
            {
                this.ProcessMessage(response);
            }
        }

        protected void SendRequestMessages(FdtList<DtmRequestMessage> requests)
        {
            this.GetDtmUiMessaging().SendRequestMessages(requests, this.DefaultMessageHandler);
        }

        /// <summary>Sends requests the user may cancel; this stand-in sends them like any other.</summary>
        protected void SendCancellableRequestMessages(FdtList<DtmRequestMessage> requests)
        {
            this.SendRequestMessages(requests);
        }

        protected Guid GetInvokeId()
        {
            return this.invokeId;
        }

        protected DtmUiMessaging GetDtmUiMessaging()
        {
            return this.DtmUiViewModel.GetDtmUiMessaging();
        }

        public string TranslateToken(ResourceToken token)
        {
            return this.DtmUiViewModel.TranslateToken(token);
        }

        public void LogException(string source, Exception exception)
        {
            this.DtmUiViewModel.LogException(source, exception);
        }

        private void OnControlDataChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (ParameterControlViewModel control in e.NewItems?.OfType<ParameterControlViewModel>() ?? Enumerable.Empty<ParameterControlViewModel>())
            {
                control.ValueEdited += this.OnValueEdited;
            }
        }

        /// <summary>Hands the value the user entered to the DTM.</summary>
        private void OnValueEdited(object sender, EventArgs e)
        {
            var control = (ParameterControlViewModel)sender;
            this.SendRequestMessages(new FdtList<DtmRequestMessage>
            {
                new SetControlDataRequest(this.GetInvokeId()) { ParameterId = control.Id, Value = control.EditedValue, PageId = this.PageId }
            });
        }
    }
}
