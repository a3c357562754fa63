using CyraRel.HartUniversal.Dtm;
using CyraRel.HartUniversal.Dtm.Commands;
using MmSoftware.DtmManager.Communication.Hart;
using MmSoftware.DtmManager.Parameter;
using System;
using System.ComponentModel;

namespace CyraRel.MptSpecific.Dtm.Mpt.StatusFlags
{
    /// <summary>
    /// The status flags for MPT-SM
    /// </summary>
    public enum SSModFlags : ushort
    {
        /// <summary>
        /// Ram test error
        /// </summary>
        [Description("Ram test error")]
        RAM_TEST_ERROR = 1 << 0,

        /// <summary>
        /// Flash CRC error
        /// </summary>
        [Description("Flash CRC error")]
        FLASH_CRC_ERROR = 1 << 1,

        /// <summary>
        /// Bad CRC in segment info
        /// </summary>
        [Description("Bad CRC in segment info")]
        BADCRC_IN_SEGMENT_INFO = 1 << 2,

        /// <summary>
        /// Oscillator fault
        /// </summary>
        [Description("Oscillator fault")]
        OSCILLATOR_FAULT = 1 << 3,

        /// <summary>
        /// HT 430 init error
        /// </summary>
        [Description("HT 430 init error")]
        HT430_INIT_ERROR = 1 << 4,

        /// <summary>
        /// Adc interface master error
        /// </summary>
        [Description("Adc interface master error")]
        ADC_INTERFACE_MASTER_ERROR = 1 << 5,

        /// <summary>
        /// Adc interface slave error
        /// </summary>
        [Description("Adc interface slave error")]
        ADC_INTERFACE_SLAVE_ERROR = 1 << 6,

        /// <summary>
        /// ADC didn't respond
        /// </summary>
        [Description("ADC didn't respond")]
        ADC_NOT_RESPONDED = 1 << 7,

        /// <summary>
        /// Sensor failure
        /// </summary>
        [Description("Sensor failure")]
        SENSOR_FAILURE = 1 << 8,

        /// <summary>
        /// Sensor not connected
        /// </summary>
        [Description("Sensor not connected")]
        SENSOR_NOT_CONNECTED = 1 << 9,

        /// <summary>
        /// Primary variable not valid
        /// </summary>
        [Description("Primary variable not valid")]
        PRIMARY_VARIABLE_NOT_VALID = 1 << 10,

        /// <summary>
        /// Primary variable out of limits
        /// </summary>
        [Description("Primary variable out of limits")]
        PRIMARY_VARIABLE_OUT_OF_LIMITS = 1 << 11,

        /// <summary>
        /// Secondary variable out of limits
        /// </summary>
        [Description("Secondary variable out of limits")]
        SECONDARY_VARIABLE_OUT_OF_LIMITS = 1 << 12,

        /// <summary>
        /// Analog output saturated
        /// </summary>
        [Description("Analog output saturated")]
        ANALOG_OUTPUT_SATURATED = 1 << 13,

        /// <summary>
        /// Output current fixed
        /// </summary>
        [Description("Output current fixed")]
        OUTPUT_CURRENT_FIXED = 1 << 14,

        /// <summary>
        /// Hot start occure
        /// </summary>
        [Description("Hot start occure")]
        HOT_START_OCCURED = 1 << 15
    }

    /// <summary>
    /// The status flags for MPT-3
    /// </summary>
    [Flags]
    public enum SSModFlagsMPT3 : ushort
    {
        /// <summary>
        /// Ram test error
        /// </summary>
        [Description("Ram test error")]
        RAM_TEST_ERROR = 1 << 0,

        /// <summary>
        /// Flash CRC error
        /// </summary>
        [Description("Flash CRC error")]
        FLASH_CRC_ERROR = 1 << 1,

        /// <summary>
        /// Bad CRC in segment info
        /// </summary>
        [Description("Bad CRC in segment info")]
        BADCRC_IN_SEGMENT_INFO = 1 << 2,

        /// <summary>
        /// Oscillator fault
        /// </summary>
        [Description("Oscillator fault")]
        OSCILLATOR_FAULT = 1 << 3,

        /// <summary>
        /// HT 430 init error
        /// </summary>
        [Description("HT 430 init error")]
        HT430_INIT_ERROR = 1 << 4,

        /// <summary>
        /// Adc interface master error
        /// </summary>
        [Description("Adc interface master error")]
        ADC_INTERFACE_MASTER_ERROR = 1 << 5,

        /// <summary>
        /// Adc interface slave error
        /// </summary>
        [Description("Adc interface slave error")]
        ADC_INTERFACE_SLAVE_ERROR = 1 << 6,

        /// <summary>
        /// ADC didn't respond
        /// </summary>
        [Description("ADC didn't respond")]
        ADC_NOT_RESPONDED = 1 << 7,

        /// <summary>
        /// Sensor failure
        /// </summary>
        [Description("Sensor failure")]
        SENSOR_FAILURE = 1 << 8,

