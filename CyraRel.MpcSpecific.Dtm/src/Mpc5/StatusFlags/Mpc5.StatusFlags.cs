/*
 * Declares bit layouts for several 16-bit status and diagnostic words, plus two int
 * alarm-configuration sets, each as an enum whose members name single bits and carry display text
 * in a DescriptionAttribute. Words of the same kind come in variants told apart by suffix, and a
 * given bit can mean different things in different variants, so a raw value has to be cast to the
 * variant that matches where it was read. Most types are [Flags], so several bits can be set at
 * once and tested with HasFlag or a bitwise AND. Nothing here holds state or logic.
 */
using System;
using System.ComponentModel;

namespace CyraRel.MpcSpecific.Dtm.Mpc5.StatusFlags
{
    /// <summary>
    /// All 16 bits have a member, so any raw value cast to this type prints as a list of names
    /// rather than a number; bits 0x10 to 0x40 name loopback and current-loop faults here but mean
    /// other things in SSModFlags.
    /// </summary>
    [Flags]
    public enum SSModFlagsRev3 : ushort
    {
        [Description("RAM test error")]
        RAM_TEST_ERROR = 0x1,
        [Description("Flash CRC error")]
        FLASH_CRC_ERROR = 0x2,
        [Description("Bad CRC in segment INFO")]
        BAD_CRC_IN_SEGMENT_INFO = 0x4,
        [Description("Oscillator fault")]
        OSCILLATOR_FAULT = 0x8,
        [Description("Current loop error")]
        CURRENT_LOOP_ERROR = 0x10,
        [Description("EEP loopback fault")]
        EEP_LOOPBACK_FAULT = 0x20,
        [Description("ADC loopback fault")]
        ADC_LOOPBACK_FAULT = 0x40,
        [Description("ADC not responded")]
        ADC_NOT_RESPONDED = 0x80,
        [Description("Sensor failure")]
        SENSOR_FAILURE = 0x100,
        [Description("Sensor not connected")]
        SENSOR_NOT_CONNECTED = 0x200,
        [Description("Primary variable not valid")]
        PRIMARY_VARIABLE_NOT_VALID = 0x400,
        [Description("Primary variable out of limits")]
        PRIMARY_VARIABLE_OUT_OF_LIMITS = 0x800,
        [Description("Secondary variable out of limits")]
        SECONDARY_VARIABLE_OUT_OF_LIMITS = 0x1000,
        [Description("Analog output saturated")]
        ANALOG_OUTPUT_SATURATED = 0x2000,
        [Description("Output current fixed")]
        OUTPUT_CURRENT_FIXED = 0x4000,
        /// <summary>
        /// 0x8000 is the top bit of the ushort: it is 32768, above the 32767 limit of short, so the
        /// underlying type cannot be narrowed to short without this member failing to compile.
        /// </summary>
        [Description("Hot start occured")]
        HOT_START_OCCURED = 0x8000,
    }
    /// <summary>
    /// Same bits, names and texts as SSModFlagsRev3 except that 0x8000 has no member, so a word
    /// with the top bit set prints as a number, e.g. 0x8001 gives "32769".
    /// </summary>
    [Flags]
    public enum SSModFlagsRev38 : ushort
    {
        [Description("RAM test error")]
        RAM_TEST_ERROR = 0x1,
        [Description("Flash CRC error")]
        FLASH_CRC_ERROR = 0x2,
        [Description("Bad CRC in segment INFO")]
        BAD_CRC_IN_SEGMENT_INFO = 0x4,
        [Description("Oscillator fault")]
        OSCILLATOR_FAULT = 0x8,
        [Description("Current loop error")]
        CURRENT_LOOP_ERROR = 0x10,
        [Description("EEP loopback fault")]
        EEP_LOOPBACK_FAULT = 0x20,
        [Description("ADC loopback fault")]
        ADC_LOOPBACK_FAULT = 0x40,
        [Description("ADC not responded")]
        ADC_NOT_RESPONDED = 0x80,
        [Description("Sensor failure")]
        SENSOR_FAILURE = 0x100,
        [Description("Sensor not connected")]
        SENSOR_NOT_CONNECTED = 0x200,
        [Description("Primary variable not valid")]
        PRIMARY_VARIABLE_NOT_VALID = 0x400,
        [Description("Primary variable out of limits")]
        PRIMARY_VARIABLE_OUT_OF_LIMITS = 0x800,
        [Description("Secondary variable out of limits")]
        SECONDARY_VARIABLE_OUT_OF_LIMITS = 0x1000,
        [Description("Analog output saturated")]
        ANALOG_OUTPUT_SATURATED = 0x2000,
        [Description("Output current fixed")]
        OUTPUT_CURRENT_FIXED = 0x4000,
    }

