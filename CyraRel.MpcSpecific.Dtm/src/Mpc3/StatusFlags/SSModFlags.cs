/*
 * Names the bits of a 16-bit HART status word and gives each a display text through the
 * Description attribute. Because the enum is marked Flags, several bits can be combined. For
 * example, 0x2008 is OSCILLATOR_FAULT together with ANALOG_OUTPUT_SATURATED.
 */
using System;
using System.ComponentModel;

namespace CyraRel.MpcSpecific.Dtm.Mpc3.StatusFlags
{
  /// <summary>
  /// Standard HART Flags Related with sensor modules
  /// </summary>
  [Flags]
  public enum SSModFlags : ushort
  {
    [Description("RAM test error")]
    RAM_TEST_ERROR = 0x0001,
    [Description("Flash CRC error")]
    FLASH_CRC_ERROR = 0x0002,
    [Description("Bad CRC in segment INFO")]
    BAD_CRC_IN_SEGMENT_INFO = 0x0004,
    [Description("Oscillator fault")]
    OSCILLATOR_FAULT = 0x0008,
    /// <summary>
    /// Bits 0x0010, 0x0020, 0x0080, 0x0200 and 0x0400 have no member, so a value with any of them
    /// set contains an unnamed bit.
    /// </summary>
    [Description("HT430 Init error")]
    HT430_Error = 0x0040,
    [Description("AD7787 error")]
    AD7787_Error = 0x0100,
    [Description("Primary variable out of limits")]
    PRIMARY_VARIABLE_OUT_OF_LIMITS = 0x0800,
    [Description("Secondary variable out of limits")]
    SECONDARY_VARIABLE_OUT_OF_LIMITS = 0x1000,
    [Description("Analog output saturated")]
    ANALOG_OUTPUT_SATURATED = 0x2000,
    [Description("Output current fixed")]
    OUTPUT_CURRENT_FIXED = 0x4000,
    /// <summary>
    /// Uses the top bit of the ushort, which is why the underlying type is unsigned.
    /// </summary>
    [Description("Hot start occured")]
    HOT_START_OCCURED = 0x8000,
  }
}
