/*
 * Process-wide defaults for display precision, font sizes, language, layout and DTM paths, held in
 * mutable static fields. XmlOperations saves these values and falls back on them when a stored
 * entry is missing.
 */
namespace CyraRel.SharedLib.Dtm
{
    public static class Preferences
    {
        public static int SelectedPrecision = 3;
        public static int SignificantPrecision = 5;
        public static int ValuePrecision = 3;
        public static string DtmsRootPath = "";
        /// <summary>
        /// Must be set before an XmlOperations instance is created, because that instance builds
        /// its file path from this value.
        /// </summary>
        public static string DtmsTempPath = "";

        public static double FontTextSize = 14;
        public static double FontValueSize = 13;
        public static int GaugePrecision = 4;

        public static int Language = 0;
        public static int Layout = 0;

        public const int HistoricalTimeSpan = 10;

        public const int AlarmsCountForCloudView = 5;
    }
}
