/*
 * Draggable handle of a chart point. X and Y are dependency properties, so the point's values can
 * be bound both ways to the text boxes that edit them.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace CyraRel.SharedLib.Dtm.Gui.Controls.EditableChart
{
    public class ThumbPoint : Thumb
    {
        public static readonly DependencyProperty XProperty =
            DependencyProperty.Register("X", typeof(double), typeof(ThumbPoint), new PropertyMetadata(0.0));

        public static readonly DependencyProperty YProperty =
            DependencyProperty.Register("Y", typeof(double), typeof(ThumbPoint), new PropertyMetadata(0.0));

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
