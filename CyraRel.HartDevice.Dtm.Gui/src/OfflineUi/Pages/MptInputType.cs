/*
 * User control code-behind with no logic of its own; its content comes from its markup.
 */
namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi.Pages
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MptInputType.xaml
    /// </summary>
    public partial class MptInputType : UserControl
    {
        #region Constructors and Destructors
        public MptInputType()
        {
            // Loads the markup; without this call the control shows nothing.
            this.InitializeComponent();
        }
        #endregion
    }
}
