/*
 * Editable chart in its plainest form: one draggable thumb per point, set on the point's Thumb and
 * placed by the thumb's X and Y within MinX..MaxX and MinY..MaxY, and the line between the thumbs
 * in point order. Dragging a thumb selects its point (SelectedIndex, handed to the binding even when
 * unchanged) and moves the thumb's X and Y, so whatever is bound to them follows.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace CyraRel.SharedLib.Dtm.Gui.Controls.EditableChart
{
    public class EditableChartControl : Panel
    {
        public static readonly DependencyProperty PointsProperty =
            DependencyProperty.Register("Points", typeof(IList<ChartPoint>), typeof(EditableChartControl), new PropertyMetadata(null, OnPointsChanged));

        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int), typeof(EditableChartControl), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty MinXProperty = RegisterRange("MinX", 0.0);

        public static readonly DependencyProperty MaxXProperty = RegisterRange("MaxX", 100.0);

        public static readonly DependencyProperty MinYProperty = RegisterRange("MinY", 0.0);

        public static readonly DependencyProperty MaxYProperty = RegisterRange("MaxY", 100.0);

        private readonly Pen linePen = new Pen(Brushes.SteelBlue, 1.5);

        public IList<ChartPoint> Points
        {
            get { return (IList<ChartPoint>)GetValue(PointsProperty); }
            set { SetValue(PointsProperty, value); }
        }

        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        public double MinX
        {
            get { return (double)GetValue(MinXProperty); }
            set { SetValue(MinXProperty, value); }
        }

        public double MaxX
        {
            get { return (double)GetValue(MaxXProperty); }
            set { SetValue(MaxXProperty, value); }
        }

        public double MinY
        {
            get { return (double)GetValue(MinYProperty); }
            set { SetValue(MinYProperty, value); }
        }

        public double MaxY
        {
            get { return (double)GetValue(MaxYProperty); }
            set { SetValue(MaxYProperty, value); }
        }

        /// <summary>
        /// The panel asks for no room of its own, so its size comes from the parent layout; the
        /// thumbs are measured only so that their DesiredSize (10 by 10 from OnPointsChanged) is
        /// ready for ArrangeOverride.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            foreach (UIElement thumb in InternalChildren)
            {
                thumb.Measure(availableSize);
            }

            return new Size();
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Children must hold only ThumbPoint instances, since this loop casts each child and
            // any other element would throw.
            foreach (ThumbPoint thumb in InternalChildren)
            {
                Point center = Center(thumb, finalSize);
                // Centres the thumb on its mapped point: with MinX 0, MaxX 100, width 200 and X
                // 25, the centre is at 50, so a 10-wide thumb starts at 45.
                thumb.Arrange(new Rect(new Point(center.X - thumb.DesiredSize.Width / 2, center.Y - thumb.DesiredSize.Height / 2), thumb.DesiredSize));
            }

            // The line follows the thumbs, so it is drawn anew after they are placed.
            InvalidateVisual();
            return finalSize;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // Starting at 1 joins each thumb to the one before it, so fewer than two thumbs draw
            // no line.
            for (int i = 1; i < InternalChildren.Count; i++)
            {
                drawingContext.DrawLine(linePen, Center((ThumbPoint)InternalChildren[i - 1], RenderSize), Center((ThumbPoint)InternalChildren[i], RenderSize));
            }
        }

        private static DependencyProperty RegisterRange(string name, double defaultValue)
        {
            // AffectsArrange makes a range change run ArrangeOverride again, which moves the
            // thumbs and redraws the line.
            return DependencyProperty.Register(name, typeof(double), typeof(EditableChartControl), new FrameworkPropertyMetadata(defaultValue, FrameworkPropertyMetadataOptions.AffectsArrange));
        }

        /// <summary>
        /// Only replacing the whole list calls this; adding to or removing from the same list
        /// leaves the thumbs as they are.
        /// </summary>
        private static void OnPointsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var chart = (EditableChartControl)d;
            // The old thumbs are dropped first, and a null list leaves the chart empty.
            chart.Children.Clear();
            foreach (ChartPoint point in (IList<ChartPoint>)e.NewValue ?? new ChartPoint[0])
            {
                // The thumb starts from the point's X and Y; this method sets no binding between
                // them.
                var thumb = new ThumbPoint { X = point.X, Y = point.Y, Width = 10, Height = 10 };
                thumb.DragStarted += chart.OnThumbDragStarted;
                thumb.DragDelta += chart.OnThumbDragDelta;
                point.Thumb = thumb;
                chart.Children.Add(thumb);
            }
        }

        /// <summary>Maps the thumb's X and Y to a position in <paramref name="size"/>; Y grows upwards.</summary>
        private Point Center(ThumbPoint thumb, Size size)
        {
            // Y is flipped because screen Y grows downwards: with MinY 0, MaxY 100, height 200 and
            // Y 25, the centre lies at 200 - 50 = 150.
            return new Point(Scale(thumb.X, MinX, MaxX, size.Width), size.Height - Scale(thumb.Y, MinY, MaxY, size.Height));
        }

        private static double Scale(double value, double min, double max, double length)
        {
            // When max is not above min, the result is 0, so an empty or reversed range puts every
            // thumb at the left or bottom edge.
            return max > min ? (value - min) / (max - min) * length : 0;
        }

        private void OnThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            // The index in Children matches the index in Points, because thumbs are added in list
            // order; SetCurrentValue keeps any binding on SelectedIndex.
            SetCurrentValue(SelectedIndexProperty, Children.IndexOf((UIElement)sender));
            // Setting an equal index raises no change, so the two-way binding would not push it
            // without this call.
            GetBindingExpression(SelectedIndexProperty)?.UpdateSource();
        }

        private void OnThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            var thumb = (ThumbPoint)sender;
            // The pixel change is turned into data units: with width 200 and range 0..100, a
            // 10-pixel drag adds 5; a zero ActualWidth adds nothing.
            thumb.SetCurrentValue(ThumbPoint.XProperty, thumb.X + Scale(e.HorizontalChange, 0, ActualWidth, MaxX - MinX));
            // The vertical change is subtracted because dragging down lowers Y.
            thumb.SetCurrentValue(ThumbPoint.YProperty, thumb.Y - Scale(e.VerticalChange, 0, ActualHeight, MaxY - MinY));
        }
    }
}
