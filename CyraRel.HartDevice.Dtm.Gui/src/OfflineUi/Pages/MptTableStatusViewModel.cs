/*
 * Builds an offline page for one record table whose parameters all share a header prefix passed to
 * the constructor, so the same class can serve several tables. It creates three record-count text
 * boxes and eight pairs of status check boxes, then groups the check boxes into two index-aligned
 * collections. When the record-count value changes, an update request carrying the new value is
 * sent. When the UI culture changes, the page title is translated again from a resource token
 * built from the prefix.
 */
using CyraRel.HartUniversal.Dtm;
using CyraRel.MptSpecific.Dtm;
using ParameterIds = CyraRel.MptSpecific.Dtm.ParameterIds;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using System;
using System.Collections.ObjectModel;
using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.Globalization;

namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages
{
    public class MptTableStatusViewModel : PageViewModel
    {
        /// <summary>
        /// The prefix is stored before any control ids are built, because every id on this page
        /// begins with it.
        /// </summary>
        public MptTableStatusViewModel(String paramHeaderId)
        {
            this._paramHeaderId = paramHeaderId;
            // The token key is the prefix followed by "TableStatus"; for example, a prefix "A"
            // gives "ATableStatus".
            this._token = new ResourceToken("", paramHeaderId + "TableStatus");
        }

        /// <summary>
        /// Translates the title again after a culture change; CustomInitialize sets it first.
        /// </summary>
        private void CultureChanged(Object sender, EventArgs e)
        {
            this.PageTitle = this.TranslateToken(_token);
        }

        /// <summary>
        /// Registers 3 count text boxes and 16 check boxes, which is 19 controls.
        /// </summary>
        protected override void CreateControlData()
        {
            this.ControlData.Add(new TextBoxControlViewModel(
                this._paramHeaderId + ParameterIds.TableNumbOfRecordsId,
                TextBoxType.UnsignedIntegerWithLimits));
            this.ControlData.Add(new TextBoxControlViewModel(
                this._paramHeaderId + ParameterIds.TableMaxRecordsId,
                TextBoxType.UnsignedIntegerWithLimits));
            this.ControlData.Add(new TextBoxControlViewModel(
                this._paramHeaderId + ParameterIds.TableMinRecordsId,
                TextBoxType.UnsignedIntegerWithLimits));

            for (int i = 0; i < 8; ++i)
            {
                // The prefix and id become part of the format string, and the index replaces {0};
                // for example, i = 2 gives prefix + TableInfoStatusId + "2".
                var infoParam = String.Format(this._paramHeaderId + ParameterIds.TableInfoStatusId + "{0}", i);
                var statusParam = String.Format(this._paramHeaderId + ParameterIds.TableStatusId + "{0}", i);

                this.ControlData.Add(new CheckBoxControlViewModel(infoParam));
                this.ControlData.Add(new CheckBoxControlViewModel(statusParam));
            }
        }

        /// <summary>
        /// The status loop must build exactly the same ids as CreateControlData so that each lookup
        /// finds its check box.
        /// </summary>
        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
            this.GetDtmUiMessaging().DtmSpecificEventOccured += this.HandleDtmSpecificEvent;

            this.TableInfoStatusParameters = new ObservableCollection<CheckBoxControlViewModel>();
            this.TableStatusParameters = new ObservableCollection<CheckBoxControlViewModel>();

            for (int i = 0; i < 8; ++i)
            {
                var infoParam = String.Format(this._paramHeaderId + ParameterIds.TableInfoStatusId + "{0}", i);
                var statusParam = String.Format(this._paramHeaderId + ParameterIds.TableStatusId + "{0}", i);


                // Position i in both collections refers to status bit pair i.
                TableInfoStatusParameters.Add(this.GetControlById<CheckBoxControlViewModel>(infoParam));
                TableStatusParameters.Add(this.GetControlById<CheckBoxControlViewModel>(statusParam));
            }

            // Subscribes to the control itself, so any later property change on it reaches
            // NumberOfRecordsChanged.
            TableNumbOfRecords.PropertyChanged += NumberOfRecordsChanged;

            this.DtmUiViewModel.CurrentCultureChanged += CultureChanged;
            this.PageTitle = this.TranslateToken(_token);

        }

        /// <summary>
        /// Ignores every property change except "Value", then sends a single request that carries
        /// the control's current value under the prefixed record-count id.
        /// </summary>
        private void NumberOfRecordsChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                SendRequestMessages(new FdtList<DtmRequestMessage>()
                {
                    new UpdateLinearParametersRequest(GetInvokeId())
                    {
                        ParameterId = this._paramHeaderId + ParameterIds.TableNumbOfRecordsId,
                        Value = TableNumbOfRecords.Value
                    }
                });
            }
        }

        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            // Reloads the control values every time the page is shown.
            this.RefreshControlData();
        }

        /// <summary>
        /// Like the other two count properties, this resolves the prefixed id on every access.
        /// </summary>
        public TextBoxControlViewModel TableNumbOfRecords
        {
            get { return this.GetControlById<TextBoxControlViewModel>(this._paramHeaderId + ParameterIds.TableNumbOfRecordsId); }
        }
        public TextBoxControlViewModel TableMaxRecords
        {
            get { return this.GetControlById<TextBoxControlViewModel>(this._paramHeaderId + ParameterIds.TableMaxRecordsId); }
        }
        public TextBoxControlViewModel TableMinRecords
        {
            get { return this.GetControlById<TextBoxControlViewModel>(this._paramHeaderId + ParameterIds.TableMinRecordsId); }
        }

        public ObservableCollection<CheckBoxControlViewModel> TableInfoStatusParameters { get; set; }

        public ObservableCollection<CheckBoxControlViewModel> TableStatusParameters { get; set; }

        public String PageTitle
        {
            get { return this._pageTitle; }
            // SetProperty receives the property name explicitly, so a rename must update the
            // string too.
            set { this.SetProperty(ref _pageTitle, value, "PageTitle"); }
        }
       
        protected override void HandleDtmSpecificEvent(Fdt.FdtList<Fdt.Dtm.DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);
            foreach (var message in eventMessages)
            {
                if (message is OfflineDataUpdateMessage)
                {
                    // The page refreshes once for each update message in the batch.
                    this.RefreshControlData();
                }
            }
        }

        /// <summary>
        /// The header prefix shared by every parameter id on this page.
        /// </summary>
        private String _paramHeaderId;
        private String _pageTitle;

        /// <summary>
        /// Built once in the constructor and reused for every retranslation.
        /// </summary>
        private readonly ResourceToken _token;
    }
}
