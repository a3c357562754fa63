/*
 * One point of an editable chart: its coordinates, and the thumb that drags it once the chart has
 * drawn one (null before).
 */
namespace CyraRel.SharedLib.Dtm.Gui.Controls.EditableChart
{
    public class ChartPoint : BindableBase
    {
        double _x;
        double _y;

        public double X
        {
            get { return _x; }
            set { SetProperty(ref _x, value); }
        }

        public double Y
        {
            get { return _y; }
            set { SetProperty(ref _y, value); }
        }

        public ThumbPoint Thumb { get; set; }
    }
}
