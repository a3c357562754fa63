/*
 * Page view; its markup binds the controls and commands of its page view model, which the page
 * selector sets as its DataContext.
 */
namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MspAnalogOutput.xaml.
    /// </summary>
    public partial class MspAnalogOutput : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MspAnalogOutput" /> class.
        /// </summary>
        public MspAnalogOutput()
        {
            this.InitializeComponent();
        }
    }
}
