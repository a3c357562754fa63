/*
 * Empty user control whose only behaviour is loading its markup.
 */
using System.Windows.Controls;

namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    public partial class SilProofTest: UserControl
    {
        public SilProofTest()
        {
            // Loads the markup, which names the root element ThisControl.
            InitializeComponent();
        }
    }
}
