/*
 * Preview of the SIL proof test report with a Save button, whose caption the caller sets. Its
 * DataContext is a SilReportPreviewViewModel.
 */
namespace CyraRel.HartDevice.Dtm.Gui.SilTest.SilReport
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SilReportPreview.xaml.
    /// </summary>
    public partial class SilReportPreview : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SilReportPreview" /> class.
        /// </summary>
        public SilReportPreview()
        {
            this.InitializeComponent();
        }
    }
}