    /// <summary>
    /// Shares member names with SSModFlagsRev3 at every bit but 0x10, 0x20 and 0x40, which here
    /// name an HT430 init error and the ADC interface Master and Slave errors; all 16 bits are
    /// named.
    /// </summary>
    [Flags]
    public enum SSModFlags : ushort
    {
        [Description("RAM test error")]
        RAM_TEST_ERROR = 0x1,
        [Description("Flash CRC error")]
        FLASH_CRC_ERROR = 0x2,
        [Description("Bad CRC in segment INFO")]
        BAD_CRC_IN_SEGMENT_INFO = 0x4,
        [Description("Oscillator fault")]
        OSCILLATOR_FAULT = 0x8,
        [Description("HT430 init error")]
        HT430_INIT_ERROR = 0x10,
        [Description("ADC interface Master error")]
        ADC_INTERFACE_MASTER_ERROR = 0x20,
        [Description("ADC interface Slave error")]
        ADC_INTERFACE_SLAVE_ERROR = 0x40,
        /// <summary>
        /// Same name and bit as in SSModFlagsRev3 but with different display text, so the text
        /// shown for 0x80 depends on which type the word was cast to.
        /// </summary>
        [Description("ADC didn't respond")]
        ADC_NOT_RESPONDED = 0x80,
        [Description("Sensor failure")]
        SENSOR_FAILURE = 0x100,
        [Description("Sensor not connected")]
        SENSOR_NOT_CONNECTED = 0x200,
        [Description("Primary variable not valid")]
        PRIMARY_VARIABLE_NOT_VALID = 0x400,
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

    #region Sil Status Flags
    /// <summary>
    /// Low bits differ from the non-Sil SSMod layouts, e.g. 0x0002 is a program CRC fault here but
    /// a Flash CRC error in SSModFlagsRev3, with Flash CRC moved to 0x0004; bits 0x0400 to 0x8000
    /// keep the same names as there.
    /// </summary>
    [Flags]
    public enum SSModFlagsSil : ushort
    {
        [Description("RAM test error")]
        RAM_FAULT = 0x0001,
        [Description("Program CRC error")]
        PROGRAM_CRC_FAULT = 0x0002,
        [Description("Flash CRC error")]
        FLASH_CRC_FAULT = 0x0004,
        /// <summary>
        /// Named LFXT1_FAULT while the non-Sil SSMod enums call the same bit OSCILLATOR_FAULT, so
        /// code that matches members by name across types has to handle both names.
        /// </summary>
        [Description("Oscillator fault")]
        LFXT1_FAULT = 0x0008,
        [Description("Current loop 4-20 mA error")]
        CURRENT_LOOP_ERROR = 0x0010,
        [Description("Local loopback fault")]
        PB_LOCAL_LOOPBACK_FAULT = 0x0020,
        [Description("Remote loopback fault")]
        PB_REMOTE_LOOPBACK_FAULT = 0x0040,
        [Description("Barrier data error")]
        PB_BARRIER_DATA_ERROR = 0x0080,
        [Description("ADC Ch0 fault")]
        ADC_CH0_FAULT = 0x0100,
        [Description("Internal power supply fault")]
        AVCC_VEREF_FAULT = 0x0200,
        [Description("Primary variable not valid")]
        PRIMARY_VARIABLE_NOT_VALID = 0x0400,
        [Description("Primary variable out of limits")]
        PRIMARY_VARIABLE_OUT_OF_LIMITS = 0x0800,
        [Description("Secondary variable out of limits")]
        SECONDARY_VARIABLE_OUT_OF_LIMITS = 0x1000,
        [Description("Analog output saturated")]
        ANALOG_OUTPUT_SATURATED = 0x2000,
        [Description("Output current fixed")]
        OUTPUT_CURRENT_FIXED = 0x4000,
        [Description("Hot start occured")]
        HOT_START_OCCURED = 0x8000,
    }

