/*
 * Page view; its markup binds the controls and commands of its page view model, which the page
 * selector sets as its DataContext.
 */
namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MptDeviceInformation.xaml.
    /// </summary>
    public partial class MptDeviceInformation : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MptDeviceInformation" /> class.
        /// </summary>
        public MptDeviceInformation()
        {
            this.InitializeComponent();
        }
    }
}
