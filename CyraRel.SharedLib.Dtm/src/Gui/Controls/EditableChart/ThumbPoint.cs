/*
 * Draggable handle of a chart point. X and Y are dependency properties, so the point's values can
 * be bound both ways to the text boxes that edit them; a change places the thumb anew in its chart.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace CyraRel.SharedLib.Dtm.Gui.Controls.EditableChart
{
    public class ThumbPoint : Thumb
    {
        public static readonly DependencyProperty XProperty =
            DependencyProperty.Register("X", typeof(double), typeof(ThumbPoint), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsParentArrange));

        public static readonly DependencyProperty YProperty =
            DependencyProperty.Register("Y", typeof(double), typeof(ThumbPoint), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsParentArrange));

        public double X
        {
            get { return (double)GetValue(XProperty); }
            set { SetValue(XProperty, value); }
        }

        public double Y
        {
            get { return (double)GetValue(YProperty); }
            set { SetValue(YProperty, value); }
        }
    }
}
