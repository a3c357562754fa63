/*
 * Defines HART commands as HartCommand subclasses. Each constructor passes a command number and a
 * CommandType to the base class, then describes the payload layout. Each field is a
 * HartParameterCommandData built from a start offset, a width, a data format and a parameter
 * identifier. Offsets and widths count bits: each offset equals the previous offset plus its
 * width. Most write commands add the same field objects to both RequestData and ResponseData, so
 * the echoed reply is read with the request's layout, while read commands fill ResponseData only.
 * Some constructors also register command-specific response codes, each with a ResponseCodeType
 * and a text key.
 */
using MmSoftware.DtmManager.Communication.Hart;
using System;

namespace CyraRel.HartUniversal.Dtm.Commands
{
    public class Command6 : HartCommand
    {
        /// <summary>
        /// The command 6 request and reply share two 8-bit fields: poll address at bits 0–7 and
        /// loop current mode at bits 8–15.
        /// </summary>
        public Command6()
            : base(6, CommandType.WriteCommand)
        {
            HartParameterCommandData pollAddresParam = new HartParameterCommandData(0, 8, HartCommandDataFormat.UINT8, ParameterIds.PollAddressId);
            HartParameterCommandData loopCurrentModeParam = new HartParameterCommandData(8, 8, HartCommandDataFormat.ENUM, ParameterIds.LoopCurrentModeId);
            // The same instance goes into both lists, so a change to this object affects the
            // request layout and the response layout together.
            base.RequestData.Add(pollAddresParam);
            base.ResponseData.Add(pollAddresParam);
            base.RequestData.Add(loopCurrentModeParam);
            base.ResponseData.Add(loopCurrentModeParam);
        }
    }

    /// <summary>
    /// Read Device Information
    /// </summary>
    public class Command15 : HartCommand
    {
        /// <summary>
        /// The reply is 144 bits (18 bytes). It holds three 8-bit codes, then three 32-bit floats
        /// at 24, 56 and 88, then three 8-bit fields at 120, 128 and 136.
        /// </summary>
        public Command15()
            :base(15, CommandType.ReadCommand)
        {
            HartParameterCommandData parameter15_0 = new HartParameterCommandData(0, 8, HartCommandDataFormat.BIT_ENUM, ParameterIds.AlarmSelectCodeId);
            HartParameterCommandData parameter15_1 = new HartParameterCommandData(8, 8, HartCommandDataFormat.ENUM, ParameterIds.TransferFunctionCodeId);
            HartParameterCommandData parameter15_2 = new HartParameterCommandData(16, 8, HartCommandDataFormat.ENUM, ParameterIds.RangeValuesUnitId);
            // Here the upper range value comes before the lower one, at 24 and 56. Since 24 + 32 =
            // 56 and 56 + 32 = 88, the fields stay contiguous with no gaps.
            HartParameterCommandData parameter15_3 = new HartParameterCommandData(24, 32, HartCommandDataFormat.FLOAT, ParameterIds.UpperRangeValueId);
            HartParameterCommandData parameter15_4 = new HartParameterCommandData(56, 32, HartCommandDataFormat.FLOAT, ParameterIds.LowerRangeValueId);
            HartParameterCommandData parameter15_5 = new HartParameterCommandData(88, 32, HartCommandDataFormat.FLOAT, ParameterIds.DampingValueId);
            HartParameterCommandData parameter15_6 = new HartParameterCommandData(120, 8, HartCommandDataFormat.ENUM, ParameterIds.ProtectStateId);
            HartParameterCommandData parameter15_7 = new HartParameterCommandData(128, 8, HartCommandDataFormat.UINT8, ParameterIds.PrivateLabelDistributorCodeId);
            HartParameterCommandData parameter15_8 = new HartParameterCommandData(136, 8, HartCommandDataFormat.ENUM, ParameterIds.PvAnalogChannelFlagsId);
            // Entries are added in ascending offset order, which follows the byte order of the
            // reply.
            base.ResponseData.Add(parameter15_0);
            base.ResponseData.Add(parameter15_1);
            base.ResponseData.Add(parameter15_2);
            base.ResponseData.Add(parameter15_3);
            base.ResponseData.Add(parameter15_4);
            base.ResponseData.Add(parameter15_5);
            base.ResponseData.Add(parameter15_6);
            base.ResponseData.Add(parameter15_7);
            base.ResponseData.Add(parameter15_8);
        }
    }


