/*
 * Test view whose public text lines are set by calling code, while its button, picture and overlay
 * fields stay internal.
 */
using System.Windows.Controls;

namespace CyraRel.HartDevice.Dtm.Gui.PopupScenarios
{
    ///<summary>
    /// Interaction logic for SensorTestPopup.xaml
    ///</summary>
    public partial class SensorTestPopup : UserControl
    {
        public SensorTestPopup()
        {
            // Assigns the named fields, so none may be read before this call.
            InitializeComponent();
        }
    }
}
