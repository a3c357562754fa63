/*
 * Maps each bit of a 16-bit status word to a named flag with display text in a
 * DescriptionAttribute, so a raw word cast to this type can be tested bit by bit and each set bit
 * shown by its text.
 */
using System;
using System.ComponentModel;

namespace CyraRel.MpcSpecific.Dtm.Mpc3.StatusFlags
{
    /// <summary>
    /// Bits 0x20 and 0x40 have no member, so a word with either set prints as a plain number from
    /// ToString, e.g. 0x21 gives "33" rather than a list of names.
    /// </summary>
    [Flags]
    public enum SSModFlagsRev7 : ushort
    {
        [Description("RAM test error")]
        RAM_TEST_ERROR = 0x1,
        [Description("Flash CRC error")]
        FLASH_CRC_ERROR = 0x2,
        [Description("EEPROM CRC error")]
        EEPROM_CRC_ERROR = 0x4,
        [Description("Oscillator 3,68Mhz fault")]
        OSCILLATOR_FAULT = 0x8,
        [Description("Oscillator DCO fault")]
        DCO_Error = 0x10,
        [Description("ADS1220 error")]
        ADS1220_Error = 0x80,
        [Description("ADS1220 timeout")]
        ADS1220_TIMEOUT = 0x100,
        [Description("ADS1220 BUFC0 error")]
        BUFC0_ERROR = 0x200,
        [Description("ADS1220 BUFC2 error")]
        BUFC2_ERROR = 0x400,
        [Description("Primary variable out of limits")]
        PRIMARY_VARIABLE_OUT_OF_LIMITS = 0x800,
        [Description("Secondary variable out of limits")]
        SECONDARY_VARIABLE_OUT_OF_LIMITS = 0x1000,
        [Description("Analog output saturated")]
        ANALOG_OUTPUT_SATURATED = 0x2000,
        [Description("Output current fixed")]
        OUTPUT_CURRENT_FIXED = 0x4000,
        [Description("Hot start occured")]
        HOT_START_OCCURED = 0x8000,
    }
}
