// Stand-in for OxyPlot.Wpf: the WPF plot control with its series given in markup (compile-only, draws nothing).
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://oxyplot.org/wpf", "OxyPlot.Wpf")]

namespace OxyPlot.Wpf
{
    [ContentProperty(nameof(Series))]
    public class Plot : Control
    {
        public ObservableCollection<Series> Series { get; } = new ObservableCollection<Series>();

        /// <summary>Redraws the plot from its series' items; this stand-in draws nothing.</summary>
        public void InvalidatePlot(bool updateData = true)
        {
        }
    }
}
