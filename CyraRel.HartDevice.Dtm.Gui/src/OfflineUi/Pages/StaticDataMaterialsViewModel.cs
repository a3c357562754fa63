/*
 * Presents a pressure transmitter's stored process-connection, sensor and diaphragm-seal data as
 * fourteen drop-down lists bound to offline parameters. CreateControlData registers one combo box
 * per parameter id, and the public properties fetch those same controls back by id for the view to
 * bind. Every time the page loads, and again whenever an offline data update message arrives, all
 * controls are reloaded from the offline data set. Changes made elsewhere therefore show up here.
 * Update messages reach the page through the subscription made in CustomInitialize.
 */
using CyraRel.MpcSpecific.Dtm;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;

namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages {
    public class StaticDataMaterialsViewModel : PageViewModel {
        /// <summary>
        /// Each id added here is the key that a property below passes to GetControlById, so every
        /// property relies on its id being registered in this list.
        /// </summary>
        protected override void CreateControlData() {
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.ProcessConnectionTypeId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.ProcessConnectionMaterialId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.ORingMaterialId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.SensorFillingFluidId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.NominalMeasuringRangeId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.StaticPressureId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.DiaphragmSealSizeId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.FlangeTypeId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.SealDiaphragmMaterialId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.SealContactFaceMaterialId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.SealFillingFluidId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.NominalPressureId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.LengthCapillaryHId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.LengthCapillaryLId));
        }

        protected override void CustomInitialize() {
            RefreshPageSummaryState();
            // Subscribes the override below to the messaging event after the summary is refreshed,
            // so the summary reflects the stored data before any update message is handled.
            GetDtmUiMessaging().DtmSpecificEventOccured += HandleDtmSpecificEvent;
        }

        public override void PageControlLoaded() {
            base.PageControlLoaded();

            // Reloads from offline data on every load, not only the first, so values changed while
            // the page was hidden are picked up.
            RefreshControlData(DataSource.Offline);

        }

        /// <summary>
        /// Looked up by id on every get rather than cached in a field, so it returns whatever
        /// control CreateControlData registered for that id.
        /// </summary>
        public ComboBoxControlViewModel ProcessConnectionType {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.ProcessConnectionTypeId); }
        }

        public ComboBoxControlViewModel ProcessConnectionMaterial {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.ProcessConnectionMaterialId); }
        }

        public ComboBoxControlViewModel ORingMaterial {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.ORingMaterialId); }
        }

        public ComboBoxControlViewModel SensorFillingFluid {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.SensorFillingFluidId); }
        }

        public ComboBoxControlViewModel NominalMeasuringRange {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.NominalMeasuringRangeId); }
        }

        public ComboBoxControlViewModel StaticPressure {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.StaticPressureId); }
        }

        public ComboBoxControlViewModel DiaphragmSealSize {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.DiaphragmSealSizeId); }
        }

        public ComboBoxControlViewModel FlangeType {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.FlangeTypeId); }
        }

        public ComboBoxControlViewModel SealDiaphragmMaterial {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.SealDiaphragmMaterialId); }
        }

        public ComboBoxControlViewModel SealContactFaceMaterial {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.SealContactFaceMaterialId); }
        }

        public ComboBoxControlViewModel SealFillingFluid {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.SealFillingFluidId); }
        }

        public ComboBoxControlViewModel NominalPressure {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.NominalPressureId); }
        }

        public ComboBoxControlViewModel LengthCapillaryH {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.LengthCapillaryHId); }
        }

        public ComboBoxControlViewModel LengthCapillaryL {
            get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.LengthCapillaryLId); }
        }

        /// <summary>
        /// Reloads once per OfflineDataUpdateMessage in the batch. A list holding two such messages
        /// and one other message reloads the controls twice, while an empty list, or one without an
        /// update message, reloads nothing beyond the base handling.
        /// </summary>
        protected override void HandleDtmSpecificEvent(Fdt.FdtList<DtmEventMessage> eventMessages) {
            base.HandleDtmSpecificEvent(eventMessages);

            foreach (DtmEventMessage message in eventMessages) {
                if (message is OfflineDataUpdateMessage) {
                    RefreshControlData(DataSource.Offline);
                }
            }
        }


    }
}
