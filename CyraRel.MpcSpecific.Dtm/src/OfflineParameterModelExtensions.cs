/*
 * Registers device parameters on an OfflineParameterModel through two extension methods that each
 * add a fixed set of parameter ids. SetupMpcSpecificParameters first runs FillEmptyEntries over
 * the shared ParametersEnumeration lists. It then adds unit/value pairs, trim points, a bounded
 * start point, 21 bounded linearization point pairs and length-limited string codes. Last, it adds
 * enum parameters whose choices and defaults come from those same lists, so the filling has to
 * happen before them. Setup_Mpc5_SpecificParameters adds a minimum work pressure pair and unsigned
 * major/minor revision numbers, and it uses only UnitsEnumeration.
 */
using MmSoftware.DtmManager.Parameter;
using MmSoftware.DtmManager.Parameter.Types;
using CyraRel.HartUniversal.Dtm;
namespace CyraRel.MpcSpecific.Dtm
{
    /// <summary>
    /// MPC offline parameter model extensions
    /// </summary>
    public static class OfflineParameterModelExtensions
    {
        #region Methods

        /// <summary>
        /// Setups the mpc specific parameters.
        /// </summary>
        /// <param name="model">The model.</param>
        public static void SetupMpcSpecificParameters(this OfflineParameterModel model)
        {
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

            // Every unit enum uses the shared label key "Enum_Parameter" instead of its own id and
            // offers the whole UnitsEnumeration.Entries list, with element [0] as default. Each
            // one sits beside the float value it describes; here the maximum work temperature unit
            // is paired with the next line.
            model.AddEnumParameter(ParameterIds.MaxWorkTemperatureUnitId, ExtensionBase.T("Enum_Parameter"), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], ExtensionBase.C(string.Empty), false);
            // The value parameters take their display name from ExtensionBase.T keyed by their own
            // id and start at 0. No minimum or maximum is set on them.
            model.AddFloatParameter(ParameterIds.MaxWorkTemperatureId, ExtensionBase.T(ParameterIds.MaxWorkTemperatureId), 0, ExtensionBase.C(string.Empty), false);
            model.AddEnumParameter(ParameterIds.MaxWorkPressureUnitId, ExtensionBase.T("Enum_Parameter"), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], ExtensionBase.C(string.Empty), false);
            model.AddFloatParameter(ParameterIds.MaxWorkPressureId, ExtensionBase.T(ParameterIds.MaxWorkPressureId), 0, ExtensionBase.C(string.Empty), false);

