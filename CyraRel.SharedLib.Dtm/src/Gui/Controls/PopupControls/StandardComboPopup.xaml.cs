/*
 * Wizard slide with a text line above a combo box; scenarios bind the combo box's items and
 * selection.
 */
using System.Windows.Controls;

namespace CyraRel.SharedLib.Dtm.Gui.Controls.PopupControls
{
    /// <summary>
    /// Interaction logic for StandardComboPopup.xaml
    /// </summary>
    public partial class StandardComboPopup : UserControl
    {
        public StandardComboPopup()
        {
            InitializeComponent();
        }
    }
}
