/*
 * Edits a table of linearization points as pairs of float parameters and mirrors them on an
 * editable chart. The constructor takes the point count and a head parameter id, from which the
 * X_i and Y_i ids are built. CreateControlData registers them interleaved X then Y, and the data
 * response handler depends on that index order. After a control data response, the handler counts
 * the leading enabled points, rebuilds the chart points if that count changed, copies the values
 * in and, once per reset, derives the axis ranges. Choosing a point binds its two text boxes to
 * the chart thumb in both directions.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using CyraRel.MptSpecific.Dtm;
using CyraRel.SharedLib.Dtm.Gui.Controls.EditableChart;

using Fdt.Dtm;

using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.Controls;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.ParameterExposure;

namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages
{
    public class LinearizationTableViewModel : PageViewModel
    {
        /// <summary>
        /// Full size of the table; CurrentUseNumberOfLinearPoints is how many of those points are
        /// enabled and drawn. The constructor replaces both values with its argument.
        /// </summary>
        int NumberOfLinearPoints = 21;
        int CurrentUseNumberOfLinearPoints = 21;

        private string ParameterId;
        private bool IsInputType;

        /// <summary>
        /// Axis limits bound by the chart; they stay at 0 to 100 until the first data response
        /// computes them.
        /// </summary>
        private double _maxY = 100;
        private double _minX;
        private double _maxX = 100;
        private double _minY;
        /// <summary>
        /// False means the next data response recomputes the axis limits. It is set true once they
        /// are computed and reset by an input range change or an offline data update.
        /// </summary>
        private bool InitializedRanges = false;

        private Visibility _rangeControlsVisibility;

        public ObservableCollection<ChartPoint> _pointsCollection;

        private int _selectedPoint;

        private Control _dynamicControlX;
        private Control _dynamicControlY;

        private bool _cultureChangedSubscribed;

        public LinearizationTableViewModel(int numberOfLinearPoints, string PointsHeadParamId)
            : base()
        {
            this.NumberOfLinearPoints = numberOfLinearPoints;
            this.CurrentUseNumberOfLinearPoints = numberOfLinearPoints;
            this.ParameterId = PointsHeadParamId;
            // Only head ids containing "Input" get the input range combo box, the visible range
            // controls and the computed axis limits.
            this.IsInputType = ParameterId.Contains("Input");
            if (IsInputType)
            {
                RangeControlsVisibility = Visibility.Visible;
            }
            else
            {
                RangeControlsVisibility = Visibility.Hidden;
            }
        }

        protected override void CreateControlData()
        {
            for (int i = 0; i < NumberOfLinearPoints; i++)
            {
                // Ids are the head id plus X_ or Y_ and the point index, e.g. for index 3 the head
                // id followed by X_3 and Y_3. Adding X before Y puts point i at ControlData
                // indexes 2i and 2i+1.
                ControlData.Add(new TextBoxControlViewModel(String.Format("{0}X_{1}", ParameterId, i), TextBoxType.FLOAT, SynchronizationStrategy.READ_WRITE));
                ControlData.Add(new TextBoxControlViewModel(String.Format("{0}Y_{1}", ParameterId, i), TextBoxType.FLOAT, SynchronizationStrategy.READ_WRITE));
            }

            if (IsInputType)
            {
                // Added after all the points, so it never shifts the pair indexes.
                ControlData.Add(new ComboBoxControlViewModel(ParameterIds.InputRangesId, SynchronizationStrategy.READ_WRITE));
            }
        }

        protected override void CustomInitialize()
        {
            RefreshPageSummaryState();

            // Separate lists of the X and Y text boxes in point order.
            X_PointsParamters = new ObservableCollection<TextBoxControlViewModel>();
            Y_PointsParamters = new ObservableCollection<TextBoxControlViewModel>();

            for (int i = 0; i < NumberOfLinearPoints; i++)
            {
                X_PointsParamters.Add(GetControlById<TextBoxControlViewModel>(String.Format("{0}X_{1}", ParameterId, i)));
                Y_PointsParamters.Add(GetControlById<TextBoxControlViewModel>(String.Format("{0}Y_{1}", ParameterId, i)));
            }

            InitGraph();

            // register as listener for updates of the control data
            GetDtmUiMessaging().DtmSpecificEventOccured += HandleDtmSpecificEvent;
        }

        private void InitGraph()
        {
            // One empty ChartPoint per enabled point; the data response handler fills in the
            // values.
            ObservableCollection<ChartPoint> pointsCollection = new ObservableCollection<ChartPoint>();
            for (int i = 0; i < CurrentUseNumberOfLinearPoints; i++)
            {
                pointsCollection.Add(new ChartPoint());
            }
            PointsCollection = pointsCollection;
            // The thumb bindings made on selection fix ConverterCulture when they are created, so
            // a culture change removes them. Selecting a point binds again with the new culture.
            if (!_cultureChangedSubscribed)
            {
                _cultureChangedSubscribed = true;
                DtmUiViewModel.CurrentCultureChanged += (sender, e) =>
                {
                    foreach (var item in this.PointsCollection)
                    {
                        if (item.Thumb != null)
                        {
                            BindingOperations.ClearBinding(item.Thumb, ThumbPoint.XProperty);
                            BindingOperations.ClearBinding(item.Thumb, ThumbPoint.YProperty);
                        }
                    }
                };
            }
        }

        public override void PageControlLoaded()
        {
            base.PageControlLoaded();

            // The combo box is looked up and subscribed only once, on the first load of an input
            // type page, so later loads add no further handlers. It is known before the refresh,
            // whose answer may come at once and needs it for the limits of an empty table.
            if (InputRanges == null && IsInputType)

            {
                InputRanges = GetControlById<ComboBoxControlViewModel>(ParameterIds.InputRangesId);
                InputRanges.PropertyChanged += InputRanges_PropertyChanged;
            }

            RefreshControlData(DataSource.OFFLINE_DATA);
        }

        public double MinX
        {
            get
            {
                return _minX;
            }
            set
            {
                SetProperty(ref _minX, value, "MinX");
            }
        }

        public double MinY
        {
            get
            {
                return _minY;
            }
            set
            {
                SetProperty(ref _minY, value, "MinY");
            }
        }

        public double MaxY
        {
            get
            {
                return _maxY;
            }
            set
            {
                SetProperty(ref _maxY, value, "MaxY");
            }
        }

        public double MaxX
        {
            get
            {
                return _maxX;
            }
            set
            {
                SetProperty(ref _maxX, value, "MaxX");
            }
        }

        public Visibility RangeControlsVisibility
        {
            get
            {
                return _rangeControlsVisibility;
            }
            set
            {
                SetProperty(ref _rangeControlsVisibility, value, "RangeControlsVisibility");
            }
        }

        public ObservableCollection<TextBoxControlViewModel> X_PointsParamters { get; set; }
        public ObservableCollection<TextBoxControlViewModel> Y_PointsParamters { get; set; }
        public ObservableCollection<ChartPoint> PointsCollection
        {
            get
            {
                // it is forbidden to Bind graphic control over an array of parameters, because Fdt parmetrization.
                // Graph control (OxyPlot Chart) is resize and delete point each time property PointsCollection is changed
                // that make difficulties (slowing down) for smooth editing process
                return _pointsCollection;
            }
            set
            {
                SetProperty(ref _pointsCollection, value, "PointsCollection");
            }
        }
        public TextBoxControlViewModel LinearSelectedX { get; set; }
        public TextBoxControlViewModel LinearSelectedY { get; set; }
        public int SelectedPoint
        {
            get
            {
                return _selectedPoint;
            }
            set
            {
                SetProperty(ref _selectedPoint, value, "SelectedPoint");
                // Called on every set, even when the value is unchanged, and it reads the newly
                // stored SelectedPoint.
                OnSelectedPointChanged();
            }
        }
        public Control DynamicControlX
        {
            get
            {
                return _dynamicControlX;
            }
            set
            {
                SetProperty(ref _dynamicControlX, value, "DynamicControlX");
            }
        }
        public Control DynamicControlY
        {
            get
            {
                return _dynamicControlY;
            }
            set
            {
                SetProperty(ref _dynamicControlY, value, "DynamicControlY");
            }
        }
        public ComboBoxControlViewModel InputRanges { get; set; }

        /// <summary>
        /// Additional logic for event. Bind textbox for X,Y values to Thumb collection for interaction with grafic
        /// </summary>
        private void OnSelectedPointChanged()
        {
            // SelectedPoint must index an existing point; the X and Y text boxes for that index
            // become the selected pair.
            LinearSelectedX = GetControlById<TextBoxControlViewModel>(String.Format(String.Format("{0}X_{1}", ParameterId, SelectedPoint)));
            LinearSelectedY = GetControlById<TextBoxControlViewModel>(String.Format(String.Format("{0}Y_{1}", ParameterId, SelectedPoint)));

            if (this.PointsCollection.Count > 0)
            {
                if (PointsCollection[SelectedPoint].Thumb != null)
                {
                    // LinearSelectedX and LinearSelectedY raise no change notification, so new
                    // text box controls are created for each selection and bind afresh to the
                    // current pair.
                    DynamicControlX = new ParameterTextBoxControl();
                    this.DynamicControlX.SetBinding(Control.DataContextProperty, new Binding("LinearSelectedX"));
                    // Two-way: dragging the thumb writes its X into the text box Value, and typing
                    // a value moves the thumb. CurrentCulture is used to convert between text and
                    // number.
                    this.PointsCollection[SelectedPoint].Thumb.SetBinding(ThumbPoint.XProperty, new Binding("Value")
                    {
                        Source = LinearSelectedX,
                        Mode = BindingMode.TwoWay,
                        ConverterCulture = this.DtmUiViewModel.CurrentCulture
                    });

                    DynamicControlY = new ParameterTextBoxControl();
                    this.DynamicControlY.SetBinding(Control.DataContextProperty, new Binding("LinearSelectedY"));
                    this.PointsCollection[SelectedPoint].Thumb.SetBinding(ThumbPoint.YProperty, new Binding("Value")
                    {
                        Source = LinearSelectedY,
                        Mode = BindingMode.TwoWay,
                        ConverterCulture = this.DtmUiViewModel.CurrentCulture
                    });
                }
            }
            else
            {
                // With no chart points, only the text boxes are set up and nothing is bound to a
                // thumb.
                DynamicControlX = new ParameterTextBoxControl();
                this.DynamicControlX.SetBinding(Control.DataContextProperty, new Binding("LinearSelectedX"));
                DynamicControlY = new ParameterTextBoxControl();
                this.DynamicControlY.SetBinding(Control.DataContextProperty, new Binding("LinearSelectedY"));
            }
        }

        private void HandleCustomGetControlDataResponse()
        {
            // Counts the leading points whose X text box is enabled, stepping by two over the X
            // entries; the first disabled one ends the count. E.g. with 21 points of which X_0 to
            // X_9 are enabled, the count is 10.
            int CurrentUsePoints = 0;
            for (int i = 0; i < NumberOfLinearPoints * 2; )
            {
                if (!(ControlData[i] as TextBoxControlViewModel).Enabled)
                {
                    break;
                }
                else
                {
                    CurrentUsePoints++;
                }
                i += 2;
            }

            // A changed count rebuilds the chart points, so the chart shows only the enabled
            // points.
            if (CurrentUsePoints != CurrentUseNumberOfLinearPoints)
            {
                CurrentUseNumberOfLinearPoints = CurrentUsePoints;
                InitGraph();
            }

            // currentMinX and currentMinY hold the running minimum of X and Y, and currentMaxX and
            // currentMaxY the running maximum. The maximums start from 0, so a table of only
            // negative values yields a maximum of 0.
            double currentMinX = 0, currentMaxX = 0, currentMaxY = 0, currentMinY = 0;
            for (int i = 0; i < CurrentUseNumberOfLinearPoints * 2; i++)
            {
                // An empty Value counts as 0. i is advanced inside the body, so each pass reads
                // one X and one Y, and i / 2 after the increment is the point index, e.g. i = 5
                // gives point 2.
                string valueX = (ControlData[i] as TextBoxControlViewModel).Value == "" ? "0" : (ControlData[i] as TextBoxControlViewModel).Value;
                i++;
                string valueY = (ControlData[i] as TextBoxControlViewModel).Value == "" ? "0" : (ControlData[i] as TextBoxControlViewModel).Value;

                this.PointsCollection[i / 2].X = Convert.ToDouble(valueX, this.DtmUiViewModel.CurrentCulture);
                this.PointsCollection[i / 2].Y = Convert.ToDouble(valueY, this.DtmUiViewModel.CurrentCulture);

                // After the increment i is 1 on the first pass, so this branch seeds the minimum
                // with the first point.
                if (i == 0 || i == 1)
                {
                    currentMinX = this.PointsCollection[i / 2].X;
                    currentMinY = this.PointsCollection[i / 2].Y;
                }
                else
                {
                    currentMinX = Math.Min(this.PointsCollection[i / 2].X, currentMinX);
                    currentMinY = Math.Min(this.PointsCollection[i / 2].Y, currentMinY);
                }

                currentMaxX = Math.Max(this.PointsCollection[i / 2].X, currentMaxX);
                currentMaxY = Math.Max(this.PointsCollection[i / 2].Y, currentMaxY);

                // Existing thumbs are moved directly as well, so they follow the new values.
                if (this.PointsCollection[i / 2].Thumb != null)
                {
                    this.PointsCollection[i / 2].Thumb.X = Convert.ToDouble(valueX, this.DtmUiViewModel.CurrentCulture);
                    this.PointsCollection[i / 2].Thumb.Y = Convert.ToDouble(valueY, this.DtmUiViewModel.CurrentCulture);
                }
            }

            if (this.IsInputType && !InitializedRanges)
            {
                // Limits are widened to whole numbers: X values from 0.5 to 98.2 give MinX 0 and
                // MaxX 99.
                double minX = Math.Floor(currentMinX);
                double maxX = Math.Ceiling(currentMaxX);

                double minY = Math.Floor(currentMinY);
                double maxY = Math.Ceiling(currentMaxY);
                if (this.InputRanges != null)
                {
                    // When the combo box is known and either maximum is 0, as with an all-empty
                    // table, fixed limits are used instead: Y from -40 to 110, and X from 0 to a
                    // maximum chosen by the selected input range, e.g. 1000 for value 1. Other
                    // range values keep the computed maxX.
                    if (maxX == 0 || maxY == 0)
                    {
                        minY = -40;
                        maxY = 110;
                        minX = 0;
                        switch (this.InputRanges.SelectedValue.Value)
                        {
                            case -128:
                                maxX = 400;
                                break;
                            case -127:
                                maxX = 2200;
                                break;
                            case 0:
                                maxX = 100;
                                break;
                            case 1:
                                maxX = 1000;
                                break;
                        }
                    }
                }
                this.MinX = minX;
                this.MaxX = maxX;
                this.MinY = minY;
                this.MaxY = maxY;
                InitializedRanges = true;
            }
        }

        private void InputRanges_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.InputRanges.SelectedValue != null)
            {
                // Any property change while a value is selected forces the axis limits to be
                // recomputed from the current table.
                InitializedRanges = false;
                HandleCustomGetControlDataResponse();
            }
        }

        protected override void ProcessMessage(DtmResponseMessage dtmResponseMessage)
        {
            bool baseProcessed = false;
            try
            {
                // The base class processes the response before the handler reads the controls'
                // values and Enabled states.
                if (dtmResponseMessage is GetControlDataResponse)
                {
                    base.ProcessMessage(dtmResponseMessage);
                    baseProcessed = true;
                    HandleCustomGetControlDataResponse();
                    return;
                }
            }
            catch (Exception ex)
            {
                // After the exception is logged, the message goes to the base handling below
                // unless the base class has already processed it.
                LogException("ProcessMessages", ex);
            }

            if (!baseProcessed)
            {
                base.ProcessMessage(dtmResponseMessage);
            }
        }


        protected override void HandleDtmSpecificEvent(Fdt.FdtList<DtmEventMessage> eventMessages)
        {
            base.HandleDtmSpecificEvent(eventMessages);

            foreach (var message in eventMessages)
            {
                if (message is OfflineDataUpdateMessage)
                {
                    // Reset so that the refreshed offline data also recomputes the axis limits.
                    InitializedRanges = false;
                    RefreshControlData(DataSource.OFFLINE_DATA);
                }
            }
        }
    }
}
