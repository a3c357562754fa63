/*
 * Wizard slide with two wrapped text lines, which scenarios fill through the public TextLine1
 * and TextLine2.
 */
using System.Windows.Controls;

namespace CyraRel.SharedLib.Dtm.Gui.Controls.PopupControls
{
    /// <summary>
    /// Interaction logic for StandardPopup.xaml
    /// </summary>
    public partial class StandardPopup : UserControl
    {
        public StandardPopup()
        {
            InitializeComponent();
        }
    }
}
