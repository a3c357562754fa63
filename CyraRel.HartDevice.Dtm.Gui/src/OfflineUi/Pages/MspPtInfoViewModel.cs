/*
 * Builds the offline page for two pressure sensors: ten text-box controls are created for each
 * sensor, then split into two per-sensor collections for the view. Each control id is a
 * ParameterIds constant followed by the sensor index, so CreateControlData and
 * InitParamsCollection must build identical strings. Control values are reloaded when the page
 * loads and whenever an offline data update event arrives.
 */
using CyraRel.MspSpecific.Dtm;
using CyraRel.HartUniversal.Dtm;
using ParameterIds = CyraRel.MspSpecific.Dtm.ParameterIds;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using System.Collections.ObjectModel;

namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages
{
    public class MspPtInfoViewModel : PageViewModel
    {
        /// <summary>
        /// Runs the per-sensor lookups, which rely on the controls CreateControlData registered
        /// under the same ids.
        /// </summary>
        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
            PT1 = new ObservableCollection<TextBoxControlViewModel>();
            PT2 = new ObservableCollection<TextBoxControlViewModel>();
            // Index 0 fills PT1 and index 1 fills PT2, matching the loop values 0 and 1 in
            // CreateControlData.
            InitParamsCollection(PT1, 0);
            InitParamsCollection(PT2, 1);
            // From here on, offline data update events reach HandleDtmSpecificEvent and refresh
            // the page.
            this.GetDtmUiMessaging().DtmSpecificEventOccured += this.HandleDtmSpecificEvent;
        }

        /// <summary>
        /// Fetches the ten controls of one sensor and adds them in a fixed order, so a given field
        /// keeps the same position in PT1 and PT2.
        /// </summary>
        private void InitParamsCollection(ObservableCollection<TextBoxControlViewModel> observableCollection, int index)
        {
            // For example, index 1 turns UTLId into UTLId followed by "1", which names the second
            // sensor's control.
            string appendix = index.ToString();
            observableCollection.Add(this.GetControlById<TextBoxControlViewModel>(ParameterIds.UTLId + appendix));
            observableCollection.Add(this.GetControlById<TextBoxControlViewModel>(ParameterIds.LTLId + appendix));
            observableCollection.Add(this.GetControlById<TextBoxControlViewModel>(ParameterIds.CompTempHiId + appendix));
            observableCollection.Add(this.GetControlById<TextBoxControlViewModel>(ParameterIds.CompTempLoId + appendix));
            observableCollection.Add(this.GetControlById<TextBoxControlViewModel>(ParameterIds.DampingId + appendix));
            observableCollection.Add(this.GetControlById<TextBoxControlViewModel>(ParameterIds.MbReplyDelayId + appendix));
            observableCollection.Add(this.GetControlById<TextBoxControlViewModel>(ParameterIds.HardVerId + appendix));
            observableCollection.Add(this.GetControlById<TextBoxControlViewModel>(ParameterIds.SoftVerId + appendix));
            observableCollection.Add(this.GetControlById<TextBoxControlViewModel>(ParameterIds.AddrId + appendix));
            observableCollection.Add(this.GetControlById<TextBoxControlViewModel>(ParameterIds.UIdId + appendix));
        }

        public override void PageControlLoaded()
        {
            // The base handling runs first, then the controls are refreshed so the page shows the
            // current offline data.
            base.PageControlLoaded();
            this.RefreshControlData();
        }

        public override void PageControlUnloaded()
        {
            base.PageControlUnloaded();
        }

        /// <summary>
        /// Registers 20 controls, ten per sensor, with a loop pass for index 0 and then index 1.
        /// </summary>
        protected override void CreateControlData()
        {
            // The bound of 2 must match the two indices passed to InitParamsCollection; a third
            // index would create controls that no collection holds.
            for (int i = 0; i < 2; ++i)
            {
                this.ControlData.Add(new TextBoxControlViewModel(ParameterIds.UTLId + i.ToString(),
                                                                 TextBoxType.Single));
                this.ControlData.Add(new TextBoxControlViewModel(ParameterIds.LTLId + i.ToString(),
                                                                 TextBoxType.Single));
                this.ControlData.Add(new TextBoxControlViewModel(ParameterIds.CompTempHiId + i.ToString(),
                                                                 TextBoxType.Single));
                this.ControlData.Add(new TextBoxControlViewModel(ParameterIds.CompTempLoId + i.ToString(),
                                                                 TextBoxType.Single));
                this.ControlData.Add(new TextBoxControlViewModel(ParameterIds.DampingId + i.ToString(),
                                                                 TextBoxType.Single));
                // From this field on, input is parsed as integers rather than single-precision
                // values.
                this.ControlData.Add(new TextBoxControlViewModel(ParameterIds.MbReplyDelayId + i.ToString(),
                                                                 TextBoxType.Integer));
                this.ControlData.Add(new TextBoxControlViewModel(ParameterIds.HardVerId + i.ToString(),
                                                                 TextBoxType.Integer));
                this.ControlData.Add(new TextBoxControlViewModel(ParameterIds.SoftVerId + i.ToString(),
                                                                 TextBoxType.Integer));
                this.ControlData.Add(new TextBoxControlViewModel(ParameterIds.AddrId + i.ToString(),
                                                                 TextBoxType.Integer));
                // The last field accepts only unsigned integers.
                this.ControlData.Add(new TextBoxControlViewModel(ParameterIds.UIdId + i.ToString(),
                                                                 TextBoxType.UnsignedInteger));
            }
        }

        /// <summary>
        /// Holds the first sensor's controls, which are the ones whose ids end in 0.
        /// </summary>
        public ObservableCollection<TextBoxControlViewModel> PT1 { get; set;} 

        /// <summary>
        /// Holds the second sensor's controls, which are the ones whose ids end in 1.
        /// </summary>
        public ObservableCollection<TextBoxControlViewModel> PT2 { get; set;} 

        protected override void HandleDtmSpecificEvent(Fdt.FdtList<Fdt.Dtm.DtmEventMessage> eventMessages)
        {
            // The base class handles the batch first; this page only adds a refresh.
            base.HandleDtmSpecificEvent(eventMessages);
            foreach (var message in eventMessages)
            {
                // The page refreshes once for each matching message, so a batch with two update
                // messages refreshes twice.
                if (message is OfflineDataUpdateMessage)
                {
                    this.RefreshControlData();
                }
            }
        }
    }
}
