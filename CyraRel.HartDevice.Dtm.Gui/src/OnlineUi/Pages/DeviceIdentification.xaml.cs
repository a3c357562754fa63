/*
 * Code-behind whose only job is loading markup that declares no child content, so the control
 * renders empty.
 */
using System.Windows.Controls;

namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    /// <summary>
    /// Interaction logic for DeviceIdentification.xaml
    /// </summary>
    public partial class DeviceIdentification : UserControl
    {
        public DeviceIdentification()
        {
            // Builds the control from its markup; ThisControl exists only after this call.
            InitializeComponent();
        }
    }
}
