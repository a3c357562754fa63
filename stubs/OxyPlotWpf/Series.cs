// Stand-in for OxyPlot.Wpf: the series of a plot, bound in markup to the items they show (compile-only).
using System.Collections;
using System.Windows;

namespace OxyPlot.Wpf
{
    public abstract class Series : FrameworkElement
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(Series));

        public string Title { get; set; }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)this.GetValue(ItemsSourceProperty); }
            set { this.SetValue(ItemsSourceProperty, value); }
        }
    }

    /// <summary>A line through the items' DataFieldX/DataFieldY values.</summary>
    public class LineSeries : Series
    {
        public string DataFieldX { get; set; }

        public string DataFieldY { get; set; }
    }

    public class ColumnSeries : Series
    {
    }
}
