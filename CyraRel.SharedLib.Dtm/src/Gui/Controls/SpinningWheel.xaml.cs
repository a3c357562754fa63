/*
 * Shows a busy indicator whose XAML template spins a dashed ring once a second, forever, starting
 * when it loads. Setting DisableMask to true also shows a translucent mask behind the ring.
 */
using System.Windows;
using System.Windows.Controls;

namespace CyraRel.SharedLib.Dtm.Gui.Controls
{
    /// <summary>
    /// Interaction logic for SpinningWheel.xaml
    /// </summary>
    public partial class SpinningWheel : Control
    {

        public SpinningWheel()
        {
            InitializeComponent();
        }

        public bool DisableMask
        {
            get { return (bool)GetValue(DisableMaskProperty); }
            set { SetValue(DisableMaskProperty, value); }
        }
        public static readonly DependencyProperty DisableMaskProperty =
            DependencyProperty.Register("DisableMask", typeof(bool), typeof(SpinningWheel), new PropertyMetadata(false));

    }
}
