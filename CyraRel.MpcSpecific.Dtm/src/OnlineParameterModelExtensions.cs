/*
 * Adds device-specific parameter definitions to an OnlineParameterModel through three extension
 * methods. Each method calls the model's Add…Parameter methods with an id, the result of
 * ExtensionBase.T, a default value, the result of ExtensionBase.C and a row of boolean flags.
 * Unit-bearing values are tied to their unit parameter with AddReferenceRule. The static
 * enumeration lists in ParametersEnumeration are shared by the methods, and some are first passed
 * through InitEnumerationEntry.FillEmptyEntries. None of the methods calls another, so a caller
 * applies whichever sets a device needs, in any combination, to the same model.
 */
using CyraRel.HartUniversal.Dtm;
using MmSoftware.DtmManager.Parameter;
using System;

namespace CyraRel.MpcSpecific.Dtm
{
    /// <summary>
    /// Provides extensions for <see cref="OnlineParameterModel"/>.
    /// </summary>
    public static class OnlineParameterModelExtensions
    {
        /// <summary>
        /// Setups the parameters specific for <see cref="MPCSpecific"/> .
        /// </summary>
        /// <param name="model">The model to setup.</param>
        public static void SetupMpcSpecificParameters(this OnlineParameterModel model, string deviceName = "")
        {
            // Every list handed to FillEmptyEntries here is later passed to AddEnumParameter in
            // this method, so these calls run before any parameter is built from them.
            // CurrentRangeModeEntries, CurrentAlarmEntries, EnableDisableEntires and
            // UnitsEnumeration.Entries are used below without going through FillEmptyEntries.
            InitEnumerationEntry.FillEmptyEntries(ParametersEnumeration.ProcessConnectionTypeEntries);
            InitEnumerationEntry.FillEmptyEntries(ParametersEnumeration.MaterialEntries);
            InitEnumerationEntry.FillEmptyEntries(ParametersEnumeration.ORingMaterialEntries);
            InitEnumerationEntry.FillEmptyEntries(ParametersEnumeration.FillingFluidEntries);
            InitEnumerationEntry.FillEmptyEntries(ParametersEnumeration.NominalMeasuringRangeEntries);
            InitEnumerationEntry.FillEmptyEntries(ParametersEnumeration.StaticPressureEntries);
            InitEnumerationEntry.FillEmptyEntries(ParametersEnumeration.DiaphragmSealSizeEntries);
            InitEnumerationEntry.FillEmptyEntries(ParametersEnumeration.FlangeTypeEntries);
            InitEnumerationEntry.FillEmptyEntries(ParametersEnumeration.NominalPressureEntries);
            InitEnumerationEntry.FillEmptyEntries(ParametersEnumeration.LengthCapillaryEntries);
            InitEnumerationEntry.FillEmptyEntries(ParametersEnumeration.ConfigurationOfSealEntries);

            // String.Contains is ordinal and case-sensitive: "PRESSURE SAFETY" gives false, while
            // "Safety" or the default empty string gives true. A null deviceName throws
            // NullReferenceException here, before any parameter is added.
            bool safetyControl = !( deviceName.Contains("SAFETY"));
            // safetyControl fills the first and third boolean flags of the current range mode and
            // current alarm parameters, so the device name alone switches those two flags for
            // both. The default is element 0 of the entry list, which throws if the list is empty.
            model.AddEnumParameter(ParameterIds.CurrentRangeModeId, ExtensionBase.T(ParameterIds.CurrentRangeModeId), ParametersEnumeration.CurrentRangeModeEntries, ParametersEnumeration.CurrentRangeModeEntries[0], ExtensionBase.C(String.Empty), safetyControl, true, safetyControl, true, false);
            model.AddEnumParameter(ParameterIds.CurrentAlarmId, ExtensionBase.T(ParameterIds.CurrentAlarmId), ParametersEnumeration.CurrentAlarmEntries, ParametersEnumeration.CurrentAlarmEntries[0], ExtensionBase.C(String.Empty), safetyControl, true, safetyControl, false, false);

            // Each of the six alarm configuration parameters takes the same two-entry style list
            // and the safetyControl flags. Each is hidden by setting Visible on the object
            // AddEnumParameter returns, right after it is added.
            model.AddEnumParameter(ParameterIds.AlarmsConfig1Id, ExtensionBase.T(ParameterIds.AlarmsConfig1Id), ParametersEnumeration.EnableDisableEntires, ParametersEnumeration.EnableDisableEntires[0], ExtensionBase.C(String.Empty), safetyControl, true, safetyControl, false, false).Visible = false;
            model.AddEnumParameter(ParameterIds.AlarmsConfig2Id, ExtensionBase.T(ParameterIds.AlarmsConfig2Id), ParametersEnumeration.EnableDisableEntires, ParametersEnumeration.EnableDisableEntires[0], ExtensionBase.C(String.Empty), safetyControl, true, safetyControl, false, false).Visible = false;
            model.AddEnumParameter(ParameterIds.AlarmsConfig3Id, ExtensionBase.T(ParameterIds.AlarmsConfig3Id), ParametersEnumeration.EnableDisableEntires, ParametersEnumeration.EnableDisableEntires[0], ExtensionBase.C(String.Empty), safetyControl, true, safetyControl, false, false).Visible = false;
            model.AddEnumParameter(ParameterIds.AlarmsConfig4Id, ExtensionBase.T(ParameterIds.AlarmsConfig4Id), ParametersEnumeration.EnableDisableEntires, ParametersEnumeration.EnableDisableEntires[0], ExtensionBase.C(String.Empty), safetyControl, true, safetyControl, false, false).Visible = false;
            model.AddEnumParameter(ParameterIds.AlarmsConfig5Id, ExtensionBase.T(ParameterIds.AlarmsConfig5Id), ParametersEnumeration.EnableDisableEntires, ParametersEnumeration.EnableDisableEntires[0], ExtensionBase.C(String.Empty), safetyControl, true, safetyControl, false, false).Visible = false;
            model.AddEnumParameter(ParameterIds.AlarmsConfig6Id, ExtensionBase.T(ParameterIds.AlarmsConfig6Id), ParametersEnumeration.EnableDisableEntires, ParametersEnumeration.EnableDisableEntires[0], ExtensionBase.C(String.Empty), safetyControl, true, safetyControl, false, false).Visible = false;

            // These two ids are string literals rather than ParameterIds members, and the same
            // literal is passed to ExtensionBase.T. Renaming either literal changes the id that
            // other code must use to look the parameter up.
            model.AddUIntParameter("ReadedConst1", ExtensionBase.T("ReadedConst1"), 0, ExtensionBase.C(String.Empty), true, true, false, false, false);
            model.AddUIntParameter("ReadedConst2", ExtensionBase.T("ReadedConst2"), 0, ExtensionBase.C(String.Empty), true, true, false, false, false);

            // The filtration parameter is one of only two in this file that pass a non-empty
            // string, "ms", to ExtensionBase.C; the other is the start point parameter below with
            // "%".
            model.AddUIntParameter(ParameterIds.FiltrationId, ExtensionBase.T(ParameterIds.FiltrationId), 0, ExtensionBase.C("ms"), true, true, true, false, false);

            // The lower and upper sensor trim points share the single unit parameter added on the
            // next line. Each trim point gets its own reference rule naming that unit id.
            model.AddFloatParameter(ParameterIds.SensorLowerTrimPointId, ExtensionBase.T(ParameterIds.SensorLowerTrimPointId), 0, ExtensionBase.C(String.Empty), true, true, true, true, false);
            // Unit parameters pass the shared literal "Enum_Parameter" to ExtensionBase.T instead
            // of their own id, and default to element 0 of UnitsEnumeration.Entries.
            model.AddEnumParameter(ParameterIds.SensorTrimPointUnitId, ExtensionBase.T("Enum_Parameter"), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], ExtensionBase.C(String.Empty), false, true, true, false, false);
            // The rule pairs the unit id, in read mode, with the value id, in onlyLiveUpdated
            // mode, and hands over ExtensionBase.UpdateUnit with the unit id again. Each rule in
            // this file is added only after both parameters it names exist in the model.
            model.AddReferenceRule(ParameterIds.SensorTrimPointUnitId, (ushort)ParameterAccessMode.read, ParameterIds.SensorLowerTrimPointId, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.SensorTrimPointUnitId);