        /// <summary>
        /// Sensor not connected
        /// </summary>
        [Description("Sensor not connected")]
        SENSOR_NOT_CONNECTED = 1 << 9,

        /// <summary>
        /// Primary variable not valid
        /// </summary>
        [Description("Primary variable not valid")]
        PRIMARY_VARIABLE_NOT_VALID = 1 << 10,

        /// <summary>
        /// Primary variable out of limits
        /// </summary>
        [Description("Primary variable out of limits")]
        PRIMARY_VARIABLE_OUT_OF_LIMITS = 1 << 11,

        /// <summary>
        /// Secondary variable out of limits
        /// </summary>
        [Description("Secondary variable out of limits")]
        SECONDARY_VARIABLE_OUT_OF_LIMITS = 1 << 12,

        /// <summary>
        /// Analog output saturated
        /// </summary>
        [Description("Analog output saturated")]
        ANALOG_OUTPUT_SATURATED = 1 << 13,

        /// <summary>
        /// Output current fixed
        /// </summary>
        [Description("Output current fixed")]
        OUTPUT_CURRENT_FIXED = 1 << 14,

        /// <summary>
        /// Hot start occure
        /// </summary>
        [Description("Hot start occure")]
        HOT_START_OCCURE = 1 << 15
    }

    /// <summary>
    /// The status flags for MPT-5
    /// </summary>
    [Flags]
    public enum SSModFlagsMPT5 : ushort
    {
        /// <summary>
        /// Ram test error
        /// </summary>
        [Description("Ram test error")]
        RAM_TEST_ERROR = 1 << 0,

        /// <summary>
        /// Flash CRC error
        /// </summary>
        [Description("Flash CRC error")]
        FLASH_CRC_ERROR = 1 << 1,

        /// <summary>
        /// Bad CRC in segment info
        /// </summary>
        [Description("Bad CRC in segment info")]
        BADCRC_IN_SEGMENT_INFO = 1 << 2,

        /// <summary>
        /// Oscillator fault
        /// </summary>
        [Description("Oscillator fault")]
        OSCILLATOR_FAULT = 1 << 3,

        /// <summary>
        /// HT 430 init error
        /// </summary>
        [Description("HT 430 init error")]
        HT430_INIT_ERROR = 1 << 4,

        /// <summary>
        /// Adc interface master error
        /// </summary>
        [Description("Adc interface master error")]
        ADC_INTERFACE_MASTER_ERROR = 1 << 5,

        /// <summary>
        /// Adc interface slave error
        /// </summary>
        [Description("Adc interface slave error")]
        ADC_INTERFACE_SLAVE_ERROR = 1 << 6,

        /// <summary>
        /// ADC didn't respond
        /// </summary>
        [Description("ADC didn't respond")]
        ADC_NOT_RESPONDED = 1 << 7,

        /// <summary>
        /// Sensor failure
        /// </summary>
        [Description("Sensor failure")]
        SENSOR_FAILURE = 1 << 8,

        /// <summary>
        /// Sensor not connected
        /// </summary>
        [Description("Sensor not connected")]
        SENSOR_NOT_CONNECTED = 1 << 9,

        /// <summary>
        /// Primary variable not valid
        /// </summary>
        [Description("Primary variable not valid")]
        PRIMARY_VARIABLE_NOT_VALID = 1 << 10,

        /// <summary>
        /// Primary variable out of limits
        /// </summary>
        [Description("Primary variable out of limits")]
        PRIMARY_VARIABLE_OUT_OF_LIMITS = 1 << 11,

        /// <summary>
        /// Secondary variable out of limits
        /// </summary>
        [Description("Secondary variable out of limits")]
        SECONDARY_VARIABLE_OUT_OF_LIMITS = 1 << 12,

        /// <summary>
        /// Analog output saturated
        /// </summary>
        [Description("Analog output saturated")]
        ANALOG_OUTPUT_SATURATED = 1 << 13,

        /// <summary>
        /// Output current fixed
        /// </summary>
        [Description("Output current fixed")]
        OUTPUT_CURRENT_FIXED = 1 << 14,

        /// <summary>
        /// Hot start occure
        /// </summary>
        [Description("Hot start occure")]
        HOT_START_OCCURE = 1 << 15
    }

    /// <summary>
    /// The status flags for MPT-8
    /// </summary>
    [Flags]
    public enum SSModFlagsMPT8 : ushort
    {
        /// <summary>
        /// Ram test error
        /// </summary>
        [Description("Ram test error")]
        RAM_TEST_ERROR = 1 << 0,

        /// <summary>
        /// Flash CRC error
        /// </summary>
        [Description("Flash CRC error")]
        FLASH_CRC_ERROR = 1 << 1,

        /// <summary>
        /// Bad CRC in segment info
        /// </summary>
        [Description("Bad CRC in segment info")]
        BADCRC_IN_SEGMENT_INFO = 1 << 2,