    /// <summary>
    /// Read Final Assembly Number
    /// </summary>
    public class Command16 : HartCommand
    {
        public Command16()
            :base(16, CommandType.ReadCommand)
        {
            // The final assembly number is one 3-byte field at offset 0, tagged UINT8.
            HartParameterCommandData finalAssemblyNumberParam = new HartParameterCommandData(0, 24, HartCommandDataFormat.UINT8, ParameterIds.FinalAssemblyNumberId);
            base.ResponseData.Add(finalAssemblyNumberParam);
        }
    }

    /// <summary>
    /// Write Tag, Descriptor, Date
    /// </summary>
    public class Command18 : HartCommand
    {
        /// <summary>
        /// Request and reply each carry 168 bits (21 bytes): tag at 0–47 (6 bytes), descriptor at
        /// 48–143 (12 bytes) and date at 144–167 (3 bytes).
        /// </summary>
        public Command18()
            :base(18, CommandType.WriteCommand)
        {
            HartParameterCommandData deviceTagParameter = new HartParameterCommandData(0, 48, HartCommandDataFormat.ASCII, ParameterIds.DeviceTagId);
            HartParameterCommandData desriptorTagParameter = new HartParameterCommandData(48, 96, HartCommandDataFormat.ASCII, ParameterIds.DescriptorId);
            HartParameterCommandData dateTagParameter = new HartParameterCommandData(144, 24, HartCommandDataFormat.DATE, ParameterIds.DateId);
            base.RequestData.Add(deviceTagParameter);
            base.RequestData.Add(desriptorTagParameter);
            base.RequestData.Add(dateTagParameter);
            base.ResponseData.Add(deviceTagParameter);
            base.ResponseData.Add(desriptorTagParameter);
            base.ResponseData.Add(dateTagParameter);
            // For this command, response code 9 is registered as a data entry error with the key
            // invalid_date_code_detected.
            this.AddResponseCode(9, ResponseCodeType.DATA_ENTRY_ERROR, "invalid_date_code_detected");
        }
    }

    /// <summary>
    /// Read Tag, Descriptor, Date
    /// </summary>
    public class Command13 : HartCommand
    {
        /// <summary>
        /// Uses the same offsets, widths and parameter ids as Command18, so the fields command 18
        /// writes and the fields command 13 reads map onto the same parameters.
        /// </summary>
        public Command13()
            :base(13, CommandType.ReadCommand)
        {
            HartParameterCommandData deviceTagParameter = new HartParameterCommandData(0, 48, HartCommandDataFormat.ASCII, ParameterIds.DeviceTagId);
            HartParameterCommandData desriptorTagParameter = new HartParameterCommandData(48, 96, HartCommandDataFormat.ASCII, ParameterIds.DescriptorId);
            HartParameterCommandData dateTagParameter = new HartParameterCommandData(144, 24, HartCommandDataFormat.DATE, ParameterIds.DateId);
            base.ResponseData.Add(deviceTagParameter);
            base.ResponseData.Add(desriptorTagParameter);
            base.ResponseData.Add(dateTagParameter);
        }
    }

    /// <summary>
    /// Write Final Assembly Number
    /// </summary>
    public class Command19 : HartCommand
    {
        public Command19()
            :base(19, CommandType.WriteCommand)
        {
            // Uses the same 24-bit layout and parameter id as Command16, so reading back after a
            // write fills the same parameter.
            HartParameterCommandData setFinalAsmNumberParam =
                new HartParameterCommandData(0, 24, HartCommandDataFormat.UINT8, ParameterIds.FinalAssemblyNumberId);
            base.RequestData.Add(setFinalAsmNumberParam);
            base.ResponseData.Add(setFinalAsmNumberParam);
        }
    }

