/*
 * Supplies a fixed list of enumeration entries that pair a value with a resource token for each
 * alarm configuration name. Every value is a power of two, so each entry names one bit of a byte,
 * and the value 32 has no entry.
 */
using System.Collections.Generic;
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.Parameter.Types;

namespace CyraRel.MpcSpecific.Dtm
{
    public class AlarmConfigurationEnumeration
    {
        /// <summary>
        /// Wraps the constant in a token with the one-argument ResourceToken constructor, which
        /// every entry below uses.
        /// </summary>
        protected static ResourceToken C(string constant)
        {
            return new ResourceToken(constant);
        }

        protected static ResourceToken T(string constant)
        {
            return new ResourceToken("", constant);
        }

        public static List<EnumerationEntry> Entries { get; } = new List<EnumerationEntry>
        {
            new EnumerationEntry(128, C("Namur mode")),
            new EnumerationEntry(64, C("Alarm current low")),
            new EnumerationEntry(16,
                C("HART modem error")),
            new EnumerationEntry(8,
                C("Oscillator error")),
            new EnumerationEntry(4,
                C("EEPROM error")),
            new EnumerationEntry(2,
                C("ADC7794 error")),
            new EnumerationEntry(1,
                C("ADC7794 dyn error"))
        };
    }
}