            // No second unit parameter is created for the upper trim point. Its rule points at
            // SensorTrimPointUnitId, so both sensor trim points are linked to that one unit.
            model.AddFloatParameter(ParameterIds.SensorUpperTrimPointId, ExtensionBase.T(ParameterIds.SensorUpperTrimPointId), 0, ExtensionBase.C(String.Empty), true, true, true, true, false);
            model.AddReferenceRule(ParameterIds.SensorTrimPointUnitId, (ushort)ParameterAccessMode.read, ParameterIds.SensorUpperTrimPointId, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.SensorTrimPointUnitId);

            // The current trim points repeat the sensor trim pattern: one shared unit parameter,
            // CurrentTrimPointUnitId, and one rule per trim point.
            model.AddFloatParameter(ParameterIds.CurrentLowerTrimPointId, ExtensionBase.T(ParameterIds.CurrentLowerTrimPointId), 0, ExtensionBase.C(String.Empty), true, true, true, true, false);
            model.AddEnumParameter(ParameterIds.CurrentTrimPointUnitId, ExtensionBase.T("Enum_Parameter"), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], ExtensionBase.C(String.Empty), false, true, true, false, false);
            model.AddReferenceRule(ParameterIds.CurrentTrimPointUnitId, (ushort)ParameterAccessMode.read, ParameterIds.CurrentLowerTrimPointId, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.CurrentTrimPointUnitId);

