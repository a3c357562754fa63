/*
 * Redraws the OxyPlot chart at most about once a second, checking a stopwatch on every WPF render
 * frame.
 */
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Media;

namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    public partial class ChartPage : UserControl
    {
        private Stopwatch stopwatch = new Stopwatch();
        private long lastUpdateMilliSeconds = 0;

        public ChartPage()
        {
            CompositionTarget.Rendering += CompositionTargetRendering;
            Loaded += (s, e) =>
            {
                CompositionTarget.Rendering -= CompositionTargetRendering;
                CompositionTarget.Rendering += CompositionTargetRendering;
            };
            Unloaded += (s, e) => CompositionTarget.Rendering -= CompositionTargetRendering;
            stopwatch.Start();

            InitializeComponent(); 
        }

        private void CompositionTargetRendering(object sender, System.EventArgs e)
        {
            // Strictly more than 1000 ms must pass since the last redraw, so the first frame after
            // one second triggers it.
            if (stopwatch.ElapsedMilliseconds > lastUpdateMilliSeconds + 1000)
            {
                OxyChart.InvalidatePlot();
                lastUpdateMilliSeconds = stopwatch.ElapsedMilliseconds;
            }
        }
    }

}
