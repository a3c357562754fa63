/*
 * Drives a lamp-style control from a colour choice: setting LedColor runs a change callback that
 * picks a Brush and stores it in SelectedColor, which templates can bind to. While the control is
 * visible, the brush is looked up as a resource named after the enum value, such as "Red".
 * Otherwise a fixed system brush is used, and any failure in the lookup falls back to red.
 */
using System.Windows;
using MmSoftware.DtmManager.Gui.Controls;
using System.Windows.Media;

namespace CyraRel.SharedLib.Dtm.Gui.Controls
{
    public class LedLampControl : ParameterCheckBoxControl
    {
        public LedLampControl() : base()
        {

        }

        /// <summary>
        /// Enum names double as resource keys while the control is visible, so renaming a member
        /// also changes which resource is looked up.
        /// </summary>
        public enum LedColorSelected
        {
            Red,
            Green,
            Yellow,
            Gray,
            Transparent
        }

        /// <summary>
        /// Defaults to Transparent, and WPF runs the change callback only when the value actually
        /// changes, so the default alone never sets SelectedColor.
        /// </summary>
        public static readonly DependencyProperty LedColorProp =
            DependencyProperty.Register("LedColor", typeof(LedColorSelected), typeof(LedLampControl),
            new PropertyMetadata(LedColorSelected.Transparent, OnBrushTypeChanged));

        public LedColorSelected LedColor
        {
            get { return (LedColorSelected)GetValue(LedColorProp); }
            set { SetValue(LedColorProp, value); }
        }

        private static void OnBrushTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var src = d as LedLampControl;
            if (e.NewValue is LedColorSelected)
            {
                // Red is the starting choice, so a value that matches no case below also ends up
                // red.
                Brush newBrush = Brushes.Red;
                try
                {
                    if (src.IsVisible)
                    {
                        // FindResource searches up the element tree and then the application
                        // resources, and it throws when the key is missing; the catch turns that
                        // into red.
                        var res = src.FindResource(e.NewValue.ToString());
                        if (res != null)
                        {
                            newBrush = res as Brush;
                        }
                    }
                    else
                    {
                        switch ((LedColorSelected)e.NewValue)
                        {
                            case LedColorSelected.Red:
                                newBrush = Brushes.Red;
                                break;
                            case LedColorSelected.Yellow:
                                newBrush = Brushes.Yellow;
                                break;
                            case LedColorSelected.Green:
                                newBrush = Brushes.Green;
                                break;
                            case LedColorSelected.Transparent:
                                newBrush = Brushes.Transparent;
                                break;
                            case LedColorSelected.Gray:
                                newBrush = Brushes.Gray;
                                break;
                            default:
                                break;
                        }
                    }
                }
                catch
                {
                    newBrush = Brushes.Red;
                }
                src.SelectedColor = newBrush;
            }
        }

        public Brush SelectedColor
        {
            get { return (Brush)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        public static readonly DependencyProperty SelectedColorProperty =
                DependencyProperty.Register("SelectedColor", typeof(Brush), typeof(LedLampControl));
    }
}