    /// <summary>
    /// Identical in names, bits and texts to SSModFlagsSil, but a separate type: a change to one
    /// does not carry to the other, and a value must be cast to move between them.
    /// </summary>
    [Flags]
    public enum SSModFlagsSil21 : ushort
    {
        [Description("RAM test error")]
        RAM_FAULT = 0x0001,
        [Description("Program CRC error")]
        PROGRAM_CRC_FAULT = 0x0002,
        [Description("Flash CRC error")]
        FLASH_CRC_FAULT = 0x0004,
        [Description("Oscillator fault")]
        LFXT1_FAULT = 0x0008,
        [Description("Current loop 4-20 mA error")]
        CURRENT_LOOP_ERROR = 0x0010,
        [Description("Local loopback fault")]
        PB_LOCAL_LOOPBACK_FAULT = 0x0020,
        [Description("Remote loopback fault")]
        PB_REMOTE_LOOPBACK_FAULT = 0x0040,
        [Description("Barrier data error")]
        PB_BARRIER_DATA_ERROR = 0x0080,
        [Description("ADC Ch0 fault")]
        ADC_CH0_FAULT = 0x0100,
        [Description("Internal power supply fault")]
        AVCC_VEREF_FAULT = 0x0200,
        [Description("Primary variable not valid")]
        PRIMARY_VARIABLE_NOT_VALID = 0x0400,
        [Description("Primary variable out of limits")]
        PRIMARY_VARIABLE_OUT_OF_LIMITS = 0x0800,
        [Description("Secondary variable out of limits")]
        SECONDARY_VARIABLE_OUT_OF_LIMITS = 0x1000,
        [Description("Analog output saturated")]
        ANALOG_OUTPUT_SATURATED = 0x2000,
        [Description("Output current fixed")]
        OUTPUT_CURRENT_FIXED = 0x4000,
        [Description("Hot start occured")]
        HOT_START_OCCURED = 0x8000,
    }

    /// <summary>
    /// Reassigns nearly every low bit compared with SSModFlagsSil, e.g. 0x0001 is a security
    /// violation here but a RAM fault there; bits 0x0200 to 0x1000 have no member, while 0x2000 to
    /// 0x8000 keep the meanings they have in SSModFlagsSil.
    /// </summary>
    [Flags]
    public enum SSModFlagsSil22 : ushort
    {
        [Description("Security violation")]
        SECURITY_VIOLATION = 0x0001,
        [Description("Clock fault")]
        CLOCK_FAULT = 0x0002,
        [Description("Memory fault")]
        MEMORY_FAULT = 0x0004,
        [Description("Sensor fault")]
        SENSOR_FAULT = 0x0008,
        [Description("Barrier communication fault")]
        BARRIER_COMM_FAULT = 0x0010,
        [Description("Voltage fault")]
        VOLTAGE_FAULT = 0x0020,
        [Description("Current loop fault")]
        CURRENT_LOOP_FAULT = 0x0040,
        /// <summary>
        /// This condition is at 0x0080 here; the same raw word cast to SSModFlagsSil would show
        /// 0x0080 as a barrier data error instead, so the cast type decides what is reported.
        /// </summary>
        [Description("PV out of limits")]
        PV_OUTOFLIM = 0x0080,
        /// <summary>
        /// Written as 0x100 instead of the four-digit form used by the other members; the value is
        /// the same as 0x0100.
        /// </summary>
        [Description("Second or next variable out of limits")]
        SEC_NEXT_VAR_OUTOFLIM = 0x100,
        [Description("Analog output saturated")]
        ANALOG_OUTPUT_SATURATED = 0x2000,
        [Description("Output current fixed")]
        OUTPUT_CURRENT_FIXED = 0x4000,
        [Description("Hot start occured")]
        HOT_START_OCCURED = 0x8000,
    }
    #endregion Sil Status Flags

