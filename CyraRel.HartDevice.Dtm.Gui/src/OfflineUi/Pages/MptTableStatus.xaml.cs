/*
 * Page view; its markup binds the controls and commands of its page view model, which the page
 * selector sets as its DataContext.
 */
namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MptTableStatus.xaml.
    /// </summary>
    public partial class MptTableStatus : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MptTableStatus" /> class.
        /// </summary>
        public MptTableStatus()
        {
            this.InitializeComponent();
        }
    }
}
