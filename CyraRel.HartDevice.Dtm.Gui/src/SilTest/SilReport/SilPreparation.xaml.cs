/*
 * Preparation view of the SIL proof test: the read-me page in the view model's browser, with Print
 * and Ready to test. Its DataContext is a SilPreparationViewModel.
 */
namespace CyraRel.HartDevice.Dtm.Gui.SilTest.SilReport
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SilPreparation.xaml.
    /// </summary>
    public partial class SilPreparation : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SilPreparation" /> class.
        /// </summary>
        public SilPreparation()
        {
            this.InitializeComponent();
        }
    }
}