    /// <summary>
    /// Not marked [Flags], backed by int, and declared from high bit to low. A combined value still
    /// works with HasFlag or a bitwise AND, but ToString does not list names: 0x0003 gives "3".
    /// </summary>
    public enum AlarmConfigFlagsMpc5 : int
    {
        [Description("DS33 error")]
        DS33_ERROR = 0x0010,
        [Description("Oscillator error")]
        OSCILLATOR_ERROR = 0x0008,
        [Description("EEPROM error")]
        MEMORY_ERROR = 0x0004,
        [Description("ADC7794 error")]
        ADC_ERROR = 0x0002,
        /// <summary>
        /// Bit 0x0001 is a HART modem error here but an analog output error in
        /// AlarmConfigFlagsMpc5_Rev3or212, so the type chosen decides which text is shown.
        /// </summary>
        [Description("HART modem error")]
        HART_MODEM_ERROR = 0x0001,
    }

    /// <summary>
    /// Matches AlarmConfigFlagsMpc5 from 0x0002 to 0x0010 and adds an out-of-range bit at 0x0020;
    /// it also lacks [Flags], so 0x0021 prints as "33".
    /// </summary>
    public enum AlarmConfigFlagsMpc5_Rev3or212 : int
    {
        [Description("Out of range error")]
        OUT_OF_RANGE_ERROR = 0x0020,
        [Description("DS33 error")]
        DS33_ERROR = 0x0010,
        [Description("Oscillator error")]
        OSCILLATOR_ERROR = 0x0008,
        [Description("EEPROM error")]
        MEMORY_ERROR = 0x0004,
        [Description("ADC7794 error")]
        ADC_ERROR = 0x0002,
        [Description("Analog output error")]
        ANALOG_OUTPUT_ERROR = 0x0001,
    }

    /// <summary>
    /// Bits 0x0001 to 0x0200 and 0x8000 are named; 0x0400 to 0x4000 have no member, so a word with
    /// any of them set prints as a number.
    /// </summary>
    [Flags]
    public enum SBDiagnosticsFlags : ushort
    {
        [Description("AVDD status error (NOREF+ERR @AVDD)")]
        SB_AVDD_STATUS_ERROR = 0x1,
        [Description("Temp status error (NOREF+ERR @TEMP)")]
        SB_TEMP_STATUS_ERROR = 0x2,
        [Description("AIN1 status error (NOREF+ERR @AIN1)")]
        SB_AIN1_STATUS_ERROR = 0x4,
        [Description("AIN2 status error (NOREF+ERR @AIN2)")]
        SB_AIN2_STATUS_ERROR = 0x8,
        [Description("AIN3 status error (NOREF+ERR @AIN3)")]
        SB_AIN3_STATUS_ERROR = 0x10,
        [Description("ADC didn't respond (timeout)")]
        SB_ADC_NOT_RESPONDED = 0x20,
        [Description("ADC Temp over")]
        SB_ADC_TEMP_OVER = 0x40,
        [Description("ADC Temp under")]
        SB_ADC_TEMP_UNDER = 0x80,
        [Description("Head Temp over")]
        SB_HEAD_TEMP_OVER = 0x100,
        [Description("Head Temp under")]
        SB_HEAD_TEMP_UNDER = 0x200,
        [Description("ADC HwRev not valid")]
        SB_HWREV_NOT_VAILID = 0x8000,
    }

