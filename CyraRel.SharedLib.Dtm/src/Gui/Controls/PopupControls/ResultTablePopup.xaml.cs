/*
 * Wizard slide with a result text above a two-column table: a title row and up to four rows.
 * Rows 1 and 2 start visible, rows 3 and 4 collapsed.
 */
using System.Windows.Controls;

namespace CyraRel.SharedLib.Dtm.Gui.Controls.PopupControls
{
    /// <summary>
    /// Interaction logic for ResultTablePopup.xaml
    /// </summary>
    public partial class ResultTablePopup : UserControl
    {
        public ResultTablePopup()
        {
            InitializeComponent();
        }
    }
}
