/*
 * Wizard slide for entering values: a header, a step title, a text line with a text box, and a
 * second line and box that start collapsed. The Set button starts hidden; scenarios show it when
 * the slide writes by itself.
 */
using System.Windows.Controls;

namespace CyraRel.SharedLib.Dtm.Gui.Controls.PopupControls
{
    /// <summary>
    /// Interaction logic for StandardWriteParamPopup.xaml
    /// </summary>
    public partial class StandardWriteParamPopup : UserControl
    {
        public StandardWriteParamPopup()
        {
            InitializeComponent();
        }
    }
}