            model.AddFloatParameter(ParameterIds.CurrentUpperTrimPointId, ExtensionBase.T(ParameterIds.CurrentUpperTrimPointId), 0, ExtensionBase.C(String.Empty), true, true, true, true, false);
            model.AddReferenceRule(ParameterIds.CurrentTrimPointUnitId, (ushort)ParameterAccessMode.read, ParameterIds.CurrentUpperTrimPointId, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.CurrentTrimPointUnitId);


            // For working limits the unit parameter is added before its value, whereas for trim
            // points the lower value comes first. The rule after the pair is the same in both
            // orders.
            model.AddEnumParameter(ParameterIds.MaxWorkPressureUnitId, ExtensionBase.T("Enum_Parameter"), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddFloatParameter(ParameterIds.MaxWorkPressureId, ExtensionBase.T(ParameterIds.MaxWorkPressureId), 0, ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddReferenceRule(ParameterIds.MaxWorkPressureUnitId, (ushort)ParameterAccessMode.read, ParameterIds.MaxWorkPressureId, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.MaxWorkPressureUnitId);
            // The maximum temperature uses the same unit, value and rule triple as the maximum
            // pressure, with its own unit parameter.
            model.AddEnumParameter(ParameterIds.MaxWorkTemperatureUnitId, ExtensionBase.T("Enum_Parameter"), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddFloatParameter(ParameterIds.MaxWorkTemperatureId, ExtensionBase.T(ParameterIds.MaxWorkTemperatureId), 0, ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddReferenceRule(ParameterIds.MaxWorkTemperatureUnitId, (ushort)ParameterAccessMode.read, ParameterIds.MaxWorkTemperatureId, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.MaxWorkTemperatureUnitId);


            // The default 0.2 equals the MinimumValue set on the returned parameter, so the
            // initial value already sits at the lower limit. Lowering one without the other leaves
            // a default outside or above the allowed minimum.
            model.AddFloatParameter(ParameterIds.StartPointRadId, ExtensionBase.T(ParameterIds.StartPointRadId), 0.2F, ExtensionBase.C("%"), true, true, true, true, false).MinimumValue = 0.2F;
            // MaximumLength caps this tag at 24 characters. The Hart7 set adds a separate tag
            // parameter capped at 32.
            model.AddStringParameter(ParameterIds.DeviceLongTagId, ExtensionBase.T(ParameterIds.DeviceLongTagId), String.Empty, ExtensionBase.C(String.Empty), true, true, true, true, false).MaximumLength = 24;
            // The product, separator and manifold codes are each capped at 16 characters, set on
            // the object the Add call returns.
            model.AddStringParameter(ParameterIds.ProductCodeId, ExtensionBase.T(ParameterIds.ProductCodeId), String.Empty, ExtensionBase.C(String.Empty), true, true, true, true, false).MaximumLength = 16;
            model.AddStringParameter(ParameterIds.SeparatorCodeId, ExtensionBase.T(ParameterIds.SeparatorCodeId), String.Empty, ExtensionBase.C(String.Empty), true, true, true, true, false).MaximumLength = 16;
            model.AddStringParameter(ParameterIds.ManifoldCodeId, ExtensionBase.T(ParameterIds.ManifoldCodeId), String.Empty, ExtensionBase.C(String.Empty), true, true, true, true, false).MaximumLength = 16;

            // The minimum temperature value passes true for its first and third flags, while the
            // maximum temperature value passes false for both. Its unit parameter keeps the same
            // flags as the other unit parameters.
            model.AddEnumParameter(ParameterIds.MinWorkTemperatureUnitId, ExtensionBase.T("Enum_Parameter"), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddFloatParameter(ParameterIds.MinWorkTemperatureId, ExtensionBase.T(ParameterIds.MinWorkTemperatureId), 0, ExtensionBase.C(String.Empty), true, true, true, true, false);
            model.AddReferenceRule(ParameterIds.MinWorkTemperatureUnitId, (ushort)ParameterAccessMode.read, ParameterIds.MinWorkTemperatureId, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.MinWorkTemperatureUnitId);
            
            // Each enum parameter here defaults to element 0 of a list prepared by
            // FillEmptyEntries at the top of this method. Moving these calls above that block
            // changes the order in which the lists are prepared and used.
            model.AddEnumParameter(ParameterIds.ProcessConnectionTypeId, ExtensionBase.T(ParameterIds.ProcessConnectionTypeId), ParametersEnumeration.ProcessConnectionTypeEntries, ParametersEnumeration.ProcessConnectionTypeEntries[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddEnumParameter(ParameterIds.ProcessConnectionMaterialId, ExtensionBase.T(ParameterIds.ProcessConnectionMaterialId), ParametersEnumeration.MaterialEntries, ParametersEnumeration.MaterialEntries[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddEnumParameter(ParameterIds.ORingMaterialId, ExtensionBase.T(ParameterIds.ORingMaterialId), ParametersEnumeration.ORingMaterialEntries, ParametersEnumeration.ORingMaterialEntries[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddEnumParameter(ParameterIds.SensorFillingFluidId, ExtensionBase.T(ParameterIds.SensorFillingFluidId), ParametersEnumeration.FillingFluidEntries, ParametersEnumeration.FillingFluidEntries[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddEnumParameter(ParameterIds.NominalMeasuringRangeId, ExtensionBase.T(ParameterIds.NominalMeasuringRangeId), ParametersEnumeration.NominalMeasuringRangeEntries, ParametersEnumeration.NominalMeasuringRangeEntries[0], ExtensionBase.C(String.Empty), false, true, false, true, false);


            // This block adds the remaining enum parameters, each with its first flag false and
            // its default at element 0 of its list.
            model.AddEnumParameter(ParameterIds.StaticPressureId, ExtensionBase.T(ParameterIds.StaticPressureId), ParametersEnumeration.StaticPressureEntries, ParametersEnumeration.StaticPressureEntries[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddEnumParameter(ParameterIds.DiaphragmSealSizeId, ExtensionBase.T(ParameterIds.DiaphragmSealSizeId), ParametersEnumeration.DiaphragmSealSizeEntries, ParametersEnumeration.DiaphragmSealSizeEntries[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddEnumParameter(ParameterIds.FlangeTypeId, ExtensionBase.T(ParameterIds.FlangeTypeId), ParametersEnumeration.FlangeTypeEntries, ParametersEnumeration.FlangeTypeEntries[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            // MaterialEntries serves three parameters here: the process connection, seal diaphragm
            // and seal contact face materials. FillingFluidEntries is likewise shared between the
            // sensor and seal filling fluids.
            model.AddEnumParameter(ParameterIds.SealDiaphragmMaterialId, ExtensionBase.T(ParameterIds.SealDiaphragmMaterialId), ParametersEnumeration.MaterialEntries, ParametersEnumeration.MaterialEntries[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddEnumParameter(ParameterIds.SealContactFaceMaterialId, ExtensionBase.T(ParameterIds.SealContactFaceMaterialId), ParametersEnumeration.MaterialEntries, ParametersEnumeration.MaterialEntries[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddEnumParameter(ParameterIds.SealFillingFluidId, ExtensionBase.T(ParameterIds.SealFillingFluidId), ParametersEnumeration.FillingFluidEntries, ParametersEnumeration.FillingFluidEntries[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddEnumParameter(ParameterIds.NominalPressureId, ExtensionBase.T(ParameterIds.NominalPressureId), ParametersEnumeration.NominalPressureEntries, ParametersEnumeration.NominalPressureEntries[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            // The H and L capillary length parameters share LengthCapillaryEntries and differ only
            // in id.
            model.AddEnumParameter(ParameterIds.LengthCapillaryHId, ExtensionBase.T(ParameterIds.LengthCapillaryHId), ParametersEnumeration.LengthCapillaryEntries, ParametersEnumeration.LengthCapillaryEntries[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddEnumParameter(ParameterIds.LengthCapillaryLId, ExtensionBase.T(ParameterIds.LengthCapillaryLId), ParametersEnumeration.LengthCapillaryEntries, ParametersEnumeration.LengthCapillaryEntries[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
        }

        /// <summary>
        /// Setups the parameters specific for <see cref="MPC5Specific"/> .
        /// </summary>
        /// <param name="model">The model to setup.</param>
        public static void Setup_Mpc5_SpecificParameters(this OnlineParameterModel model)
        {
            // The minimum pressure gets the same unit, value and rule triple that
            // SetupMpcSpecificParameters uses for the maximum pressure. This method calls no
            // FillEmptyEntries, since the only list it uses is UnitsEnumeration.Entries.
            model.AddEnumParameter(ParameterIds.MinWorkPressureUnitId, ExtensionBase.T("Enum_Parameter"), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddFloatParameter(ParameterIds.MinWorkPressureId, ExtensionBase.T(ParameterIds.MinWorkPressureId), 0, ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddReferenceRule(ParameterIds.MinWorkPressureUnitId, (ushort)ParameterAccessMode.read, ParameterIds.MinWorkPressureId, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.MinWorkPressureUnitId);

            // Ten unsigned revision values follow, all defaulting to 0 and all using the same
            // flags. They have no units and no reference rules.
            model.AddUIntParameter(ParameterIds.CpuHardwareMajorRevisionId, ExtensionBase.T(ParameterIds.CpuHardwareMajorRevisionId), 0, ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddUIntParameter(ParameterIds.CpuHardwareMiniorRevisionId, ExtensionBase.T(ParameterIds.CpuHardwareMiniorRevisionId), 0, ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddUIntParameter(ParameterIds.CpuSoftwareMajorRevisionId, ExtensionBase.T(ParameterIds.CpuSoftwareMajorRevisionId), 0, ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddUIntParameter(ParameterIds.CpuSoftwareMiniorRevisionId, ExtensionBase.T(ParameterIds.CpuSoftwareMiniorRevisionId), 0, ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddUIntParameter(ParameterIds.MasterSoftwareMajorRevisionId, ExtensionBase.T(ParameterIds.MasterSoftwareMajorRevisionId), 0, ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddUIntParameter(ParameterIds.MasterSoftwareMiniorRevisionId, ExtensionBase.T(ParameterIds.MasterSoftwareMiniorRevisionId), 0, ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddUIntParameter(ParameterIds.AdcHardwareMajorRevisionId, ExtensionBase.T(ParameterIds.AdcHardwareMajorRevisionId), 0, ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddUIntParameter(ParameterIds.AdcHardwareMiniorRevisionId, ExtensionBase.T(ParameterIds.AdcHardwareMiniorRevisionId), 0, ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddUIntParameter(ParameterIds.HartSoftwareMajorRevisionId, ExtensionBase.T(ParameterIds.HartSoftwareMajorRevisionId), 0, ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddUIntParameter(ParameterIds.HartSoftwareMiniorRevisionId, ExtensionBase.T(ParameterIds.HartSoftwareMiniorRevisionId), 0, ExtensionBase.C(String.Empty), false, true, false, true, false);
            

        }

        /// <summary>
        /// Setups the parameters specific for <see cref="MPCHart7Specific"/> .
        /// </summary>
        /// <param name="model">The model to setup.</param>
        public static void SetupMpcHart7Parameters(this OnlineParameterModel model)
        {
            // Only the classification list is passed to FillEmptyEntries in this method. It is
            // used by the four classification parameters below and by
            // DeviceVariableClassificationId. The assignment and family lists are used as they
            // stand.
            InitEnumerationEntry.FillEmptyEntries(ParametersEnumeration.DeviceVariableClassificationEntires);
            model.AddEnumParameter(ParameterIds.PrimaryVariableClassificationId, ExtensionBase.T(ParameterIds.PrimaryVariableClassificationId), ParametersEnumeration.DeviceVariableClassificationEntires, ParametersEnumeration.DeviceVariableClassificationEntires[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddEnumParameter(ParameterIds.SecondaryVariableClassificationId, ExtensionBase.T(ParameterIds.SecondaryVariableClassificationId), ParametersEnumeration.DeviceVariableClassificationEntires, ParametersEnumeration.DeviceVariableClassificationEntires[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddEnumParameter(ParameterIds.TertiaryVariableClassificationId, ExtensionBase.T(ParameterIds.TertiaryVariableClassificationId), ParametersEnumeration.DeviceVariableClassificationEntires, ParametersEnumeration.DeviceVariableClassificationEntires[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddEnumParameter(ParameterIds.QuaternaryVariableClassificationId, ExtensionBase.T(ParameterIds.QuaternaryVariableClassificationId), ParametersEnumeration.DeviceVariableClassificationEntires, ParametersEnumeration.DeviceVariableClassificationEntires[0], ExtensionBase.C(String.Empty), false, true, false, true, false);

            // This tag parameter has its own id and a 32-character cap, separate from the
            // 24-character tag added by SetupMpcSpecificParameters.
            model.AddStringParameter(ParameterIds.DeviceLongTag32Id, ExtensionBase.T(ParameterIds.DeviceLongTag32Id), String.Empty, ExtensionBase.C(String.Empty), true, true, true, true, false).MaximumLength = 32;
            // The four variable assignment parameters pass true as their last flag, as does the
            // acquisition period, while every other parameter in this method passes false there.
            model.AddEnumParameter(ParameterIds.PrimaryVariableAssignmentsId, ExtensionBase.T(ParameterIds.PrimaryVariableAssignmentsId), ParametersEnumeration.DeviceVariableAssignmentsEntires, ParametersEnumeration.DeviceVariableAssignmentsEntires[0], ExtensionBase.C(String.Empty), false, true, false, true, true);
            model.AddEnumParameter(ParameterIds.SecondaryVariableAssignmentsId, ExtensionBase.T(ParameterIds.SecondaryVariableAssignmentsId), ParametersEnumeration.DeviceVariableAssignmentsEntires, ParametersEnumeration.DeviceVariableAssignmentsEntires[0], ExtensionBase.C(String.Empty), false, true, false, true, true);
            model.AddEnumParameter(ParameterIds.TertiaryVariableAssignmentsId, ExtensionBase.T(ParameterIds.TertiaryVariableAssignmentsId), ParametersEnumeration.DeviceVariableAssignmentsEntires, ParametersEnumeration.DeviceVariableAssignmentsEntires[0], ExtensionBase.C(String.Empty), false, true, false, true, true);
            model.AddEnumParameter(ParameterIds.QuaternaryVariableAssignmentsId, ExtensionBase.T(ParameterIds.QuaternaryVariableAssignmentsId), ParametersEnumeration.DeviceVariableAssignmentsEntires, ParametersEnumeration.DeviceVariableAssignmentsEntires[0], ExtensionBase.C(String.Empty), false, true, false, true, true);
            // The requested variable code reuses the assignment entries and is the only parameter
            // here that passes false as its second flag.
            model.AddEnumParameter(ParameterIds.RequestedDeviceVariableCodeId, ExtensionBase.T(ParameterIds.RequestedDeviceVariableCodeId), ParametersEnumeration.DeviceVariableAssignmentsEntires, ParametersEnumeration.DeviceVariableAssignmentsEntires[0], ExtensionBase.C(String.Empty), false, false, false, true, false);
            model.AddEnumParameter(ParameterIds.DeviceVariableCodeId, ExtensionBase.T(ParameterIds.DeviceVariableCodeId), ParametersEnumeration.DeviceVariableAssignmentsEntires, ParametersEnumeration.DeviceVariableAssignmentsEntires[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddUIntParameter(ParameterIds.DeviceVariableTransducerSerialNumberId, ExtensionBase.T(ParameterIds.DeviceVariableTransducerSerialNumberId), 0, ExtensionBase.C(String.Empty), false, true, false, true, false);
            // This unit code passes its own id to ExtensionBase.T rather than "Enum_Parameter",
            // and no reference rule links it to the limit or span values that follow.
            model.AddEnumParameter(ParameterIds.DeviceVariableLimitsMinimumSpanUnitsCodeId, ExtensionBase.T(ParameterIds.DeviceVariableLimitsMinimumSpanUnitsCodeId), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            // The upper and lower transducer limits, the damping value and the minimum span are
            // plain floats with default 0 and are not linked to any unit parameter.
            model.AddFloatParameter(ParameterIds.DeviceVariableUpperTransducerLimitId, ExtensionBase.T(ParameterIds.DeviceVariableUpperTransducerLimitId), 0, ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddFloatParameter(ParameterIds.DeviceVariableLowerTransducerLimitId, ExtensionBase.T(ParameterIds.DeviceVariableLowerTransducerLimitId), 0, ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddFloatParameter(ParameterIds.DeviceVariablDampingValueId, ExtensionBase.T(ParameterIds.DeviceVariablDampingValueId), 0, ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddFloatParameter(ParameterIds.DeviceVariableMinimumSpanId, ExtensionBase.T(ParameterIds.DeviceVariableMinimumSpanId), 0, ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddEnumParameter(ParameterIds.DeviceVariableClassificationId, ExtensionBase.T(ParameterIds.DeviceVariableClassificationId), ParametersEnumeration.DeviceVariableClassificationEntires, ParametersEnumeration.DeviceVariableClassificationEntires[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            model.AddEnumParameter(ParameterIds.DeviceVariableFamilyId, ExtensionBase.T(ParameterIds.DeviceVariableFamilyId), ParametersEnumeration.DeviceVariableFamilyEntires, ParametersEnumeration.DeviceVariableFamilyEntires[0], ExtensionBase.C(String.Empty), false, true, false, true, false);
            // The acquisition period is the only time-span parameter in this file. It defaults to
            // TimeSpan.Zero.
            model.AddTimeSpanParameter(ParameterIds.AcquisitionPeriodId, ExtensionBase.T(ParameterIds.AcquisitionPeriodId), TimeSpan.Zero, ExtensionBase.C(String.Empty), false, true, false, true, true);
            // The properties value is stored as one unsigned integer with default 0, with no
            // enumeration attached.
            model.AddUIntParameter(ParameterIds.DeviceVariablePropertiesId, ExtensionBase.T(ParameterIds.DeviceVariablePropertiesId), 0, ExtensionBase.C(String.Empty), false, true, false, true, false);
        }


    }
}
