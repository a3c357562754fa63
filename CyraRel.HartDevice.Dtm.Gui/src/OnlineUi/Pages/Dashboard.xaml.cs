/*
 * Page view; its markup binds the controls and commands of its page view model, which the page
 * selector sets as its DataContext.
 */
namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for Dashboard.xaml.
    /// </summary>
    public partial class Dashboard : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Dashboard" /> class.
        /// </summary>
        public Dashboard()
        {
            this.InitializeComponent();
        }
    }
}
