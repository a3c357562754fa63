/*
 * One measured row of a SIL test: the reference on the left, the value read on the right as
 * number and text, and whether the row passed.
 */
namespace CyraRel.HartDevice.Dtm.Gui.SilTest
{
    public class ResultItem
    {
        public double LeftDouble { get; set; }
        public double RightDouble { get; set; }
        public string Right { get; set; }
        public bool Result { get; set; }
    }
}
