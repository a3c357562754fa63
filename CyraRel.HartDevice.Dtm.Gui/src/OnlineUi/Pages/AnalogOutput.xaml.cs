/*
 * Builds the analog output page as a user control whose content comes entirely from its markup,
 * with no further logic in code.
 */
namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AnalogOutput.xaml.
    /// </summary>
    public partial class AnalogOutput : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogOutput" /> class.
        /// </summary>
        public AnalogOutput()
        {
            // Builds the control from its markup, so it must run before any element defined in
            // that markup is used.
            this.InitializeComponent();
        }
    }
}
