/*
 * Defines the string keys under which parameters are registered in the model.
 * SetupMspSpecificParameters also passes most of them to ExtensionBase.T as caption tokens, so one
 * value serves as both key and token. The fields are static but neither const nor readonly, so
 * each use reads the field's current value. Most values are the field name without its Id suffix.
 */
namespace CyraRel.MspSpecific.Dtm
{
    /// <summary>
    /// Holds only string fields, with no methods and no instance state.
    /// </summary>
    public static class ParameterIds
    {
        /// <summary>
        /// Unlike the other fields, its value drops the Device prefix as well as the Id suffix,
        /// giving the key LongTag. It is registered with a 32-character limit.
        /// </summary>
        public static string DeviceLongTagId = "LongTag";

        /// <summary>
        /// The primary to quaternary assignment ids are four distinct keys over one shared choice
        /// list, DeviceVariableAssignmentsEntires.
        /// </summary>
        public static string PrimaryVariableAssignmentsId = "PrimaryVariableAssignments";

        public static string SecondaryVariableAssignmentsId = "SecondaryVariableAssignments";

        public static string TertiaryVariableAssignmentsId = "TertiaryVariableAssignments";

        public static string QuaternaryVariableAssignmentsId = "QuaternaryVariableAssignments";

        public static string DeviceVariableId = "DeviceVariable";

        public static string UserAlarmId = "UserAlarm";

        public static string UserLimitUnitsId = "UserLimitUnits";

        public static string UserUpperLimitId = "UserUpperLimit";

        public static string UserLowerLimitId = "UserLowerLimit";

        public static string HysteresisId = "Hysteresis";

        public static string LcdFlagsId = "LcdFlags";

        public static string LocalControlId = "LocalControl";

        public static string DisplayId = "Display";

        public static string Lcd1DisplayVariableId = "Lcd1DisplayVariable";

        public static string PinEnableId = "PinEnable";

        public static string ContrastId = "Contrast";

        public static string PinId = "Pin";

        public static string Lcd2DisplayVariableId = "Lcd2DisplayVariable";

        public static string DisplayDecimalPointId = "DisplayDecimalPoint";

        public static string TransducerId = "Transducer";

        public static string UTLId = "UTL";

        public static string LTLId = "LTL";

        public static string CompTempHiId = "CompTempHi";

        public static string CompTempLoId = "CompTempLo";

        public static string DampingId = "Damping";

        public static string MbReplyDelayId = "MbReplyDelay";

        public static string HardVerId = "HardVer";

        public static string SoftVerId = "SoftVer";

        public static string AddrId = "Addr";

        public static string UIdId = "UId";

        /// <summary>
        /// Registered as an enum over Dv0SubEntires, starting at that list's first entry.
        /// </summary>
        public static string Dv0SubId = "Dv0Sub";

        public static string CurrentAlarmId = "CurrentAlarm";

        public static string CurrentRangeModeId = "CurrentRangeMode";

        /// <summary>
        /// The six alarm configuration keys differ only in their trailing digit, and each is
        /// registered over the same enable and disable list.
        /// </summary>
        public static string MspAlarmsConfig1Id = "MspAlarmsConfig1";

        public static string MspAlarmsConfig2Id = "MspAlarmsConfig2";

        public static string MspAlarmsConfig3Id = "MspAlarmsConfig3";

        public static string MspAlarmsConfig4Id = "MspAlarmsConfig4";

        public static string MspAlarmsConfig5Id = "MspAlarmsConfig5";

        public static string MspAlarmsConfig6Id = "MspAlarmsConfig6";

        public static string FiltrationId = "Filtration";

        public static string AlarmConfigurationId = "AlarmConfiguration";

        public static string CpuFirmwareRevisionId = "CpuFirmwareRevision";

        /// <summary>
        /// Each working limit has a unit key and a value key. The reference rule in the setup
        /// method names both, passing the unit key twice.
        /// </summary>
        public static string MaxWorkPressureUnitId = "MaxWorkPressureUnit";

        public static string MaxWorkPressureId = "MaxWorkPressure";

        public static string MinWorkPressureUnitId = "MinWorkPressureUnit";

        public static string MinWorkPressureId = "MinWorkPressure";

        public static string MaxWorkTemperatureUnitId = "MaxWorkTemperatureUnit";

        public static string MaxWorkTemperatureId = "MaxWorkTemperature";

        public static string MinWorkTemperatureUnitId = "MinWorkTemperatureUnit";

        public static string MinWorkTemperatureId = "MinWorkTemperature";

        /// <summary>
        /// The LCD user unit text is limited to 7 characters when it is registered.
        /// </summary>
        public static string LcdUserUnitId = "LcdUserUnit";

        /// <summary>
        /// The two LCD rearrange keys name float parameters that start at 0.
        /// </summary>
        public static string LcdRearrangeShiftId = "LcdRearrangeShift";

        public static string LcdRearrangeAmplId = "LcdRearrangeAmpl";
    }
}
