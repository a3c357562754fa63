/*
 * Page view; its markup binds the controls and commands of its page view model, which the page
 * selector sets as its DataContext.
 */
namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for TransducerBlock.xaml.
    /// </summary>
    public partial class TransducerBlock : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TransducerBlock" /> class.
        /// </summary>
        public TransducerBlock()
        {
            this.InitializeComponent();
        }
    }
}
