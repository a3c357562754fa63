/*
 * Wizard slide showing a parameter's current value (read-only box, first line) next to a box for
 * the new value (second line), each with its unit. The Set button starts hidden.
 */
using System.Windows.Controls;

namespace CyraRel.SharedLib.Dtm.Gui.Controls.PopupControls
{
    /// <summary>
    /// Interaction logic for StandardReadWriteParamPopup.xaml
    /// </summary>
    public partial class StandardReadWriteParamPopup : UserControl
    {
        public StandardReadWriteParamPopup()
        {
            InitializeComponent();
        }
    }
}
