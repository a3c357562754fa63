/*
 * Keeps a device's offline input settings in step with two per-input views of the same parameters.
 * Five combo-box controls are bound to device parameters, and the input-name control decides
 * whether the first or the second input is active. Each input gets its own filtered lists of
 * ranges and sensor types, built from the controls' full item lists. Control changes flow into
 * per-list selected indexes, and index changes flow back into the control values through the
 * page's own PropertyChanged event. Switching input also sends a unit-only linearization request,
 * and the diagram path follows the connection or cold-junction setting.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using Fdt;
using Fdt.Dtm;
using CyraRel.HartLcd.Dtm;
using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
using CyraRel.MptSpecific.Dtm;
using ParameterIds = CyraRel.MptSpecific.Dtm.ParameterIds;
using ParametersEnumeration = CyraRel.MptSpecific.Dtm.ParametersEnumeration;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.Parameter;
using MmSoftware.DtmManager.ParameterExposure;

namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages
{
    public class MptInputTypeViewModel : PageViewModel
    {
        #region Members
        
        /// <summary>
        /// Diagram paths relative to the application; UpdateImagePath copies one of them into
        /// Schema.
        /// </summary>
        private readonly string _2wire = "./Images/2wire.png";
        private readonly string _3wire = "./Images/3wire.png";
        private readonly string _4wire = "./Images/4wire.png";
        private readonly string _2x2wire = "./Images/2x2wire.png";
        private readonly string _2x3wire = "./Images/2x3wire.png";
        private readonly string _TC = "./Images/TC.png";
        private readonly string _TCwithCJC = "./Images/TCwithCJC.png";
        private readonly string _2xTC = "./Images/2xTC.png";
        private readonly string _2xTCwithCJC = "./Images/2xTCwithCJC.png";

        /// <summary>
        /// Shows the two-wire diagram until UpdateImagePath runs with a non-null connection or
        /// cold-junction value.
        /// </summary>
        private string _schema = "./Images/2wire.png";

        /// <summary>
        /// Position of the range control's value in InputRanges0ItemsSource. A value of -1 means
        /// that value is not in the list, and PagePropertyChanged then writes nothing back.
        /// </summary>
        private int _range0SelectedIndex;
        private ObservableCollection<ComboBoxItemViewModel> _sensorTypes0ItemsSource;
        private int _sensorTypes0SelectedIndex;

        /// <summary>
        /// Copied from the input-name control's item value: 0 selects the first input's lists and
        /// diagrams, any other value selects the second input's.
        /// </summary>
        private int _selectedNameIndex;
        private ObservableCollection<ComboBoxItemViewModel> _inputRanges1ItemsSource;
        private ObservableCollection<ComboBoxItemViewModel> _inputRanges0ItemsSource;
        private int _range1SelectedIndex;
        private int _sensorTypes1SelectedIndex;
        private ObservableCollection<ComboBoxItemViewModel> _sensorTypes1ItemsSource;

        #endregion

        #region Methodes

        /// <summary>
        /// Registers the five controls by parameter id. The InputRanges, SensorTypes,
        /// SensorConnections, InputNames and CJCTypes properties look them up by the same ids, so
        /// those properties rely on these entries.
        /// </summary>
        protected override void CreateControlData()
        {
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.InputRangesId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.SensorTypesId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.SensorConnectionsId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.CJCTypesVirtualId));
            ControlData.Add(new ComboBoxControlViewModel(ParameterIds.InputNamesId));

        }

        /// <summary>
        /// PagePropertyChanged listens to this page's own notifications. That is how index changes
        /// made by the view, or by the handlers below, are written back to the controls.
        /// </summary>
        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();
            GetDtmUiMessaging().DtmSpecificEventOccured += HandleDtmSpecificEvent;
            InputNames.PropertyChanged += InputNamesChanged;
            SensorTypes.PropertyChanged += SensorTypesPropertyChanged;
            InputRanges.PropertyChanged += InputRangesPropertyChanged;
            SensorConnections.PropertyChanged += SensorConnectionsPropertyChanged;
            CJCTypes.PropertyChanged += CJCTypesPropertyChanged;
            PropertyChanged += PagePropertyChanged;
        }

        private void CJCTypesPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateImagePath();
        }

        private void SensorConnectionsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateImagePath();
        }

        /// <summary>
        /// "Items" rebuilds both range lists, and "Value" maps the control's selection to its
        /// position in each list. FirstOrDefault returns null when the value is absent, and
        /// IndexOf(null) then gives -1. For example, a range allowed only on the second input gives
        /// Range0SelectedIndex -1 and a valid Range1SelectedIndex.
        /// </summary>
        private void InputRangesPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Items")
                InitRanges();
            if (e.PropertyName == "Value")
                if (InputRanges0ItemsSource != null && InputRanges1ItemsSource != null)
                {
                    Range0SelectedIndex = InputRanges0ItemsSource.IndexOf(InputRanges0ItemsSource.FirstOrDefault(i => i.Value == InputRanges.SelectedValue.Value));
                    Range1SelectedIndex = InputRanges1ItemsSource.IndexOf(InputRanges1ItemsSource.FirstOrDefault(i => i.Value == InputRanges.SelectedValue.Value));
                }
        }

        /// <summary>
        /// Same mapping as for ranges: each list's index becomes -1 when the selected type is not
        /// allowed for that input.
        /// </summary>
        private void SensorTypesPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Items")
                InitSensorTypes();
            if (e.PropertyName == "Value")
                if (SensorTypes0ItemsSource != null)
                {
                    SensorTypes0SelectedIndex = SensorTypes0ItemsSource.IndexOf(
                        SensorTypes0ItemsSource.FirstOrDefault(i => i.Value == SensorTypes.SelectedValue.Value));
                    SensorTypes1SelectedIndex = SensorTypes1ItemsSource.IndexOf(
                        SensorTypes1ItemsSource.FirstOrDefault(i => i.Value == SensorTypes.SelectedValue.Value));

                }
        }

        /// <summary>
        /// Pushes a changed index back into the matching control, keyed on the name strings that
        /// the index setters pass to SetProperty, so renaming either side breaks the link. Indexes
        /// of -1 and missing lists are skipped. The control is written only when it holds a
        /// different item, so a Value notification that merely re-derives the same index writes
        /// nothing.
        /// </summary>
        private void PagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Range0SelectedIndex" &&
                Range0SelectedIndex != -1 && InputRanges0ItemsSource != null)
                    if (InputRanges.SelectedValue != InputRanges0ItemsSource[Range0SelectedIndex])
                        InputRanges.SelectedValue = InputRanges0ItemsSource[Range0SelectedIndex];
            if (e.PropertyName == "Range1SelectedIndex" &&
                Range1SelectedIndex != -1 && InputRanges1ItemsSource != null)
                    if (InputRanges.SelectedValue != InputRanges1ItemsSource[Range1SelectedIndex])
                        InputRanges.SelectedValue = InputRanges1ItemsSource[Range1SelectedIndex];

            if (e.PropertyName == "SensorTypes0SelectedIndex" &&
                SensorTypes0SelectedIndex != -1 && SensorTypes0ItemsSource != null)
                    if (SensorTypes.SelectedValue != SensorTypes0ItemsSource[SensorTypes0SelectedIndex])
                        SensorTypes.SelectedValue = SensorTypes0ItemsSource[SensorTypes0SelectedIndex];
            if (e.PropertyName == "SensorTypes1SelectedIndex" &&
                SensorTypes1SelectedIndex != -1 && SensorTypes1ItemsSource != null)
                    if (SensorTypes.SelectedValue != SensorTypes1ItemsSource[SensorTypes1SelectedIndex])
                        SensorTypes.SelectedValue = SensorTypes1ItemsSource[SensorTypes1SelectedIndex];

        }

        /// <summary>
        /// Acts only on a real change of the input-name value. For the newly active input it picks
        /// a range and a sensor type from that input's lists. Example: switching to the second
        /// input while a type allowed only on the first is selected gives index 0, and
        /// PagePropertyChanged then writes SensorTypes1ItemsSource[0] to the control.
        /// </summary>
        private void InputNamesChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                if (SelectedNameIndex != InputNames.SelectedValue.Value)
                {
                    SelectedNameIndex = InputNames.SelectedValue.Value;
                    if (SelectedNameIndex == 0)
                    {
                        // The index is looked up again from the control's current value. A value
                        // not allowed here picks the first allowed range.
                        Range0SelectedIndex = Math.Max(0, InputRanges0ItemsSource.IndexOf(InputRanges0ItemsSource.FirstOrDefault(i => i.Value == InputRanges.SelectedValue.Value)));
                        var sensorTypes0SelectedIndex =
                            SensorTypes0ItemsSource.IndexOf(
                            SensorTypes0ItemsSource.FirstOrDefault(i => i.Value == SensorTypes.SelectedValue.Value));
                        // The lookup is repeated only to use its result: -1 means the current type
                        // is not allowed here, so entry 0 is chosen instead.
                        SensorTypes0SelectedIndex = sensorTypes0SelectedIndex == -1 ? 0 :
                            SensorTypes0ItemsSource.IndexOf(
                            SensorTypes0ItemsSource.FirstOrDefault(i => i.Value == SensorTypes.SelectedValue.Value));
                    }
                    else
                    {
                        Range1SelectedIndex = Math.Max(0, InputRanges1ItemsSource.IndexOf(InputRanges1ItemsSource.FirstOrDefault(i => i.Value == InputRanges.SelectedValue.Value)));
                        var sensorTypes1SelectedIndex = SensorTypes1ItemsSource.IndexOf(
                            SensorTypes1ItemsSource.FirstOrDefault(i => i.Value == SensorTypes.SelectedValue.Value));
                        SensorTypes1SelectedIndex = sensorTypes1SelectedIndex == -1 ? 0 :
                            SensorTypes1ItemsSource.IndexOf(
                                SensorTypes1ItemsSource.FirstOrDefault(i => i.Value == SensorTypes.SelectedValue.Value));
                    }
                    // Sent only when the input actually changed. The diagram update and the
                    // control refresh below run on every Value notification.
                    UpdateLinearizationUnit(SelectedNameIndex);
                }
                UpdateImagePath();
                // Reloads all controls from the device model after the input switch and the unit
                // request.
                RefreshControlData(DataSource.DeviceModel);                
            }
        }

        /// <summary>
        /// Builds a one-element request list flagged OnlyUnitUpdate and carrying the input index,
        /// with an invoke id from GetInvokeId, and sends it to the device model.
        /// </summary>
        private void UpdateLinearizationUnit(int selectedType)
        {
            var requests = new FdtList<DtmRequestMessage>();
            requests.Add(new UpdateLinearParametersRequest(GetInvokeId()) { OnlyUnitUpdate = true, InputType = selectedType });
            SendRequestMessages(requests);
        }

        /// <summary>
        /// After the base load handling, reloads all controls from the device model so the page
        /// shows current values each time it is loaded.
        /// </summary>
        public override void PageControlLoaded()
        {
            base.PageControlLoaded();
            RefreshControlData(DataSource.DeviceModel);
        }

        /// <summary>
        /// Picks the diagram for the active input. A null control value leaves Schema unchanged,
        /// and unlisted values set it to an empty string.
        /// </summary>
        private void UpdateImagePath()
        {
            if (SelectedNameIndex == 0)
            {
                if (SensorConnections.Value != null)
                {
                    // Connection values 0 to 4 map to two-, three- and four-wire, then 2×2- and
                    // 2×3-wire diagrams.
                    switch ((SensorConnections.Value as ComboBoxItemViewModel).Value)
                    {
                        case 0:
                            Schema = _2wire;
                            break;
                        case 1:
                            Schema = _3wire;
                            break;
                        case 2:
                            Schema = _4wire;
                            break;
                        case 3:
                            Schema = _2x2wire;
                            break;
                        case 4:
                            Schema = _2x3wire;
                            break;
                        default:
                            Schema = "";
                            break;
                    }
                }
            }
            else
            {
                if (CJCTypes.Value != null)
                {
                    // Cold-junction values 0–2 give one thermocouple and 3–5 give two. Values 6
                    // and 7 give one or two thermocouples with compensation, so the order of
                    // values does not follow the order of the cases.
                    switch ((CJCTypes.Value as ComboBoxItemViewModel).Value)
                    {
                        case 0:
                        case 1:
                        case 2:
                            Schema = _TC;
                            break;
                        case 6:
                            Schema = _TCwithCJC;
                            break;
                        case 3:
                        case 4:
                        case 5:
                            Schema = _2xTC;
                            break;
                        case 7:
                            Schema = _2xTCwithCJC;
                            break;
                        default:
                            Schema = "";
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds both range lists from the control's full Items, keeping only values listed for
        /// each input in the enumeration tables.
        /// </summary>
        private void InitRanges()
        {
            InputRanges0ItemsSource = new ObservableCollection<ComboBoxItemViewModel>();
            InputRanges1ItemsSource = new ObservableCollection<ComboBoxItemViewModel>();
            foreach (var item in InputRanges.Items)
            {
                // An item allowed on both inputs is the same instance in both lists. Its caption
                // is replaced with the translated caption from the full enumeration for the
                // control's culture.
                if (ParametersEnumeration.InputRanges_0_Entries.FirstOrDefault(ee => ee.Value == item.Value) != null)
                {
                    item.Caption =
                        ((OfflineParameterUiViewModel)DtmUiViewModel).DeviceModelResourceProvider.TranslateToken(
                            ParametersEnumeration.InputRangesEntries.FirstOrDefault(ee => ee.Value == item.Value)
                                .Caption, InputRanges.CurrentCulture);

                    InputRanges0ItemsSource.Add(item);
                }
                if (ParametersEnumeration.InputRanges_1_Entries.FirstOrDefault(ee => ee.Value == item.Value) != null)
                {
                    item.Caption =
                        ((OfflineParameterUiViewModel)DtmUiViewModel).DeviceModelResourceProvider.TranslateToken(
                            ParametersEnumeration.InputRangesEntries.FirstOrDefault(ee => ee.Value == item.Value)
                                .Caption, InputRanges.CurrentCulture);
                    InputRanges1ItemsSource.Add(item);
                }
            }
            // Both indexes are reset to -1 rather than following the current value, so
            // PagePropertyChanged writes nothing. A later Value notification or input switch sets
            // them again.
            Range0SelectedIndex = -1;
            Range1SelectedIndex = -1;

        }

        /// <summary>
        /// Same filtering as InitRanges, applied to sensor types, with captions translated through
        /// the full sensor-type enumeration.
        /// </summary>
        private void InitSensorTypes()
        {
            SensorTypes0ItemsSource = new ObservableCollection<ComboBoxItemViewModel>();
            SensorTypes1ItemsSource = new ObservableCollection<ComboBoxItemViewModel>();
            foreach (var item in SensorTypes.Items)
            {
                if (ParametersEnumeration.SensorTypesEntries_0_Entries.FirstOrDefault(ee => ee.Value == item.Value) != null)
                {
                    item.Caption =
                        ((OfflineParameterUiViewModel)DtmUiViewModel).DeviceModelResourceProvider.TranslateToken(
                            ParametersEnumeration.SensorTypesEntries.FirstOrDefault(ee => ee.Value == item.Value)
                                .Caption, InputRanges.CurrentCulture);
                    SensorTypes0ItemsSource.Add(item);
                }
                if (ParametersEnumeration.SensorTypesEntries_1_Entries.FirstOrDefault(ee => ee.Value == item.Value) != null)
                {
                    item.Caption =
                        ((OfflineParameterUiViewModel)DtmUiViewModel).DeviceModelResourceProvider.TranslateToken(
                            ParametersEnumeration.SensorTypesEntries.FirstOrDefault(ee => ee.Value == item.Value)
                                .Caption, InputRanges.CurrentCulture);
                    SensorTypes1ItemsSource.Add(item);
                }
            }
            // Unlike InitRanges, this restores both indexes from the current selection when there
            // is one. Without a selection the indexes are left as they were.
            if (SensorTypes.SelectedValue != null)
            {
                SensorTypes0SelectedIndex = SensorTypes0ItemsSource.IndexOf(
                            SensorTypes0ItemsSource.FirstOrDefault(i => i.Value == SensorTypes.SelectedValue.Value));
                SensorTypes1SelectedIndex = SensorTypes1ItemsSource.IndexOf(
                            SensorTypes1ItemsSource.FirstOrDefault(i => i.Value == SensorTypes.SelectedValue.Value));
            }

        }

        #endregion

        #region Properties

        /// <summary>
        /// Diagram path for the view; UpdateImagePath is the only writer shown.
        /// </summary>
        public string Schema
        {
            get { return _schema; }
            set { SetProperty(ref _schema, value, "Schema"); }
        }

        /// <summary>
        /// Replaced wholesale by InitRanges, so the setter's notification tells the view to rebind.
        /// </summary>
        public ObservableCollection<ComboBoxItemViewModel> InputRanges0ItemsSource
        {
            get { return _inputRanges0ItemsSource; }
            set { SetProperty(ref _inputRanges0ItemsSource, value, "InputRanges0ItemsSource"); }
        }

        public ObservableCollection<ComboBoxItemViewModel> InputRanges1ItemsSource
        {
            get { return _inputRanges1ItemsSource; }
            set { SetProperty(ref _inputRanges1ItemsSource, value, "InputRanges1ItemsSource"); }
        }

        public ObservableCollection<ComboBoxItemViewModel> SensorTypes0ItemsSource
        {
            get { return _sensorTypes0ItemsSource; }
            set { SetProperty(ref _sensorTypes0ItemsSource, value, "SensorTypes0ItemsSource"); }
        }

        public ObservableCollection<ComboBoxItemViewModel> SensorTypes1ItemsSource
        {
            get { return _sensorTypes1ItemsSource; }
            set { SetProperty(ref _sensorTypes1ItemsSource, value, "SensorTypes1ItemsSource"); }
        }

        /// <summary>
        /// Set only by InputNamesChanged. It decides which lists InputNamesChanged updates and
        /// which mapping UpdateImagePath uses.
        /// </summary>
        public int SelectedNameIndex
        {
            get { return _selectedNameIndex; }
            set { SetProperty(ref _selectedNameIndex, value, "SelectedNameIndex"); }
        }

        public int SensorTypes0SelectedIndex
        {
            get { return _sensorTypes0SelectedIndex; }
            set { SetProperty(ref _sensorTypes0SelectedIndex, value, "SensorTypes0SelectedIndex"); }
        }

        public int SensorTypes1SelectedIndex
        {
            get { return _sensorTypes1SelectedIndex; }
            set { SetProperty(ref _sensorTypes1SelectedIndex, value, "SensorTypes1SelectedIndex"); }
        }

        /// <summary>
        /// Every set goes through SetProperty with this name, which PagePropertyChanged matches to
        /// write the range control.
        /// </summary>
        public int Range0SelectedIndex
        {
            get { return _range0SelectedIndex; }
            set { SetProperty(ref _range0SelectedIndex, value, "Range0SelectedIndex"); }
        }

        public int Range1SelectedIndex
        {
            get { return _range1SelectedIndex; }
            set { SetProperty(ref _range1SelectedIndex, value, "Range1SelectedIndex"); }
        }

        /// <summary>
        /// Looked up by parameter id on every access, so each id must match one added in
        /// CreateControlData.
        /// </summary>
        public ComboBoxControlViewModel InputRanges { get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.InputRangesId); } }
        public ComboBoxControlViewModel SensorTypes { get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.SensorTypesId); } }
        public ComboBoxControlViewModel SensorConnections { get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.SensorConnectionsId); } }
        public ComboBoxControlViewModel InputNames { get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.InputNamesId); } }
        public ComboBoxControlViewModel CJCTypes { get { return GetControlById<ComboBoxControlViewModel>(ParameterIds.CJCTypesVirtualId); } }

        #endregion

        /// <summary>
        /// Runs the base handling first. Then it reloads the controls once for each
        /// OfflineDataUpdateMessage in the batch, so a batch with two such messages refreshes
        /// twice.
        /// </summary>
        protected override void HandleDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);
            foreach (var eventMessage in eventMessages)
            {
                if (eventMessage is OfflineDataUpdateMessage)
                {
                    RefreshControlData(DataSource.DeviceModel);
                }
            }
        }

    }
}
