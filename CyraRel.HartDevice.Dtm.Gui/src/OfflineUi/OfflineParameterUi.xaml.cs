/*
 * Creates and discards an OxyPlot ColumnSeries, then builds the control's grid, borders and tree
 * view from markup.
 */
using System.Windows.Controls;

namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi
{
    public partial class OfflineParameterUi : UserControl
    {
        public OfflineParameterUi()
        {
            new OxyPlot.Wpf.ColumnSeries();
            InitializeComponent();
        }
    }
}
