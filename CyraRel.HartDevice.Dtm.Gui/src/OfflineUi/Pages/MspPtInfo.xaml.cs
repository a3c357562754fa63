/*
 * Page view; its markup binds the controls and commands of its page view model, which the page
 * selector sets as its DataContext.
 */
namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MspPtInfo.xaml.
    /// </summary>
    public partial class MspPtInfo : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MspPtInfo" /> class.
        /// </summary>
        public MspPtInfo()
        {
            this.InitializeComponent();
        }
    }
}
