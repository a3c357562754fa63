/*
 * Describes how the HART command 0 reply is unpacked into parameters. The constructor builds one
 * HartParameterCommandData per field and appends it to the inherited ResponseData collection, so
 * that collection holds the whole field layout of the reply. Each entry gives a starting bit, a
 * width in bits, a display format and a target parameter id, so byte n of the payload begins at
 * bit 8 * n. No RequestData is added. The mapped fields run from payload byte 1 to byte 21, and
 * byte 0 has no entry.
 */
namespace CyraRel.HartUniversal.Dtm.Commands
{
    using MmSoftware.DtmManager.Communication.Hart;

    /// <summary>
    ///   "Command 0" represents the HART command 0 for the HART Universal.
    /// It reads unique identifier associated with a device.
    /// </summary>
    internal class Command0 : HartCommand
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref = "Command0" /> class.
        /// Creates a blueprint for HART command 0.
        /// </summary>
        public Command0()
            : base(0, CommandType.Read)
        {
        // Response Data
            #region Response Data
            var manufacturerIdentificationCodeResponse = new HartParameterCommandData(8*1, 8, HartCommandDataFormat.MultiStateEnumeration, ParameterIds.ManufacturerIdentificationCodeId);
            // Byte 1, starting at bit 8, is one full byte shown as an enumeration rather than as a
            // number.
            this.ResponseData.Add(manufacturerIdentificationCodeResponse);

            // Each single-byte field starts at its byte index times 8, so byte 2 starts at bit 16.
            var manufacturerDeviceTypeCodeResponse = new HartParameterCommandData(8*2, 8, HartCommandDataFormat.MinMaxValueUnsignedIntegerEnterable, ParameterIds.ManufacturerDeviceTypeCodeId);
            this.ResponseData.Add(manufacturerDeviceTypeCodeResponse);

            var numberOfPreamblesResponse = new HartParameterCommandData(8*3, 8, HartCommandDataFormat.MinMaxValueUnsignedIntegerEnterable, ParameterIds.NumberOfPreamblesId);
            this.ResponseData.Add(numberOfPreamblesResponse);

            var universalCommandRevisionResponse = new HartParameterCommandData(8*4, 8, HartCommandDataFormat.MinMaxValueUnsignedIntegerEnterable, ParameterIds.UniversalCommandRevisionId);
            this.ResponseData.Add(universalCommandRevisionResponse);

            var hartSwitchModeResponse = new HartParameterCommandData(8 * 4, 8, HartCommandDataFormat.MultiStateEnumeration, ParameterIds.HartSwitchModeId);
            this.ResponseData.Add(hartSwitchModeResponse);

            var transmitterSpecificCmdRevisionedResponse = new HartParameterCommandData(8*5, 8, HartCommandDataFormat.MinMaxValueUnsignedIntegerEnterable, ParameterIds.TransmitterSpecificCmdRevisionId);
            this.ResponseData.Add(transmitterSpecificCmdRevisionedResponse);

            var softwareRevisionResponse = new HartParameterCommandData(8*6, 8, HartCommandDataFormat.MinMaxValueUnsignedIntegerEnterable, ParameterIds.SoftwareRevisionId);
            this.ResponseData.Add(softwareRevisionResponse);

            // Only 5 of the 8 bits of byte 7 are taken, bits 56 to 60, so the value ranges from 0
            // to 31; the other three bits of that byte are not mapped here.
            var hardwareRevisionResponse = new HartParameterCommandData(8*7, 5, HartCommandDataFormat.MinMaxValueUnsignedIntegerEnterable, ParameterIds.HardwareRevisionId);
            this.ResponseData.Add(hardwareRevisionResponse);

            // Byte 8 is split into single-bit flags instead of one value. Each flag has width 1
            // and its own parameter id, and the first starts at bit 64.
            var deviceFlagsPskLoopCurrentDisabledResponse = new HartParameterCommandData(8 * 8, 1, HartCommandDataFormat.MinMaxValueUnsignedIntegerEnterable, ParameterIds.DeviceFlagsPskLoopCurrentDisabledId);
            this.ResponseData.Add(deviceFlagsPskLoopCurrentDisabledResponse);

            // Bit 65 is the same as 8 * 8 + 1, the second bit of byte 8.
            var deviceFlagsPskCapableResponse = new HartParameterCommandData(65, 1, HartCommandDataFormat.MinMaxValueUnsignedIntegerEnterable, ParameterIds.DeviceFlagsPskCapableId);
            this.ResponseData.Add(deviceFlagsPskCapableResponse);

            // Bits 66 to 68 (8 * 8 + 2 to 8 * 8 + 4) have no entry, so this flag jumps to 8 * 8 +
            // 5 = 69.
            var deviceFlagsProtocolBridgeResponse = new HartParameterCommandData(8 * 8 + 5, 1, HartCommandDataFormat.MinMaxValueUnsignedIntegerEnterable, ParameterIds.DeviceFlagsProtocolBridgeId);
            this.ResponseData.Add(deviceFlagsProtocolBridgeResponse);

            var deviceFlagsEEPROM = new HartParameterCommandData(8 * 8 + 6, 1, HartCommandDataFormat.MinMaxValueUnsignedIntegerEnterable, ParameterIds.DeviceFlagsEEPROMId);
            this.ResponseData.Add(deviceFlagsEEPROM);

            var deviceFlagsMultisensResponse = new HartParameterCommandData(8 * 8 + 7, 1, HartCommandDataFormat.MinMaxValueUnsignedIntegerEnterable, ParameterIds.DeviceFlagsMultisensId);
            this.ResponseData.Add(deviceFlagsMultisensResponse);

            // Bytes 9 to 11 are read as one 24-bit unsigned value from bit 72 to bit 95, so the
            // next field starts at byte 12.
            var deviceIdNumberResponse = new HartParameterCommandData(8*9, 24, HartCommandDataFormat.MinMaxValueUnsignedIntegerEnterable, ParameterIds.DeviceIdNumberId);
            this.ResponseData.Add(deviceIdNumberResponse);

            var minNumberOfPreamblesResponse = new HartParameterCommandData(8*12, 8, HartCommandDataFormat.MinMaxValueUnsignedIntegerEnterable, ParameterIds.MinNumberOfPreamblesId);
            this.ResponseData.Add(minNumberOfPreamblesResponse);

            var maxNumberOfVariablesResponse = new HartParameterCommandData(8*13, 8, HartCommandDataFormat.MinMaxValueUnsignedIntegerEnterable, ParameterIds.MaxNumberOfVariablesId);
            this.ResponseData.Add(maxNumberOfVariablesResponse);

            // This is a two-byte field at bytes 14 and 15 (bits 112 to 127), with a range of 0 to
            // 65535.
            var configurationChangedCounterResponse = new HartParameterCommandData(8*14, 16, HartCommandDataFormat.MinMaxValueUnsignedIntegerEnterable, ParameterIds.ConfigurationChangedCounterId);
            this.ResponseData.Add(configurationChangedCounterResponse);

            var extendedDeviceStatusResponse = new HartParameterCommandData(8*16, 8, HartCommandDataFormat.MinMaxValueUnsignedIntegerEnterable, ParameterIds.ExtendedDeviceStatusId);
            this.ResponseData.Add(extendedDeviceStatusResponse);

            // This field is 16 bits from bit 136, covering bytes 17 and 18, and because of that
            // width the next entry starts at byte 19.
            var manufacturerIdentificationCodeZeroResponse = new HartParameterCommandData(8*17, 16, HartCommandDataFormat.MinMaxValueUnsignedIntegerEnterable, ParameterIds.ManufacturerIdentificationCodeZeroId);
            this.ResponseData.Add(manufacturerIdentificationCodeZeroResponse);

            var privateLabelDistributorCodeZeroResponse = new HartParameterCommandData(8*19, 16, HartCommandDataFormat.MinMaxValueUnsignedIntegerEnterable, ParameterIds.PrivateLabelDistributorCodeZeroId);
            this.ResponseData.Add(privateLabelDistributorCodeZeroResponse);

            // Byte 21 (bit 168) is the last mapped byte. With 8 bits it ends at bit 175, so the
            // map spans 22 payload bytes.
            var deviceProfileResponse = new HartParameterCommandData(8*21, 8, HartCommandDataFormat.MinMaxValueUnsignedIntegerEnterable, ParameterIds.DeviceProfileId);
            this.ResponseData.Add(deviceProfileResponse);
            #endregion
        }
    }
}