    /// <summary>
    /// Drops the 0x10 AIN3 bit of SBDiagnosticsFlags and adds an AVDD voltage fault at 0x400; the
    /// other bits keep their names and texts.
    /// </summary>
    [Flags]
    public enum SBDiagnosticsFlagsRev3 : ushort
    {
        [Description("AVDD status error (NOREF+ERR @AVDD)")]
        SB_AVDD_STATUS_ERROR = 0x1,
        [Description("Temp status error (NOREF+ERR @TEMP)")]
        SB_TEMP_STATUS_ERROR = 0x2,
        [Description("AIN1 status error (NOREF+ERR @AIN1)")]
        SB_AIN1_STATUS_ERROR = 0x4,
        [Description("AIN2 status error (NOREF+ERR @AIN2)")]
        SB_AIN2_STATUS_ERROR = 0x8,
        [Description("ADC didn't respond (timeout)")]
        SB_ADC_NOT_RESPONDED = 0x20,
        [Description("ADC Temp over")]
        SB_ADC_TEMP_OVER = 0x40,
        [Description("ADC Temp under")]
        SB_ADC_TEMP_UNDER = 0x80,
        [Description("Head Temp over")]
        SB_HEAD_TEMP_OVER = 0x100,
        [Description("Head Temp under")]
        SB_HEAD_TEMP_UNDER = 0x200,
        [Description("AVDD voltage fault")]
        SB_AVDD_VOLTAGE_FAULT = 0x400,
        [Description("ADC HwRev not valid")]
        SB_HWREV_NOT_VAILID = 0x8000,
    }

    /// <summary>
    /// Extends SBDiagnosticsFlagsRev3 with PV low and high limited bits at 0x800 and 0x1000; 0x10,
    /// 0x2000 and 0x4000 still have no member.
    /// </summary>
    [Flags]
    public enum SBDiagnosticsFlagsRev37 : ushort
    {
        [Description("AVDD status error (NOREF+ERR @AVDD)")]
        SB_AVDD_STATUS_ERROR = 0x1,
        [Description("Temp status error (NOREF+ERR @TEMP)")]
        SB_TEMP_STATUS_ERROR = 0x2,
        [Description("AIN1 status error (NOREF+ERR @AIN1)")]
        SB_AIN1_STATUS_ERROR = 0x4,
        [Description("AIN2 status error (NOREF+ERR @AIN2)")]
        SB_AIN2_STATUS_ERROR = 0x8,
        [Description("ADC didn't respond (timeout)")]
        SB_ADC_NOT_RESPONDED = 0x20,
        [Description("ADC Temp over")]
        SB_ADC_TEMP_OVER = 0x40,
        [Description("ADC Temp under")]
        SB_ADC_TEMP_UNDER = 0x80,
        [Description("Head Temp over")]
        SB_HEAD_TEMP_OVER = 0x100,
        [Description("Head Temp under")]
        SB_HEAD_TEMP_UNDER = 0x200,
        [Description("AVDD voltage fault")]
        SB_AVDD_VOLTAGE_FAULT = 0x400,
        [Description("PV Low limited")]
        SB_PV_LOW_LIMITED = 0x800,
        [Description("PV High limited")]
        SB_PV_HIGH_LIMITED = 0x1000,
        [Description("ADC HwRev not valid")]
        SB_HWREV_NOT_VAILID = 0x8000,
    }

    /// <summary>
    /// Names 0x1 to 0x400, including AIN3 at 0x10 and the AVDD voltage fault at 0x400, but has no
    /// 0x8000 member, unlike SBDiagnosticsFlags, Rev3 and Rev37.
    /// </summary>
    [Flags]
    public enum SBDiagnosticsFlagsSil : ushort
    {
        [Description("AVDD status error (NOREF+ERR @AVDD)")]
        SB_AVDD_STATUS_ERROR = 0x1,
        [Description("Temp status error (NOREF+ERR @TEMP)")]
        SB_TEMP_STATUS_ERROR = 0x2,
        [Description("AIN1 status error (NOREF+ERR @AIN1)")]
        SB_AIN1_STATUS_ERROR = 0x4,
        [Description("AIN2 status error (NOREF+ERR @AIN2)")]
        SB_AIN2_STATUS_ERROR = 0x8,
        [Description("AIN3 status error (NOREF+ERR @AIN3)")]
        SB_AIN3_STATUS_ERROR = 0x10,
        [Description("ADC didn't respond (timeout)")]
        SB_ADC_NOT_RESPONDED = 0x20,
        [Description("ADC Temp over")]
        SB_ADC_TEMP_OVER = 0x40,
        [Description("ADC Temp under")]
        SB_ADC_TEMP_UNDER = 0x80,
        [Description("Head Temp over")]
        SB_HEAD_TEMP_OVER = 0x100,
        [Description("Head Temp under")]
        SB_HEAD_TEMP_UNDER = 0x200,
        [Description("AVDD voltage fault")]
        SB_AVDD_VOLTAGE_FAULT = 0x400
    }

