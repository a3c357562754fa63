/*
 * Embeddable panel showing one wrapped line of text, which callers set directly through the public
 * TextLine1 field.
 */
using System.Windows;
using System.Windows.Controls;

namespace CyraRel.HartDevice.Dtm.Gui.PopupScenarios
{
    /// <summary>
    /// Interaction logic for WarningPopup.xaml
    /// </summary>
    public partial class WarningPopup : UserControl
    {
        public WarningPopup()
        {
            InitializeComponent();
        }
    }
}
