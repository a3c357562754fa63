/*
 * Collects measured points for a chart into three series, choosing the series by matching each
 * point's Id against the PvMapping primary, secondary and third variable values.
 */
using System.Collections.ObjectModel;
using CyraRel.SharedLib.Dtm;

namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi.Pages
{
    public class PlotViewModel
    {
        public PlotViewModel()
        {
            InitializeSeries();
        }

        private void InitializeSeries()
        {
            LineSeriesCollection1 = new Collection<MeasureModel>();
            LineSeriesCollection2 = new Collection<MeasureModel>();
            LineSeriesCollection3 = new Collection<MeasureModel>();
        }

        public void AddPoints(System.Collections.Generic.List<MeasureModel> values)
        {
            // Points whose Id matches none of the three cases are dropped, and an empty list
            // changes nothing. Nothing here removes old points, so each series keeps every point
            // added.
            foreach (MeasureModel value in values)
            {
                switch (value.Id)
                {
                    case (int) PvMapping.PrimaryVariable:
                        LineSeriesCollection1.Add(value);
                        break;
                    case (int) PvMapping.SecondaryVariable:
                        LineSeriesCollection2.Add(value);
                        break;
                    case (int) PvMapping.ThirdVariable:
                        LineSeriesCollection3.Add(value);
                        break;
                }
            } 
        }
        
        /// <summary>
        /// The setters allow a series to be replaced; InitializeSeries sets all three to empty
        /// collections.
        /// </summary>
        public Collection<MeasureModel> LineSeriesCollection1 { get; set; }
        public Collection<MeasureModel> LineSeriesCollection2 { get; set; }
        public Collection<MeasureModel> LineSeriesCollection3 { get; set; }
    }
}
