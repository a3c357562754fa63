/*
 * Page view; its markup binds the controls and commands of its page view model, which the page
 * selector sets as its DataContext.
 */
namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MpcTemperatures.xaml.
    /// </summary>
    public partial class MpcTemperatures : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MpcTemperatures" /> class.
        /// </summary>
        public MpcTemperatures()
        {
            this.InitializeComponent();
        }
    }
}
