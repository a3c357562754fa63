/*
 * Translation keys of the verdicts that SIL test results show.
 */
namespace CyraRel.HartDevice.Dtm.Gui.SilTest
{
    public static class SilTestConstants
    {
        public const string PositiveToken = "Positive";
        public const string NegativeToken = "Negative";
    }
}