            // The sensor trim points come as a lower float, one unit enum shared by both points,
            // and an upper float. No rule in this code keeps the lower value below the upper one.
            model.AddFloatParameter(ParameterIds.SensorLowerTrimPointId, ExtensionBase.T(ParameterIds.SensorLowerTrimPointId), 0, ExtensionBase.C(string.Empty), false);
            model.AddEnumParameter(ParameterIds.SensorTrimPointUnitId, ExtensionBase.T("Enum_Parameter"), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], ExtensionBase.C(string.Empty), false);
            model.AddFloatParameter(ParameterIds.SensorUpperTrimPointId, ExtensionBase.T(ParameterIds.SensorUpperTrimPointId), 0, ExtensionBase.C(string.Empty), false);
            
            // The current trim points follow the same lower, unit, upper layout as the sensor trim
            // points above, again with both defaults at 0.
            model.AddFloatParameter(ParameterIds.CurrentLowerTrimPointId, ExtensionBase.T(ParameterIds.CurrentLowerTrimPointId), 0, ExtensionBase.C(string.Empty), false);
            model.AddEnumParameter(ParameterIds.CurrentTrimPointUnitId, ExtensionBase.T("Enum_Parameter"), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], ExtensionBase.C(string.Empty), false);
            model.AddFloatParameter(ParameterIds.CurrentUpperTrimPointId, ExtensionBase.T(ParameterIds.CurrentUpperTrimPointId), 0, ExtensionBase.C(string.Empty), false);
            
            // The minimum is set on the returned parameter in the same statement, and it equals
            // the default of 0.2. A fresh model therefore starts exactly on the lower bound, and
            // no upper bound is set.
            model.AddFloatParameter(ParameterIds.StartPointRadId, ExtensionBase.T(ParameterIds.StartPointRadId), 0.2f, ExtensionBase.C(string.Empty), true).MinimumValue = 0.2f;

            // The bound is inclusive, so the loop runs 21 times, for i from 0 to 20, and adds 42
            // float parameters. For example, i = 7 gives the tags "LinearX_7" and "LinearY_7" with
            // display texts "X 7" and "Y 7".
            for (int i = 0; i <= 20; i++)
            {
                string p1Tag = string.Format("LinearX_{0}", i);
                string p2Tag = string.Format("LinearY_{0}", i);
                string p1Dn = string.Format("X {0}", i);
                string p2Dn = string.Format("Y {0}", i);

                // These parameters use the built tag as their id and pass the display text and the
                // "%" unit through ExtensionBase.C, not T. The 0 to 100 range is set on the
                // returned objects just after creation, and the default 0 lies on its lower edge.
                FloatOfflineParameter p1 = model.AddFloatParameter(p1Tag, ExtensionBase.C(p1Dn), 0, ExtensionBase.C("%"), true);
                FloatOfflineParameter p2 = model.AddFloatParameter(p2Tag, ExtensionBase.C(p2Dn), 0, ExtensionBase.C("%"), true);
                p1.MinimumValue = 0;
                p1.MaximumValue = 100;
                p2.MinimumValue = 0;
                p2.MaximumValue = 100;
            }

            // Every string parameter starts as an empty string. The long tag is limited to 24
            // characters, and each of the three codes below is limited to 16.
            model.AddStringParameter(ParameterIds.DeviceLongTagId, ExtensionBase.T(ParameterIds.DeviceLongTagId), "", ExtensionBase.C(string.Empty), true).MaximumLength = 24;
            model.AddStringParameter(ParameterIds.ProductCodeId, ExtensionBase.T(ParameterIds.ProductCodeId), "", ExtensionBase.C(string.Empty), false).MaximumLength = 16;
            model.AddStringParameter(ParameterIds.SeparatorCodeId, ExtensionBase.T(ParameterIds.SeparatorCodeId), "", ExtensionBase.C(string.Empty), false).MaximumLength = 16;
            model.AddStringParameter(ParameterIds.ManifoldCodeId, ExtensionBase.T(ParameterIds.ManifoldCodeId), "", ExtensionBase.C(string.Empty), false).MaximumLength = 16;
            model.AddEnumParameter(ParameterIds.MinWorkTemperatureUnitId, ExtensionBase.T("Enum_Parameter"), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], ExtensionBase.C(string.Empty), false);
            model.AddFloatParameter(ParameterIds.MinWorkTemperatureId, ExtensionBase.T(ParameterIds.MinWorkTemperatureId), 0, ExtensionBase.C(string.Empty), false);

            // Each enum parameter here indexes element [0] of its list for the default, so every
            // list needs at least one entry when this line runs.
            model.AddEnumParameter(ParameterIds.ProcessConnectionTypeId, ExtensionBase.T(ParameterIds.ProcessConnectionTypeId), ParametersEnumeration.ProcessConnectionTypeEntries, ParametersEnumeration.ProcessConnectionTypeEntries[0], ExtensionBase.C(string.Empty), false);
            model.AddEnumParameter(ParameterIds.ProcessConnectionMaterialId, ExtensionBase.T(ParameterIds.ProcessConnectionMaterialId), ParametersEnumeration.MaterialEntries, ParametersEnumeration.MaterialEntries[0], ExtensionBase.C(string.Empty), false);
            model.AddEnumParameter(ParameterIds.ORingMaterialId, ExtensionBase.T(ParameterIds.ORingMaterialId), ParametersEnumeration.ORingMaterialEntries, ParametersEnumeration.ORingMaterialEntries[0], ExtensionBase.C(string.Empty), false);
            model.AddEnumParameter(ParameterIds.SensorFillingFluidId, ExtensionBase.T(ParameterIds.SensorFillingFluidId), ParametersEnumeration.FillingFluidEntries, ParametersEnumeration.FillingFluidEntries[0], ExtensionBase.C(string.Empty), false);
            model.AddEnumParameter(ParameterIds.NominalMeasuringRangeId, ExtensionBase.T(ParameterIds.NominalMeasuringRangeId), ParametersEnumeration.NominalMeasuringRangeEntries, ParametersEnumeration.NominalMeasuringRangeEntries[0], ExtensionBase.C(string.Empty), false);
            model.AddEnumParameter(ParameterIds.StaticPressureId, ExtensionBase.T(ParameterIds.StaticPressureId), ParametersEnumeration.StaticPressureEntries, ParametersEnumeration.StaticPressureEntries[0], ExtensionBase.C(string.Empty), false);
            model.AddEnumParameter(ParameterIds.DiaphragmSealSizeId, ExtensionBase.T(ParameterIds.DiaphragmSealSizeId), ParametersEnumeration.DiaphragmSealSizeEntries, ParametersEnumeration.DiaphragmSealSizeEntries[0], ExtensionBase.C(string.Empty), false);
            model.AddEnumParameter(ParameterIds.FlangeTypeId, ExtensionBase.T(ParameterIds.FlangeTypeId), ParametersEnumeration.FlangeTypeEntries, ParametersEnumeration.FlangeTypeEntries[0], ExtensionBase.C(string.Empty), false);
            model.AddEnumParameter(ParameterIds.SealDiaphragmMaterialId, ExtensionBase.T(ParameterIds.SealDiaphragmMaterialId), ParametersEnumeration.MaterialEntries, ParametersEnumeration.MaterialEntries[0], ExtensionBase.C(string.Empty), false);
            model.AddEnumParameter(ParameterIds.SealContactFaceMaterialId, ExtensionBase.T(ParameterIds.SealContactFaceMaterialId), ParametersEnumeration.MaterialEntries, ParametersEnumeration.MaterialEntries[0], ExtensionBase.C(string.Empty), false);
            model.AddEnumParameter(ParameterIds.SealFillingFluidId, ExtensionBase.T(ParameterIds.SealFillingFluidId), ParametersEnumeration.FillingFluidEntries, ParametersEnumeration.FillingFluidEntries[0], ExtensionBase.C(string.Empty), false);
            model.AddEnumParameter(ParameterIds.NominalPressureId, ExtensionBase.T(ParameterIds.NominalPressureId), ParametersEnumeration.NominalPressureEntries, ParametersEnumeration.NominalPressureEntries[0], ExtensionBase.C(string.Empty), false);
            // The H and L capillary lengths both draw on LengthCapillaryEntries and both default
            // to its first entry.
            model.AddEnumParameter(ParameterIds.LengthCapillaryHId, ExtensionBase.T(ParameterIds.LengthCapillaryHId), ParametersEnumeration.LengthCapillaryEntries, ParametersEnumeration.LengthCapillaryEntries[0], ExtensionBase.C(string.Empty), false);
            model.AddEnumParameter(ParameterIds.LengthCapillaryLId, ExtensionBase.T(ParameterIds.LengthCapillaryLId), ParametersEnumeration.LengthCapillaryEntries, ParametersEnumeration.LengthCapillaryEntries[0], ExtensionBase.C(string.Empty), false);
        }

        /// <summary>
        /// Adds parameters that SetupMpcSpecificParameters does not add, so a caller can apply both
        /// methods to one model without the two overlapping on a parameter id. No enumeration list
        /// is filled here, because only UnitsEnumeration is used.
        /// </summary>
        public static void Setup_Mpc5_SpecificParameters(this OfflineParameterModel model)
        {
            // The minimum work pressure is added only in this method, with the same unit enum
            // layout and label key as the other unit parameters.
            model.AddEnumParameter(ParameterIds.MinWorkPressureUnitId, ExtensionBase.T("Enum_Parameter"), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], ExtensionBase.C(string.Empty), false);
            model.AddFloatParameter(ParameterIds.MinWorkPressureId, ExtensionBase.T(ParameterIds.MinWorkPressureId), 0, ExtensionBase.C(string.Empty), false);

            // The revision numbers are unsigned integers with default 0, added in major/minor
            // pairs for CPU hardware, CPU software, master software, ADC hardware and HART
            // software.
            model.AddUIntParameter(ParameterIds.CpuHardwareMajorRevisionId, ExtensionBase.T(ParameterIds.CpuHardwareMajorRevisionId), 0, ExtensionBase.C(string.Empty), false);
            model.AddUIntParameter(ParameterIds.CpuHardwareMiniorRevisionId, ExtensionBase.T(ParameterIds.CpuHardwareMiniorRevisionId), 0, ExtensionBase.C(string.Empty), false);
            model.AddUIntParameter(ParameterIds.CpuSoftwareMajorRevisionId, ExtensionBase.T(ParameterIds.CpuSoftwareMajorRevisionId), 0, ExtensionBase.C(string.Empty), false);
            model.AddUIntParameter(ParameterIds.CpuSoftwareMiniorRevisionId, ExtensionBase.T(ParameterIds.CpuSoftwareMiniorRevisionId), 0, ExtensionBase.C(string.Empty), false);

            model.AddUIntParameter(ParameterIds.MasterSoftwareMajorRevisionId, ExtensionBase.T(ParameterIds.MasterSoftwareMajorRevisionId), 0, ExtensionBase.C(string.Empty), false);
            model.AddUIntParameter(ParameterIds.MasterSoftwareMiniorRevisionId, ExtensionBase.T(ParameterIds.MasterSoftwareMiniorRevisionId), 0, ExtensionBase.C(string.Empty), false);

            model.AddUIntParameter(ParameterIds.AdcHardwareMajorRevisionId, ExtensionBase.T(ParameterIds.AdcHardwareMajorRevisionId), 0, ExtensionBase.C(string.Empty), false);
            model.AddUIntParameter(ParameterIds.AdcHardwareMiniorRevisionId, ExtensionBase.T(ParameterIds.AdcHardwareMiniorRevisionId), 0, ExtensionBase.C(string.Empty), false);

            model.AddUIntParameter(ParameterIds.HartSoftwareMajorRevisionId, ExtensionBase.T(ParameterIds.HartSoftwareMajorRevisionId), 0, ExtensionBase.C(string.Empty), false);
            model.AddUIntParameter(ParameterIds.HartSoftwareMiniorRevisionId, ExtensionBase.T(ParameterIds.HartSoftwareMiniorRevisionId), 0, ExtensionBase.C(string.Empty), false);
        }

        #endregion
    }
}
