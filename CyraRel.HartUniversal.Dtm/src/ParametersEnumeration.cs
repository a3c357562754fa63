/*
 * Holds the fixed entry lists that the parameter setup passes to enumerated parameters. Each entry
 * pairs an integer code with a label token, and entry zero of a list serves as the parameter's
 * default.
 */
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.Parameter.Types;
using System.Collections.Generic;

namespace CyraRel.HartUniversal.Dtm
{
    public class ParametersEnumeration
    {

        /// <summary>
        /// Wraps the text alone into a token, the form used for literal names such as the
        /// manufacturer and protocol versions.
        /// </summary>
        protected static ResourceToken C(string constant)
        {
            return new ResourceToken(constant);
        }

        /// <summary>
        /// Passes an empty first argument with the text as the second argument; every label here
        /// except the manufacturer and switch mode names uses this form.
        /// </summary>
        protected static ResourceToken T(string constant)
        {
            return new ResourceToken("", constant);
        }

        /// <summary>
        /// Codes are not contiguous: 0, 1, 4 and 5, then -16 to -7 for the ten
        /// manufacturer-specific entries. List position and code therefore differ, and the default
        /// is Linear.
        /// </summary>
        public static List<EnumerationEntry> TransferFunctionCodeEnumeration { get; } = new List<EnumerationEntry>
        {
            new EnumerationEntry(0, T("Linear")),
            new EnumerationEntry(1, T("SqRoot")),
            new EnumerationEntry(4, T("SpclCurve")),
            new EnumerationEntry(5, T("Square")),
            new EnumerationEntry(-16,T("ManufacturerSpecific1")),
            new EnumerationEntry(-15,T("ManufacturerSpecific2")),
            new EnumerationEntry(-14,T("ManufacturerSpecific3")),
            new EnumerationEntry(-13,T("ManufacturerSpecific4")),
            new EnumerationEntry(-12,T("ManufacturerSpecific5")),
            new EnumerationEntry(-11,T("ManufacturerSpecific6")),
            new EnumerationEntry(-10,T("ManufacturerSpecific7")),
            new EnumerationEntry(-9,T("ManufacturerSpecific8")),
            new EnumerationEntry(-8,T("ManufacturerSpecific9")),
            new EnumerationEntry(-7,T("ManufacturerSpecific10"))
        };
        /// <summary>
        /// The default is Unblocked, code 0; code -3 is a separate blocked state.
        /// </summary>
        public static List<EnumerationEntry> ProtectionEnumeration { get; } = new List<EnumerationEntry>
        {
            new EnumerationEntry(0, T("Unblocked")),
            new EnumerationEntry(1, T("Blocked")),
            new EnumerationEntry(-3, T("BlockedSpec"))
        };
        /// <summary>
        /// Both codes map to the same fixed label, and the default is code 14.
        /// </summary>
        public static List<EnumerationEntry> ManufacturerIdentEnumeration { get; } = new List<EnumerationEntry>
        {
            new EnumerationEntry(14, C("CyraRel")),
            new EnumerationEntry(-68, C("CyraRel"))
        };
        /// <summary>
        /// Each code equals the protocol number, so the default, 5, is Hart 5.
        /// </summary>
        public static List<EnumerationEntry> HartSwitchModeEnumeration { get; } = new List<EnumerationEntry>
        {
            new EnumerationEntry(5, C("Hart 5")),
            new EnumerationEntry(7, C("Hart 7"))
        };
        public static List<EnumerationEntry> EnableDisableEntires { get; } = new List<EnumerationEntry>
        {
           new EnumerationEntry(0, T("Disable")),
           new EnumerationEntry(1, T("Enable"))
        };
        public static List<EnumerationEntry> AnalogChannelEntires { get; } = new List<EnumerationEntry>
        {
           new EnumerationEntry(0, T("Input")),
           new EnumerationEntry(1, T("Output"))
        };
        /// <summary>
        /// The entries are not in code order, since 65 comes before 64.
        /// </summary>
        public static List<EnumerationEntry> DeviceVariableClassificationEntires { get; } = new List<EnumerationEntry>
        {
           new EnumerationEntry(0, T("NotClassified")),
           new EnumerationEntry(65, T("Pressure")),
           new EnumerationEntry(64, T("Temperature"))
        };

    }
}