    /// <summary>
    /// Read Dynamic Variables and Loop Current
    /// </summary>
    public class Command3 : HartCommand
    {
        /// <summary>
        /// The reply is 192 bits (24 bytes). It starts with the loop current as a float at 0,
        /// followed by four unit-and-value pairs, each an 8-bit unit code and then a 32-bit float.
        /// </summary>
        public Command3()
            : base(3, CommandType.ReadCommand)
        {
            HartParameterCommandData parameter3_0 = new HartParameterCommandData(0, 32, HartCommandDataFormat.FLOAT, ParameterIds.PrimaryVariableLoopCurrentId);
            // Each unit code comes before its value. For example, the PV unit sits at 32–39 and
            // the PV at 40–71, and the next pair starts at 72 because 40 + 32 = 72.
            HartParameterCommandData parameter3_1 = new HartParameterCommandData(32, 8, HartCommandDataFormat.ENUM, ParameterIds.PrimaryVariableUnitId);
            HartParameterCommandData parameter3_2 = new HartParameterCommandData(40, 32, HartCommandDataFormat.FLOAT, ParameterIds.PrimaryVariableId);
            HartParameterCommandData parameter3_3 = new HartParameterCommandData(72, 8, HartCommandDataFormat.ENUM, ParameterIds.SecondaryVariableUnitId);
            HartParameterCommandData parameter3_4 = new HartParameterCommandData(80, 32, HartCommandDataFormat.FLOAT, ParameterIds.SecondaryVariableId);
            HartParameterCommandData parameter3_5 = new HartParameterCommandData(112, 8, HartCommandDataFormat.ENUM, ParameterIds.ThirdVariableUnitId);
            HartParameterCommandData parameter3_6 = new HartParameterCommandData(120, 32, HartCommandDataFormat.FLOAT, ParameterIds.ThirdVariableId);
            HartParameterCommandData parameter3_7 = new HartParameterCommandData(152, 8, HartCommandDataFormat.ENUM, ParameterIds.FourthVariableUnitId);
            HartParameterCommandData parameter3_8 = new HartParameterCommandData(160, 32, HartCommandDataFormat.FLOAT, ParameterIds.FourthVariableId);
            base.ResponseData.Add(parameter3_0);
            base.ResponseData.Add(parameter3_1);
            base.ResponseData.Add(parameter3_2);
            base.ResponseData.Add(parameter3_3);
            base.ResponseData.Add(parameter3_4);
            base.ResponseData.Add(parameter3_5);
            base.ResponseData.Add(parameter3_6);
            base.ResponseData.Add(parameter3_7);
            base.ResponseData.Add(parameter3_8);
        }
    }

    /// <summary>
    /// Write Primary Variable Range Values
    /// </summary>
    public class Command35 : HartCommand
    {
        /// <summary>
        /// Unlike Command15, the unit comes first at offset 0, then the upper range value at 8 and
        /// the lower at 40. The range value ids are the same ones Command15's reply uses.
        /// </summary>
        public Command35()
            :base(35, CommandType.WriteCommand)
        {
            HartParameterCommandData rangeValuesUnitParam = new HartParameterCommandData(0, 8, HartCommandDataFormat.ENUM, ParameterIds.RangeValuesUnitId);
            HartParameterCommandData upperRangeValueIdparam = new HartParameterCommandData(8, 32, HartCommandDataFormat.FLOAT, ParameterIds.UpperRangeValueId);
            HartParameterCommandData lowerRangeValueIdParam = new HartParameterCommandData(40, 32, HartCommandDataFormat.FLOAT, ParameterIds.LowerRangeValueId);
            //Request Parameters
            base.RequestData.Add(rangeValuesUnitParam);
            base.RequestData.Add(upperRangeValueIdparam);
            base.RequestData.Add(lowerRangeValueIdParam);
            //Response Parameters
            base.ResponseData.Add(rangeValuesUnitParam);
            base.ResponseData.Add(upperRangeValueIdparam);
            base.ResponseData.Add(lowerRangeValueIdParam);
            //Response Code:
            this.AddResponseCode(9, ResponseCodeType.DATA_ENTRY_WARNING, "lower_range_value_too_high");
            this.AddResponseCode(10, ResponseCodeType.DATA_ENTRY_WARNING, "lower_range_value_too_low");
            this.AddResponseCode(11, ResponseCodeType.DATA_ENTRY_WARNING, "upper_range_value_too_high");
            this.AddResponseCode(12, ResponseCodeType.DATA_ENTRY_WARNING, "upper_range_value_too_low");
            this.AddResponseCode(13, ResponseCodeType.DATA_ENTRY_WARNING, "URV_and_LRV_out_of_limits");
            this.AddResponseCode(14, ResponseCodeType.DATA_ENTRY_WARNING, "span_too_small");
        }
    }

