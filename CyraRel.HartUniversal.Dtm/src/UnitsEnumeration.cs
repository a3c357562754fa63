/*
 * Holds two static unit-code lists, each entry pairing an integer unit code with a ResourceToken
 * label built by C. Entries holds every known code, including negative codes and three codes that
 * all show "°C" (32, 66 and -63). BaseUnits repeats Entries in the same order but leaves out 66
 * and -63, so "°C" appears there only once, at 32. Both lists are created once, and because they
 * are ordinary List instances, any change made through one property is seen by every user of it.
 */
namespace CyraRel.HartUniversal.Dtm
{
    using System.Collections.Generic;

    using MmSoftware.DtmManager.Globalization;
    using MmSoftware.DtmManager.Parameter.Types;

    /// <summary>
    ///   This class provides all the enumerations used by this Device Type Manager.
    /// </summary>
    public class UnitsEnumeration 
    {
        /// <summary>
        /// Translation Context
        /// </summary>
        protected static ResourceToken C(string constant)
        {
            // Builds the single-argument ResourceToken used for every unit label in both lists.
            return new ResourceToken(constant);
        }

        /// <summary>
        /// translation identifier. This token defines the text to be translated at runtime.
        /// </summary>
        protected static ResourceToken T(string constant)
        {
            // Builds the two-argument form with an empty first argument, which is the same shape
            // HartCommandExtensions passes to TranslateToken for response-code tokens.
            return new ResourceToken("", constant);
        }

        /// <summary>
        /// All unit entries known to this Device Type Manager
        /// </summary>
        public static List<EnumerationEntry> Entries { get; } = new List<EnumerationEntry>()
        {
            new EnumerationEntry(0, C("-")),
            new EnumerationEntry(1, C("inH2O (68°F)")),
            new EnumerationEntry(2, C("inHg")),
            new EnumerationEntry(3, C("FtH2O (68°F)")),
            new EnumerationEntry(4, C("")),
            new EnumerationEntry(5, C("mmHg")),
            new EnumerationEntry(6, C("psi")),
            new EnumerationEntry(7, C("bar")),
            new EnumerationEntry(8, C("mbar")),
            new EnumerationEntry(9, C("")),
            new EnumerationEntry(10, C("")),
            new EnumerationEntry(11, C("Pa")),
            new EnumerationEntry(12, C("kPa")),
            new EnumerationEntry(13, C("Torr")),
            new EnumerationEntry(14, C("at")),
            new EnumerationEntry(32, C("°C")),
            new EnumerationEntry(33, C("°F")),
            new EnumerationEntry(34, C("°Rk")),
            new EnumerationEntry(35, C("°K")),
            new EnumerationEntry(36, C("mV")),
            new EnumerationEntry(37, C("Ω")),
            new EnumerationEntry(39, C("mA")),
            new EnumerationEntry(49, C("mm")),
            new EnumerationEntry(57, C("%")),
            new EnumerationEntry(58, C("V")),
            new EnumerationEntry(66, C("°C")),
            new EnumerationEntry(-113, C("deg")),
            new EnumerationEntry(-93, C("kΩ")),
            new EnumerationEntry(-85, C("mH2O (4°C)")),
            new EnumerationEntry(-63, C("°C")),
            new EnumerationEntry(-19, C("MPa")),
            new EnumerationEntry(-18, C("inH2O (4°C)")),
            new EnumerationEntry(-17, C("mmH2O (4°C)")),
        };

        /// <summary>
        /// This list matches Entries entry for entry, except that codes 66 and -63 are absent, so
        /// looking up a code found only in Entries, such as 66, finds no entry here. Codes stay
        /// signed, so -113, -93, -85, -19, -18 and -17 must be matched as negative values.
        /// </summary>
        public static List<EnumerationEntry> BaseUnits { get; } = new List<EnumerationEntry>()
        {
            new EnumerationEntry(0, C("-")),
            new EnumerationEntry(1, C("inH2O (68°F)")),
            new EnumerationEntry(2, C("inHg")),
            new EnumerationEntry(3, C("FtH2O (68°F)")),
            new EnumerationEntry(4, C("")),
            new EnumerationEntry(5, C("mmHg")),
            new EnumerationEntry(6, C("psi")),
            new EnumerationEntry(7, C("bar")),
            new EnumerationEntry(8, C("mbar")),
            new EnumerationEntry(9, C("")),
            new EnumerationEntry(10, C("")),
            new EnumerationEntry(11, C("Pa")),
            new EnumerationEntry(12, C("kPa")),
            new EnumerationEntry(13, C("Torr")),
            new EnumerationEntry(14, C("at")),
            new EnumerationEntry(32, C("°C")),
            new EnumerationEntry(33, C("°F")),
            new EnumerationEntry(34, C("°Rk")),
            new EnumerationEntry(35, C("°K")),
            new EnumerationEntry(36, C("mV")),
            new EnumerationEntry(37, C("Ω")),
            new EnumerationEntry(39, C("mA")),
            new EnumerationEntry(49, C("mm")),
            new EnumerationEntry(57, C("%")),
            new EnumerationEntry(58, C("V")),

            new EnumerationEntry(-113, C("deg")),
            new EnumerationEntry(-93, C("kΩ")),
            new EnumerationEntry(-85, C("mH2O (4°C)")),

            new EnumerationEntry(-19, C("MPa")),
            new EnumerationEntry(-18, C("inH2O (4°C)")),
            new EnumerationEntry(-17, C("mmH2O (4°C)")),
        };
    }
}
