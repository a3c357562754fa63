/*
 * Page view; its markup binds the controls and commands of its page view model, which the page
 * selector sets as its DataContext.
 */
namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DeviceIdentification.xaml.
    /// </summary>
    public partial class DeviceIdentification : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceIdentification" /> class.
        /// </summary>
        public DeviceIdentification()
        {
            this.InitializeComponent();
        }
    }
}
