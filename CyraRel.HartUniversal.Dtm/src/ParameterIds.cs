/*
 * Holds the string ids under which device parameters are registered and looked up, grouped by the
 * command whose request or response carries them. The setup methods in
 * OfflineParameterModelExtensions pass these as parameter ids and often as translation keys.
 * ExtensionBase.UpdateUnit finds a referencing parameter by comparing its Id with a string state,
 * so matching depends on the exact string values rather than on the field names.
 */
namespace CyraRel.HartUniversal.Dtm
{
    /// <summary>
    /// The members are assignable static fields, not constants, so they cannot be used as switch
    /// case labels or attribute arguments.
    /// </summary>
    public static class ParameterIds
    {
       

        //Command0Response
        public static string DeviceChangedFlagId = "DeviceChangedFlag";
        /// <summary>
        /// Where a field is passed to ExtensionBase.T as the label, its value doubles as the global
        /// translation key, so changing a value also changes which translation is looked up.
        /// </summary>
        public static string ManufacturerIdentificationCodeId = "ManufacturerIdentificationCode";
        public static string ManufacturerDeviceTypeCodeId = "ManufacturerDeviceTypeCode";
        /// <summary>
        /// NumberOfPreambles is set up as a uint defaulting to 0 with a true trailing flag, unlike
        /// the revision ids after it, which carry false.
        /// </summary>
        public static string NumberOfPreamblesId = "NumberOfPreambles";
        public static string UniversalCommandRevisionId = "UniversalCommandRevision";
        public static string TransmitterSpecificCmdRevisionId = "TransmitterSpecificCmdRevision";
        public static string SoftwareRevisionId = "SoftwareRevision";
        public static string HardwareRevisionId = "HardwareRevision";
        /// <summary>
        /// Each device flag id is registered as its own bool parameter defaulting to false in
        /// SetupUniversalParameters.
        /// </summary>
        public static string DeviceFlagsMultisensId = "DeviceFlags_Multisens";
        public static string DeviceFlagsEEPROMId = "DeviceFlags_EEPROM";
        public static string DeviceFlagsProtocolBridgeId = "DeviceFlags_ProtocolBridge";
        public static string DeviceFlagsPskCapableId = "DeviceFlags_PskCapableId";
public static string DeviceFlagsPskLoopCurrentDisabledId = "DeviceFlags_PskLoopCurrentDisabled";
        public static string DeviceIdNumberId = "DeviceIdNumber";
        public static string MinNumberOfPreamblesId = "MinNumberOfPreambles";
        public static string MaxNumberOfVariablesId = "MaxNumberOfVariables";
        public static string ConfigurationChangedCounterId = "ConfigurationChangedCounter";
        public static string ExtendedDeviceStatusId = "ExtendedDeviceStatus";
        public static string ManufacturerIdentificationCodeZeroId = "ManufacutrerIdentificationCodeZero";
     public static string PrivateLabelDistributorCodeZeroId = "PrivateLabelDistributorCodeZero";
        public static string DeviceProfileId = "DeviceProfile";

        //Command1and3Response
        public static string PVUnitsCodeId = "PVUnitsCode";
        public static string PercentRangeId = "PercentRangeId";
        public static string PrimaryVariableLoopCurrentId = "PrimaryVariableLoopCurrent";
        public static string PrimaryVariableUnitId = "PrimaryVariableUnit";
        public static string PrimaryVariableId = "PrimaryVariable";
        public static string SecondaryVariableUnitId = "SecondaryVariableUnit";
        public static string SecondaryVariableId = "SecondaryVariable";
        public static string ThirdVariableUnitId = "ThirdVariableUnit";
        public static string ThirdVariableId = "ThirdVariable";
        public static string FourthVariableUnitId = "FourthVariableUnit";
        public static string FourthVariableId = "FourthVariable";
        //Command6Response and Command 6 Request
        public static string PollAddressId = "PollAddress";
        /// <summary>
        /// PollAddress and LoopCurrentMode are registered by SetupPollAddrParameter rather than by
        /// SetupUniversalParameters.
        /// </summary>
        public static string LoopCurrentModeId = "LoopCurrentMode";

        //Command13Response
        public static string MessageId = "Message";
        /// <summary>
        /// The value ShortTag is also the literal translation key used for this parameter's label
        /// in SetupUniversalParameters.
        /// </summary>
        public static string DeviceTagId = "ShortTag";
        public static string DescriptorId = "Descriptor";
        public static string DateId = "Date";
        public static string SensorSerialNumberId = "SensorSerialNumber";
        public static string SensorLimitUnitsCodeId = "SensorLimitUnitsCode";
        public static string UpperSensorLimitId = "UpperSensorLimit";
        public static string LowerSensorLimitId = "LowerSensorLimit";
        public static string MinimumSpanId = "MinimumSpan";
        public static string FinalAssemblyNumberId = "FinalAssemblyNumber";
        //Command14Response
        public static string AlarmSelectCodeId = "AlarmSelectCode";
        public static string TransferFunctionCodeId = "TransferFunctionCode";
        /// <summary>
        /// The value RangeUnit does not follow the field name, so any lookup by string must use
        /// RangeUnit.
        /// </summary>
        public static string RangeValuesUnitId = "RangeUnit";
        public static string UpperRangeValueId = "UpperRangeValue";
        public static string LowerRangeValueId = "LowerRangeValue";
        /// <summary>
        /// DampingValue is registered as a float defaulting to 0 with its trailing flag set to
        /// true, like the two range values beside it.
        /// </summary>
        public static string DampingValueId = "DampingValue";
        public static string ProtectStateId = "ProtectionState";
        //Command15Response
        public static string PrivateLabelDistributorCodeId = "PrivateLabelDistributorCode";
        public static string PvAnalogChannelFlagsId = "PvAnalogChannelFlags";
        //Command40Request and Command40Response
        public static string FixedCurrentId = "FixedCurrent";
        //Command41Request and Command42Response
        public static string TrimDacZeroId = "TrimDacZero";
        public static string TrimDacGainId = "TrimDacGain";
        //GenericResponseMode
        public static string TransmitterSpecificStatusId = "TransmitterSpecificStatus";
      //48
      public static string OperatingMode1Id = "OperatingMode1";

      public static string OperatingMode2Id = "OperatingMode2";
      public static string AnalogOutputSaturatedId = "AnalogOutputSaturated";
      public static string AnalogOutputFixedId = "AnalogOutputFixed";
      public static string TransmitterSpecificStatusArrayId = "TransmitterSpecificStatusArray";
      public static string HartSwitchModeId = "HartSwitchMode";
    }
}
