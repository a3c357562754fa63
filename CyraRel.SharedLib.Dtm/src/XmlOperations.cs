/*
 * Saves the static Preferences values to UserPreferences.xml under Preferences.DtmsTempPath and
 * reads them back into a UserPreferences object. The file path is fixed when the instance is
 * created. Saving rebuilds the file from scratch each time. Loading falls back to the static
 * default for each value whose entry is missing.
 */
using System;

namespace CyraRel.SharedLib.Dtm
{
    public class XmlOperations
    {
        public class UserPreferences
        {
            public int ValuePrecision { get; set; }
            public int SignificantPrecision { get; set; }
            public int SelectedPrecision { get; set; }

            public int Language { get; set; }
            public int Layout { get; set; }

            public int GaugePrecision { get; set; }

            public double FontTextSize { get; set; }
            public double FontValueSize { get; set; }

        }

        /// <summary>
        /// Shared by both methods. Because CloseXml nulls its document, each XmlOperations instance
        /// supports one save or one load.
        /// </summary>
        XmlClass xmlClass = new XmlClass
        {
            FileName = System.IO.Path.Combine(Preferences.DtmsTempPath, "UserPreferences.xml"),
            Root = "UserPreferences"
        };

        public XmlOperations()
        {

        }

        public void SavePreferences()
        {
            // Truncating to an empty root first means entries no longer written are dropped from
            // the file. Loading the file afterwards gives WriteToXml a document element to append
            // to.
            xmlClass.NewXmlDocument();
            xmlClass.LoadXml();
            xmlClass.WriteToXml("Properties", "ValuePrecision", Convert.ToString(Preferences.ValuePrecision));
            xmlClass.WriteToXml("Properties", "SignificantPrecision", Convert.ToString(Preferences.SignificantPrecision));
            xmlClass.WriteToXml("Properties", "SelectedPrecision", Convert.ToString(Preferences.SelectedPrecision));
            // Convert.ToString uses the current culture, so a size like 14.5 is written with that
            // culture's decimal separator.
            xmlClass.WriteToXml("Properties", "FontTextSize", Convert.ToString(Preferences.FontTextSize));
            xmlClass.WriteToXml("Properties", "FontValueSize", Convert.ToString(Preferences.FontValueSize));
            xmlClass.WriteToXml("Properties", "GaugePrecision", Convert.ToString(Preferences.GaugePrecision));
            xmlClass.WriteToXml("Properties", "Language", Convert.ToString(Preferences.Language));
            xmlClass.WriteToXml("Properties", "Layout", Convert.ToString(Preferences.Layout));
            // Writes the in-memory document back to the same path and ends this instance's
            // document.
            xmlClass.CloseXml(true);
        }

        public UserPreferences LoadPreferences()
        {
            var userPreferences = new UserPreferences();
            // Throws if the file does not exist; there is no fallback for a missing file.
            xmlClass.LoadXml();
            // -1 marks a missing entry: ReadFromXml returns it as the default, and the fallback
            // then picks the static value. A stored -1 is treated the same way. Convert.ToInt16
            // throws on non-numeric text and on values outside -32768 to 32767.
            var valuePrec = Convert.ToInt16(xmlClass.ReadFromXml("Properties", "ValuePrecision", "-1"));
            userPreferences.ValuePrecision = valuePrec == -1 ? Preferences.ValuePrecision : valuePrec;
            var significantPrec = Convert.ToInt16(xmlClass.ReadFromXml("Properties", "SignificantPrecision", "-1"));
            userPreferences.SignificantPrecision = userPreferences.SignificantPrecision = significantPrec == -1 ? Preferences.SignificantPrecision : significantPrec;
            var selectedPrec = Convert.ToInt16(xmlClass.ReadFromXml("Properties", "SelectedPrecision", "-1"));
            userPreferences.SelectedPrecision = userPreferences.SelectedPrecision = selectedPrec == -1 ? Preferences.SelectedPrecision : selectedPrec;
            var gaugePrec = Convert.ToInt16(xmlClass.ReadFromXml("Properties", "GaugePrecision", "-1"));
            userPreferences.GaugePrecision = userPreferences.GaugePrecision = gaugePrec == -1 ? Preferences.GaugePrecision : gaugePrec;
            var lang = Convert.ToInt16(xmlClass.ReadFromXml("Properties", "Language", "-1"));
            userPreferences.Language = userPreferences.Language = lang == -1 ? Preferences.Language : lang;
            var layout = Convert.ToInt16(xmlClass.ReadFromXml("Properties", "Layout", "-1"));
            userPreferences.Layout = userPreferences.Layout = layout == -1 ? Preferences.Layout : layout;
            // Parsed with the current culture, matching how SavePreferences wrote the value. The
            // file must therefore be read under the same number format it was written with.
            var fontText = Convert.ToDouble(xmlClass.ReadFromXml("Properties", "FontTextSize", "-1"));
            userPreferences.FontTextSize = userPreferences.FontTextSize = fontText == -1 ? Preferences.FontTextSize : fontText;
            var fontValue = Convert.ToDouble(xmlClass.ReadFromXml("Properties", "FontValueSize", "-1"));
            userPreferences.FontValueSize = userPreferences.FontValueSize = fontValue == -1 ? Preferences.FontValueSize : fontValue;
            // Saving here rewrites the document unchanged, so the stored entries stay as they
            // were.
            xmlClass.CloseXml(true);
            return userPreferences;
        }
    }
}
