/*
 * Pairs a culture with a label taken from its NativeName, so each language is shown in its own
 * language. A null culture throws in the constructor.
 */
using System.Globalization;

namespace CyraRel.SharedLib.Dtm
{
    public class LanguageSelection
    {
        public LanguageSelection(CultureInfo culture)
        {
            Culture = culture;
            Label = culture.NativeName;
        }


        public CultureInfo Culture { get; private set; }
        public string Label { get; private set; }
    }
}