        /// <summary>
        /// Oscillator fault
        /// </summary>
        [Description("Oscillator fault")]
        OSCILLATOR_FAULT = 1 << 3,

        /// <summary>
        /// HT 430 init error
        /// </summary>
        [Description("HT 430 init error")]
        HT430_INIT_ERROR = 1 << 4,

        /// <summary>
        /// Current loop fault
        /// </summary>
        [Description("Current loop fault")]
        CURRENT_LOOP_FAULT = 1 << 5,

        /// <summary>
        /// ADC didn't respond
        /// </summary>
        [Description("ADC didn't respond")]
        ADC_NOT_RESPONDED = 1 << 7,

        /// <summary>
        /// Sensor failure
        /// </summary>
        [Description("Sensor failure")]
        SENSOR_FAILURE = 1 << 8,

        /// <summary>
        /// Sensor not connected
        /// </summary>
        [Description("Sensor not connected")]
        SENSOR_NOT_CONNECTED = 1 << 9,

        /// <summary>
        /// Primary variable not valid
        /// </summary>
        [Description("Primary variable not valid")]
        PRIMARY_VARIABLE_NOT_VALID = 1 << 10,

        /// <summary>
        /// Primary variable out of limits
        /// </summary>
        [Description("Primary variable out of limits")]
        PRIMARY_VARIABLE_OUT_OF_LIMITS = 1 << 11,

        /// <summary>
        /// Secondary variable out of limits
        /// </summary>
        [Description("Secondary variable out of limits")]
        SECONDARY_VARIABLE_OUT_OF_LIMITS = 1 << 12,

        /// <summary>
        /// Analog output saturated
        /// </summary>
        [Description("Analog output saturated")]
        ANALOG_OUTPUT_SATURATED = 1 << 13,

        /// <summary>
        /// Output current fixed
        /// </summary>
        [Description("Output current fixed")]
        OUTPUT_CURRENT_FIXED = 1 << 14,

        /// <summary>
        /// Hot start occure
        /// </summary>
        [Description("Hot start occure")]
        HOT_START_OCCURE = 1 << 15
    }

    /// <summary>
    /// The status flags for MPT-10
    /// </summary>
    [Flags]
    public enum SSModFlagsMPT10 : ushort
    {
        /// <summary>
        /// uC voltage out of range
        /// </summary>
        [Description("uC voltage out of range")]
        UCREF_FAULT = 1 << 0,

        /// <summary>
        /// Ad voltage out of range
        /// </summary>
        [Description("Ad voltage out of range")]
        ADREF_FAULT = 1 << 1,

        /// <summary>
        /// Ambient temperature out of range
        /// </summary>
        [Description("Ambient temperature out of range")]
        AMBIENT_TEMP_FAULT = 1 << 2,

        /// <summary>
        /// Oscillator fault
        /// </summary>
        [Description("Oscillator fault")]
        OSCILLATOR_FAULT = 1 << 3,

        /// <summary>
        /// HT 430 init error
        /// </summary>
        [Description("HT 430 init error")]
        HT430_INIT_ERROR = 1 << 4,

        /// <summary>
        /// Limit of Access attempts exceeded
        /// </summary>
        [Description("Limit of Access attempts exceeded")]
        INVALID_KEY_OVERFLOW = 1 << 6,

        /// <summary>
        /// ADC didn't respond
        /// </summary>
        [Description("ADC didn't respond")]
        ADC_NOT_RESPONDED = 1 << 7,

        /// <summary>
        /// Sensor failure
        /// </summary>
        [Description("Sensor failure")]
        SENSOR_FAILURE = 1 << 8,

        /// <summary>
        /// Sensor not connected
        /// </summary>
        [Description("Sensor not connected")]
        SENSOR_NOT_CONNECTED = 1 << 9,

        /// <summary>
        /// Primary variable not valid
        /// </summary>
        [Description("Primary variable not valid")]
        PRIMARY_VARIABLE_NOT_VALID = 1 << 10,

        /// <summary>
        /// Primary variable out of limits
        /// </summary>
        [Description("Primary variable out of limits")]
        PRIMARY_VARIABLE_OUT_OF_LIMITS = 1 << 11,

        /// <summary>
        /// Secondary variable out of limits
        /// </summary>
        [Description("Secondary variable out of limits")]
        SECONDARY_VARIABLE_OUT_OF_LIMITS = 1 << 12,

        /// <summary>
        /// Analog output saturated
        /// </summary>
        [Description("Analog output saturated")]
        ANALOG_OUTPUT_SATURATED = 1 << 13,

        /// <summary>
        /// Output current fixed
        /// </summary>
        [Description("Output current fixed")]
        OUTPUT_CURRENT_FIXED = 1 << 14,

        /// <summary>
        /// Hot start occure
        /// </summary>
        [Description("Hot start occure")]
        HOT_START_OCCURE = 1 << 15
    };
}