    /// <summary>
    /// Reuses 0x10 for an ADC config error instead of AIN3 and adds 0x800, 0x1000 and 0x2000,
    /// leaving only 0x4000 unnamed. Its 0x8000 member is spelled SB_HWREV_NOT_VALID, while
    /// SBDiagnosticsFlags, Rev3 and Rev37 use SB_HWREV_NOT_VAILID, so parsing by name must use each
    /// type's own spelling.
    /// </summary>
    [Flags]
    public enum SBDiagnosticsFlagsSil21 : ushort
    {
        [Description("AVDD status error (NOREF+ERR @AVDD)")]
        SB_AVDD_STATUS_ERROR = 0x1,
        [Description("Temp status error (NOREF+ERR @TEMP)")]
        SB_TEMP_STATUS_ERROR = 0x2,
        [Description("AIN1 status error (NOREF+ERR @AIN1)")]
        SB_AIN1_STATUS_ERROR = 0x4,
        [Description("AIN2 status error (NOREF+ERR @AIN2)")]
        SB_AIN2_STATUS_ERROR = 0x8,
        [Description("ADC config error")]
        SB_ADC_CONFIG_ERROR = 0x10,
        [Description("ADC didn't respond (timeout)")]
        SB_ADC_NOT_RESPONDED = 0x20,
        [Description("ADC Temp over")]
        SB_ADC_TEMP_OVER = 0x40,
        [Description("ADC Temp under")]
        SB_ADC_TEMP_UNDER = 0x80,
        [Description("Head Temp over")]
        SB_HEAD_TEMP_OVER = 0x100,
        [Description("Head Temp under")]
        SB_HEAD_TEMP_UNDER = 0x200,
        [Description("AVDD voltage fault")]
        SB_AVDD_VOLTAGE_FAULT = 0x400,
        /// <summary>
        /// The member name refers to AIN4 while its text refers to BUFC4, so code that picks by
        /// name and code that shows text see different labels for 0x800.
        /// </summary>
        [Description("BUFC4 read error")]
        SB_AIN4_STATUS_ERROR = 0x800,
        [Description("Rref under spec error")]
        SB_RREF_UNDER_SPEC = 0x1000,
        /// <summary>
        /// The text contains a degree sign, which is outside ASCII, so the source file's encoding
        /// has to keep that character for the description to display correctly.
        /// </summary>
        [Description("Sensor consecutive temp 10°C exceed")]
        SB_SENSOR_TEMP_10C = 0x2000,
        [Description("AD board revision is not valid")]
        SB_HWREV_NOT_VALID = 0x8000,
    }
    
    /// <summary>
    /// Uses only the low byte, bits 0x1 to 0x80; any set bit from 0x100 upward has no member and
    /// makes ToString fall back to a number.
    /// </summary>
    [Flags]
    public enum PBDiagnosticsFlags : ushort
    {
        [Description("LFXT1 fault")]
        PB_LFXT1_FAULT = 0x1,
        [Description("HART fault")]
        PB_HART_FAULT = 0x2,
        [Description("Local loopback (Master) fault")]
        PB_LOCAL_LOOPBACK_FAULT = 0x4,
        [Description("Remote loopback (Slave) fault")]
        PB_REMOTE_LOOPBACK_FAULT = 0x8,
        [Description("Barrier data error")]
        PB_BARRIER_DATA_ERROR = 0x10,
        [Description("ADC not ready")]
        PB_ADC_NOTREADY = 0x20,
        [Description("MSP temp over")]
        PB_MSP_TEMP_OVER = 0x40,
        [Description("MSP temp under")]
        PB_MSP_TEMP_UNDER = 0x80,

    }

