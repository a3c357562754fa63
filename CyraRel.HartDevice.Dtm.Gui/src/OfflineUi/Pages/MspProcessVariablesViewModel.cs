/*
 * Builds the offline process-variable page: four combo boxes assign the primary to quaternary
 * variables, one more is exposed as DifferentialMode, and eight device variables each get a unit
 * combo box plus min, max and damping text boxes. The per-device-variable ids are generated as
 * "DeviceVariableUnit0" to "DeviceVariableDamping7", once when the controls are created and again
 * when they are gathered into the four collections the view binds. Controls reload on page load
 * and on offline data update events.
 */
using CyraRel.MspSpecific.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using System;
using System.Collections.ObjectModel;

namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages
{
    public class MspProcessVariablesViewModel : PageViewModel
    {
        /// <summary>
        /// The number of device variables; both loops use it, so changing it changes the created
        /// controls and the collections together.
        /// </summary>
        private const Int32 DvCout = 8;

        /// <summary>
        /// Gathers the controls created in CreateControlData by rebuilding the same id strings.
        /// </summary>
        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
            this.DeviceVariableUnits = new ObservableCollection<ComboBoxControlViewModel>();
            this.DeviceVariableMin = new ObservableCollection<TextBoxControlViewModel>();
            this.DeviceVariableMax = new ObservableCollection<TextBoxControlViewModel>();
            this.DeviceVariableDamping = new ObservableCollection<TextBoxControlViewModel>();

            // Each pass adds one entry to each of the four collections, so position i in all of
            // them refers to device variable i.
            for (int i = 0; i < DvCout; ++i)
            {
                // For example, i = 3 looks up "DeviceVariableUnit3".
                this.DeviceVariableUnits.Add(this.GetControlById<ComboBoxControlViewModel>(String.Format("DeviceVariableUnit{0}", i)));
                this.DeviceVariableMin.Add(this.GetControlById<TextBoxControlViewModel>(String.Format("DeviceVariableMin{0}", i)));
                this.DeviceVariableMax.Add(this.GetControlById<TextBoxControlViewModel>(String.Format("DeviceVariableMax{0}", i)));
                this.DeviceVariableDamping.Add(this.GetControlById<TextBoxControlViewModel>(String.Format("DeviceVariableDamping{0}", i)));
            }
            // From here on, offline data update events refresh the page.
            this.GetDtmUiMessaging().DtmSpecificEventOccured += this.HandleDtmSpecificEvent;
        }

        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            this.RefreshControlData();
        }

        public override void PageControlUnloaded()
        {
            base.PageControlUnloaded();
        }

        /// <summary>
        /// Registers 5 combo boxes plus 4 controls for each of the 8 device variables, which is 37
        /// controls in total.
        /// </summary>
        protected override void CreateControlData()
        {
            this.ControlData.Add(new ComboBoxControlViewModel(ParameterIds.PrimaryVariableAssignmentsId));
            this.ControlData.Add(new ComboBoxControlViewModel(ParameterIds.SecondaryVariableAssignmentsId));
            this.ControlData.Add(new ComboBoxControlViewModel(ParameterIds.TertiaryVariableAssignmentsId));
            this.ControlData.Add(new ComboBoxControlViewModel(ParameterIds.QuaternaryVariableAssignmentsId));
            // Registered under Dv0SubId and exposed through the DifferentialMode property.
            this.ControlData.Add(new ComboBoxControlViewModel(ParameterIds.Dv0SubId));

            for (int i = 0; i < DvCout; ++i)
            {
                this.ControlData.Add(new ComboBoxControlViewModel(
                    String.Format("DeviceVariableUnit{0}", i)));
                // Min, max and damping are parsed as single-precision values, and units come from
                // a combo box.
                this.ControlData.Add(new TextBoxControlViewModel(
                    String.Format("DeviceVariableMin{0}", i),
                    TextBoxType.Single));
                this.ControlData.Add(new TextBoxControlViewModel(
                    String.Format("DeviceVariableMax{0}", i),
                    TextBoxType.Single));
                this.ControlData.Add(new TextBoxControlViewModel(
                    String.Format("DeviceVariableDamping{0}", i),
                    TextBoxType.Single));
            }
        }

        /// <summary>
        /// Looks the control up by id on every get instead of keeping a reference.
        /// </summary>
        public ComboBoxControlViewModel PrimaryVariable
        {
            get { return this.GetControlById<ComboBoxControlViewModel>(ParameterIds.PrimaryVariableAssignmentsId); }
        }

        public ComboBoxControlViewModel SecondaryVariable
        {
            get { return  this.GetControlById<ComboBoxControlViewModel>(ParameterIds.SecondaryVariableAssignmentsId); }
        }

        public ComboBoxControlViewModel TertiaryVariable
        {
            get { return  this.GetControlById<ComboBoxControlViewModel>(ParameterIds.TertiaryVariableAssignmentsId); }
        }

        public ComboBoxControlViewModel QuaternaryVariable
        {
            get { return  this.GetControlById<ComboBoxControlViewModel>(ParameterIds.QuaternaryVariableAssignmentsId); }
        }

        /// <summary>
        /// Returns the control registered under Dv0SubId.
        /// </summary>
        public ComboBoxControlViewModel DifferentialMode
        {
            get { return  this.GetControlById<ComboBoxControlViewModel>(ParameterIds.Dv0SubId); }
        }

        /// <summary>
        /// The four device-variable collections are index-aligned, with element i of each belonging
        /// to device variable i.
        /// </summary>
        public ObservableCollection<ComboBoxControlViewModel> DeviceVariableUnits { get; set;} 

        public ObservableCollection<TextBoxControlViewModel> DeviceVariableMin { get; set;} 

        public ObservableCollection<TextBoxControlViewModel> DeviceVariableMax { get; set;} 

        public ObservableCollection<TextBoxControlViewModel> DeviceVariableDamping { get; set;} 

        protected override void HandleDtmSpecificEvent(Fdt.FdtList<Fdt.Dtm.DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);
            foreach (var message in eventMessages)
            {
                // The page refreshes once for each update message in the batch.
                if (message is OfflineDataUpdateMessage)
                {
                    this.RefreshControlData();
                }
            }
        }
    }
}
