// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): base of the view model of one page (or
// popup) of a DTM user interface: its controls, and its requests to the DTM through the root view model.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.ParameterExposure;

namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public class PageViewModel : ViewModelBase
    {
        private readonly Guid invokeId = Guid.NewGuid();

        public DtmUiViewModel DtmUiViewModel { get; private set; }

        public ObservableCollection<ControlViewModel> ControlData { get; } = new ObservableCollection<ControlViewModel>();

        /// <summary>Joins the page to its user interface, then builds its controls and runs its own set-up.</summary>
        public void Initialize(DtmUiViewModel dtmUiViewModel)
        {
            this.DtmUiViewModel = dtmUiViewModel;
            this.CreateControlData();
            this.CustomInitialize();
        }

        protected virtual void CreateControlData()
        {
        }

        protected virtual void CustomInitialize()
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

        public void RefreshControlData(DataSource dataSource)
        {
            this.RefreshControlData(dataSource, CancellableUiRequest.Procedure, control => true, this.DefaultMessageHandler);
        }

        /// <summary>Asks the DTM for the values of the parameter controls that pass <paramref name="filter"/>.</summary>
        public void RefreshControlData(DataSource dataSource, CancellableUiRequest cancellable, Func<ControlViewModel, bool> filter, Action<IEnumerable<DtmResponseMessage>> callback)
        {
            var request = new GetControlDataRequest(this.GetInvokeId()) { DataSource = dataSource };
            foreach (ParameterControlViewModel control in this.ControlData.Where(filter).OfType<ParameterControlViewModel>())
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
    }
}