    /// <summary>
    /// Names only 0x10 to 0x80, leaving 0x1 to 0x8 without members. Here 0x10 and 0x20 are EEP and
    /// ADC loopback faults, while PBDiagnosticsFlags uses the same bits for a barrier data error
    /// and ADC not ready.
    /// </summary>
    [Flags]
    public enum PBDiagnosticsFlagsRev3 : ushort
    {
        [Description("EEP Loopback Fault")]
        PB_EEP_LOOPBACK_FAULT = 0x10,
        [Description("ADC Loopback Fault")]
        PB_ADC_LOOPBACK_FAULT = 0x20,
        [Description("Przekroczenie temperatury max MSP")]
        PB_MSP_TEMP_OVER = 0x40,
        [Description("Przekroczenie temperatury min MSP")]
        PB_MSP_TEMP_UNDER = 0x80,
    }

    /// <summary>
    /// Same as PBDiagnosticsFlags without the 0x2 bit, so a word with 0x2 set has no name for that
    /// bit in this layout.
    /// </summary>
    [Flags]
    public enum PBDiagnosticsFlagsSil : ushort
    {
        [Description("LFXT1 fault")]
        PB_LFXT1_FAULT = 0x1,
        [Description("Local loopback (Master) fault")]
        PB_LOCAL_LOOPBACK_FAULT = 0x4,
        [Description("Remote loopback (Slave) fault")]
        PB_REMOTE_LOOPBACK_FAULT = 0x8,
        [Description("Barrier data error")]
        PB_BARRIER_DATA_ERROR = 0x10,
        [Description("ADC not ready")]
        PB_ADC_NOTREADY = 0x20,
        [Description("MSP temp over")]
        PB_MSP_TEMP_OVER = 0x40,
        [Description("MSP temp under")]
        PB_MSP_TEMP_UNDER = 0x80,

    }

    /// <summary>
    /// Same as PBDiagnosticsFlagsSil with 0x2 used for an AVCC VEREF fault, so all eight low bits
    /// are named.
    /// </summary>
    [Flags]
    public enum PBDiagnosticsFlagsSil21 : ushort
    {
        [Description("LFXT1 fault")]
        PB_LFXT1_FAULT = 0x1,
        [Description("AVCC VEREF fault")]
        PB_AVCC_VEREF_FAULT = 0x2,
        [Description("Local loopback (Master) fault")]
        PB_LOCAL_LOOPBACK_FAULT = 0x4,
        [Description("Remote loopback (Slave) fault")]
        PB_REMOTE_LOOPBACK_FAULT = 0x8,
        [Description("Barrier data error")]
        PB_BARRIER_DATA_ERROR = 0x10,
        [Description("ADC not ready")]
        PB_ADC_NOTREADY = 0x20,
        [Description("MSP temp over")]
        PB_MSP_TEMP_OVER = 0x40,
        [Description("MSP temp under")]
        PB_MSP_TEMP_UNDER = 0x80,

    }

    /// <summary>
    /// Only bit 0x1 is named; any other set bit leaves the value printing as a number, e.g. 0x3
    /// gives "3".
    /// </summary>
    [Flags]
    public enum AIBDiagnosticsFlags : ushort
    {
        [Description("AI Current Loop Fault")]
        AI_CURRENT_LOOP_FAULT = 0x1,
    }

    /// <summary>
    /// Revisions without an analog-input board diagnostic: no flags.
    /// </summary>
    [Flags]
    public enum AIBDiagnosticsFlagsNull : ushort
    {
    }

    /// <summary>
    /// Bits 0x1 to 0x40: three for the INFO block, three for its backup, then Flash consistency at
    /// 0x40; 0x80 and above have no member.
    /// </summary>
    [Flags]
    public enum BlockMemoryDiagnosticsFlags : ushort
    {
        [Description("INFO block checksum fault")]
        INFO_FAULT = 0x1,
        [Description("INFO block recovery")]
        INFO_RECOVERY = 0x2,
        [Description("INFO recovery fault")]
        INFO_RECOVERY_FAULT = 0x4,
        [Description("Backup INFO block checksum fault")]
        BACKUP_INFO_FAULT = 0x8,
        [Description("Backup INFO block recovery")]
        BACKUP_INFO_RECOVERY = 0x10,
        [Description("Backup INFO block recovery fault")]
        BACKUP_INFO_RECOVERY_FAULT = 0x20,
        [Description("Flash consistency fault")]
        FLASH_CONSISTENCY_FAULT = 0x40,
    }

