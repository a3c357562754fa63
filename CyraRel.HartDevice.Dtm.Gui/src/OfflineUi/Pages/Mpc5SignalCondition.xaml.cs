/*
 * Page view; its markup binds the controls and commands of its page view model, which the page
 * selector sets as its DataContext.
 */
namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for Mpc5SignalCondition.xaml.
    /// </summary>
    public partial class Mpc5SignalCondition : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Mpc5SignalCondition" /> class.
        /// </summary>
        public Mpc5SignalCondition()
        {
            this.InitializeComponent();
        }
    }
}