    /// <summary>
    /// Write number of response preambles
    /// </summary>
    internal class Command59 : HartCommand
    {
        public Command59()
            :base(59, CommandType.WriteCommand)
        {
            // A single 8-bit count at offset 0, sent and then echoed back.
            HartParameterCommandData suppressingPreambles = new HartParameterCommandData(0, 8, HartCommandDataFormat.UINT8, ParameterIds.NumberOfPreamblesId);
            base.RequestData.Add(suppressingPreambles);
            base.ResponseData.Add(suppressingPreambles);
        }
    }

    /// <summary>
    /// Reset Configuration Changed Flag
    /// </summary>
    internal class Command38 : HartCommand
    {
        /// <summary>
        /// Registers no request fields, no response fields and no extra codes, so command 38
        /// carries only its number and the VariableResponse type.
        /// </summary>
        public Command38()
            : base(38, CommandType.VariableResponse)
        {
        }
    }

    /// <summary>
    /// Write Fixed Current Value
    /// </summary>
    internal class Command40 : HartCommand
    {
        public Command40()
            : base(40, CommandType.WriteCommand)
        {
            // The fixed current is a 32-bit float at offset 0, and the same field object is used
            // for the request and the echo.
            HartParameterCommandData currentParam = new HartParameterCommandData(0, 32, HartCommandDataFormat.FLOAT, ParameterIds.FixedCurrentId);
            base.RequestData.Add(currentParam);
            base.ResponseData.Add(currentParam);
        }
    }

    /// <summary>
    /// Set PV Lower Range Value
    /// </summary>
    internal class Command37 : HartCommand
    {
        /// <summary>
        /// Has no data fields; process error codes 9, 10 and 14 are the only command-specific codes
        /// it adds.
        /// </summary>
        public Command37()
            : base(37, CommandType.VariableResponse)
        {
            this.AddResponseCode(9, ResponseCodeType.PROCESS_ERROR, "applied_process_too_high");
            this.AddResponseCode(10, ResponseCodeType.PROCESS_ERROR, "applied_process_too_low");
            this.AddResponseCode(14, ResponseCodeType.PROCESS_ERROR, "new_LRV_pushed_URV_over_USL");
        }
    }

    /// <summary>
    /// Trim Loop Current Digital-to-Analog Converter Gain 
    /// </summary>
    internal class Command46 : HartCommand
    {
        public Command46()
            : base(46, CommandType.WriteCommand)
        {
            // The gain is a 32-bit float at offset 0, sent and echoed back with one shared field
            // object.
            HartParameterCommandData gainValueIdParam = new HartParameterCommandData(0, 32, HartCommandDataFormat.FLOAT, ParameterIds.TrimDacGainId);
            base.RequestData.Add(gainValueIdParam);
            base.ResponseData.Add(gainValueIdParam);
        }
    }

    /// <summary>
    /// Trim Loop Current Zero
    /// </summary>
    internal class Command45 : HartCommand
    {
        public Command45()
            : base(45, CommandType.WriteCommand)
        {
            HartParameterCommandData zeroValueIdParam = new HartParameterCommandData(0, 32, HartCommandDataFormat.FLOAT, ParameterIds.TrimDacZeroId);
            base.RequestData.Add(zeroValueIdParam);
            base.ResponseData.Add(zeroValueIdParam);
            // Code 9 is classed as a process error and gets the text key "Undefined".
            this.AddResponseCode(9, ResponseCodeType.PROCESS_ERROR, "Undefined");
        }
    }

    /// <summary>
    /// Write Transfer Function
    /// </summary>
    internal class Command47 : HartCommand
    {
        public Command47()
            : base(47, CommandType.WriteCommand)
        {
            // An 8-bit transfer function code with the same id as the field at offset 8 in
            // Command15's reply.
            HartParameterCommandData transferFunctionCodeId = new HartParameterCommandData(0, 8, HartCommandDataFormat.ENUM, ParameterIds.TransferFunctionCodeId);
            base.RequestData.Add(transferFunctionCodeId);
            base.ResponseData.Add(transferFunctionCodeId);
        }
    }

