using System;
using System.ComponentModel;

namespace CyraRel.MpcSpecific.Dtm.Mpc3.StatusFlags
{
  /// <summary>
  /// Flags of command 24 byte "Configuration flags" (Alarm configuration)
  /// </summary>
  public enum AlarmConfigFlagsMpc3
  {
    [Description("Oscillator error")]
    OSCILLATOR_ERROR = 8,
    [Description("EEPROM error")]
    EEPROM_ERROR = 4,
    [Description("ADC7794 error")]
    ADC_ERROR = 2,
    [Description("ADC7794 dyn error")]
    ADC_DYN_ERROR = 1
  }
  /// <summary>
  /// Adds bit 16 for a HART modem error; the lower four bits keep the same values as in
  /// AlarmConfigFlagsMpc3.
  /// </summary>
  public enum AlarmConfigFlagsMpc3_v6
  {
    [Description("HART modem error")]
    HART_MODEM_ERROR = 16,
    [Description("Oscillator error")]
    OSCILLATOR_ERROR = 8,
    [Description("EEPROM error")]
    EEPROM_ERROR = 4,
    [Description("ADC7794 error")]
    ADC_ERROR = 2,
    [Description("ADC7794 dyn error")]
    ADC_DYN_ERROR = 1
  }

  /// <summary>
  /// Uses the same bit values 8, 4, 2 and 1 with different member names, and the Description texts
  /// follow those names.
  /// </summary>
  public enum AlarmConfigFlagsMpc3_v7
  {
    [Description("Oscillator error")]
    OSCILLATOR_ERROR = 8,
    [Description("Memory error")]
    MEMORY_ERROR = 4,
    [Description("BUFC2 error")]
    BUFC2_ERROR = 2,
    [Description("BUFC0 error")]
    BUFC0_ERROR = 1
  }
}
