/*
 * Plain record of one measured value with its id and timestamp.
 */
using System;

namespace CyraRel.SharedLib.Dtm
{
    public class MeasureModel
    {
        public int Id { get; set; }
        public DateTime DateTime { get; set; }
        public double Value { get; set; }
    }
}