    /// <summary>
    /// Write Sensor Serial Number
    /// </summary>
    internal class Command49 : HartCommand
    {
        public Command49()
            : base(49, CommandType.WriteCommand)
        {
            // A 3-byte (24-bit) serial number field at offset 0.
            HartParameterCommandData sensorSerialNumberId = new HartParameterCommandData(0, 24, HartCommandDataFormat.UINT8, ParameterIds.SensorSerialNumberId);
            base.ResponseData.Add(sensorSerialNumberId);
        }
    }

    /// <summary>
    /// Write Primary Variable Units
    /// </summary>
    internal class Command44 : HartCommand
    {
        public Command44()
            : base(44, CommandType.WriteCommand)
        {
            // An 8-bit unit code at offset 0, sent and echoed back.
            HartParameterCommandData pvUnitsCodeId = new HartParameterCommandData(0, 8, HartCommandDataFormat.ENUM, ParameterIds.PVUnitsCodeId);
            base.RequestData.Add(pvUnitsCodeId);
            base.ResponseData.Add(pvUnitsCodeId);
        }
    }

    /// <summary>
    /// Set Primary Variable Zero
    /// </summary>
    internal class Command43 : HartCommand
    {
        /// <summary>
        /// Has no data fields; codes 9 and 10 are added as process errors with the same keys
        /// Command37 uses for those numbers.
        /// </summary>
        public Command43()
            : base(43, CommandType.VariableResponse)
        {
            this.AddResponseCode(9, ResponseCodeType.PROCESS_ERROR, "applied_process_too_high");
            this.AddResponseCode(10, ResponseCodeType.PROCESS_ERROR, "applied_process_too_low");
        }
    }

    /// <summary>
    /// Perform Device Reset
    /// </summary>
    internal class Command42 : HartCommand
    {
        public Command42()
            : base(42, CommandType.VariableResponse)
        {
            // Code 0 gets its own text key here and is classed as SUCCESS.
            this.AddResponseCode(0, ResponseCodeType.SUCCESS, "successfully_reseted");
        }
    }

    /// <summary>
    /// Read Additional Device Status
    /// </summary>
    internal class Command48 : HartCommand
    {
        /// <summary>
        /// Maps the reply as 1-bit BIT_ENUM flags instead of whole bytes: 25 bytes give 200 flags,
        /// plus two extra named entries.
        /// </summary>
        public Command48()
            : base(48, CommandType.ReadCommand)
        {
            HartCommandDataFormat format = HartCommandDataFormat.BIT_ENUM;
            // i is the byte index, 0–24, and j is the bit position inside that byte, with j = 0 as
            // the first bit; each flag's offset is i * 8 + j.
            for (int i = 0; i < 25; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    // In byte 2, positions j = 0 to 4 (named bits 7 down to 3) use the inversion
                    // prefix, while j = 5 to 7 in that byte use the plain prefix.
                    if (i == 2 && (j >= 0 && j < 5))
                    {
                        // The name uses 7 - j, so bit numbers count down from the most significant
                        // bit: i = 2, j = 0 gives offset 16 and the name
                        // Fld_dev_stat_inversion_2_7.
                        HartParameterCommandData paramStatusByte = new HartParameterCommandData((i * 8) + j, 1, format, String.Format("Fld_dev_stat_inversion_{0}_{1}", i, 7 - j));
                        base.ResponseData.Add(paramStatusByte);
                    }
                    else
                    {
                        // For example, i = 6, j = 7 gives offset 55 and the name Fld_dev_stat6_0.
                        HartParameterCommandData paramStatusByte = new HartParameterCommandData((i * 8) + j, 1, format, String.Format("Fld_dev_stat{0}_{1}", i, 7 - j));
                        base.ResponseData.Add(paramStatusByte);
                    }
                }
            }
            // Offset 55 is byte 6 at j = 7, which the loop names bit 0, and offset 54 is bit 1 of
            // the same byte. These two ids therefore cover flags the loop already listed under the
            // Fld_dev_stat6 names.
            HartParameterCommandData paramPvAnalogSaturation = new HartParameterCommandData(55, 1, format, ParameterIds.OperatingMode1Id);
            HartParameterCommandData paramPvFixedCurrentMode = new HartParameterCommandData(54, 1, format, ParameterIds.OperatingMode2Id);
            base.ResponseData.Add(paramPvAnalogSaturation);
            base.ResponseData.Add(paramPvFixedCurrentMode);
        }
    }
}