    /// <summary>
    /// Same as BlockMemoryDiagnosticsFlags plus a Flash CRC hot test fault at 0x80.
    /// </summary>
    [Flags]
    public enum BlockMemoryDiagnosticsFlagsRev3 : ushort
    {
        [Description("INFO block checksum fault")]
        INFO_FAULT = 0x1,
        [Description("INFO block recovery")]
        INFO_RECOVERY = 0x2,
        [Description("INFO recovery fault")]
        INFO_RECOVERY_FAULT = 0x4,
        [Description("Backup INFO block checksum fault")]
        BACKUP_INFO_FAULT = 0x8,
        [Description("Backup INFO block recovery")]
        BACKUP_INFO_RECOVERY = 0x10,
        [Description("Backup INFO block recovery fault")]
        BACKUP_INFO_RECOVERY_FAULT = 0x20,
        [Description("Flash consistency fault")]
        FLASH_CONSISTENCY_FAULT = 0x40,
        [Description("Flash CRC hot test fault")]
        FLASH_CRC_HOT_TEST = 0x80,
    }

    /// <summary>
    /// Same names and bits as BlockMemoryDiagnosticsFlagsRev3; only the 0x80 text differs, as it
    /// lacks the word "fault".
    /// </summary>
    [Flags]
    public enum BlockMemoryDiagnosticsFlagsSil : ushort
    {
        [Description("INFO block checksum fault")]
        INFO_FAULT = 0x1,
        [Description("INFO block recovery")]
        INFO_RECOVERY = 0x2,
        [Description("INFO recovery fault")]
        INFO_RECOVERY_FAULT = 0x4,
        [Description("Backup INFO block checksum fault")]
        BACKUP_INFO_FAULT = 0x8,
        [Description("Backup INFO block recovery")]
        BACKUP_INFO_RECOVERY = 0x10,
        [Description("Backup INFO block recovery fault")]
        BACKUP_INFO_RECOVERY_FAULT = 0x20,
        [Description("Flash consistency fault")]
        FLASH_CONSISTENCY_FAULT = 0x40,
        [Description("Flash CRC hot test")]
        FLASH_CRC_HOT_TEST = 0x80,
    }

    /// <summary>
    /// The only member is OK at 0x1, so here a set bit reports a good state rather than a fault; a
    /// value of 0 has no name, and ToString gives "0".
    /// </summary>
    [Flags]
    public enum TBDiagnosticsFlags : ushort
    {
        [Description("OK")]
        OK = 0x1,
    }

    /// <summary>
    /// Four PV range and limit bits in the low nibble, 0x1 to 0x8; any higher set bit has no
    /// member.
    /// </summary>
    [Flags]
    public enum TBDiagnosticsFlagsSil21 : ushort
    {
        [Description("PV over range")]
        PV_OVERRANGE = 0x1,
        [Description("PV under range")]
        PV_UNDERRANGE = 0x2,
        [Description("PV high limited")]
        PV_HIGH_LIMITED = 0x4,
        [Description("PV low limited")]
        PV_LOW_LIMITED = 0x8,
    }

    /// <summary>
    /// Same four bits as TBDiagnosticsFlagsSil21 plus an access violation at 0x10.
    /// </summary>
    [Flags]
    public enum TBDiagnosticsFlagsSil22 : ushort
    {
        [Description("PV over range")]
        PV_OVERRANGE = 0x1,
        [Description("PV under range")]
        PV_UNDERRANGE = 0x2,
        [Description("PV high limited")]
        PV_HIGH_LIMITED = 0x4,
        [Description("PV low limited")]
        PV_LOW_LIMITED = 0x8,
        [Description("Access violation")]
        ACCESS_VIOL = 0x10,
    }
}
