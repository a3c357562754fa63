/*
 * Registers device parameters on an offline parameter model. The first method adds the working
 * temperature limits with their units, and two 60-point linearization tables: an output table in
 * percent and an input table in mV to °C. Each table has its record count, max and min record
 * values and eight hidden pairs of status flags. The second method adds the sensor configuration
 * parameters, choosing the CJC enumeration lists by device variant. It also registers a reference
 * rule, so that changing the input range rewrites the input name through UpdateRangeName. Both
 * methods only add parameters and rules to the model they are given and keep no state of their
 * own.
 */
using MmSoftware.DtmManager.Parameter.Rules;
using MmSoftware.DtmManager.Parameter.Types;
using CyraRel.HartUniversal.Dtm;
using System.Collections.Generic;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace CyraRel.MptSpecific.Dtm
{
    /// <summary>
    /// Маппинг параметров
    /// </summary>
    public static class OfflineParameterModelExtensions
    {
        /// <summary>
        /// Adds the device-specific parameter set. Each unit enumeration defaults to its first
        /// entry, and each numeric value starts at zero.
        /// </summary>
        public static void SetupMptSpecificParameters(this MmSoftware.DtmManager.Parameter.OfflineParameterModel model)
        {
            model.AddEnumParameter(ParameterIds.MaxWorkTemperatureUnitId, ExtensionBase.T("Enum_Parameter"), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], ExtensionBase.C(string.Empty));
            model.AddFloatParameter(ParameterIds.MaxWorkTemperatureId, ExtensionBase.T(ParameterIds.MaxWorkTemperatureId), 0, ExtensionBase.C(string.Empty));
            model.AddEnumParameter(ParameterIds.MinWorkTemperatureUnitId, ExtensionBase.T("Enum_Parameter"), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], ExtensionBase.C(string.Empty));
            model.AddFloatParameter(ParameterIds.MinWorkTemperatureId, ExtensionBase.T(ParameterIds.MinWorkTemperatureId), 0, ExtensionBase.C(string.Empty));

            // Builds the output table: 60 X/Y point pairs, indices 0 to 59, matching the maximum
            // of 60 set on the record count below.
            for (int i = 0; i < 60; i++)
            {
                // With i = 5 the ids are "LinearX_5" and "LinearY_5", and the display names are "X
                // 5" and "Y 5".
                string minXId = string.Format("LinearX_{0}", i);
                string minYId = string.Format("LinearY_{0}", i);
                string minXVisualName = string.Format("X {0}", i);
                string minYVisualName = string.Format("Y {0}", i);

                var fltX = model.AddFloatParameter(minXId, ExtensionBase.C(minXVisualName), 0, ExtensionBase.C("%"));
                var fltY = model.AddFloatParameter(minYId, ExtensionBase.C(minYVisualName), 0, ExtensionBase.C("%"));
                // Both coordinates of an output point are limited to the 0 to 100 range, which
                // fits the "%" unit given above.
                fltX.MinimumValue = 0;
                fltX.MaximumValue = 100;
                fltY.MinimumValue = 0;
                fltY.MaximumValue = 100;

            }
            // The record count is limited to 0 to 60, which is the number of point pairs created
            // by the loop above.
            var intNumberOutRecordsPar = model.AddIntParameter(ParameterIds.OutputTableNumbOfRecordsId, ExtensionBase.T(ParameterIds.OutputTableNumbOfRecordsId), 0, ExtensionBase.C(string.Empty), true);
            intNumberOutRecordsPar.MaximumValue = 60;
            intNumberOutRecordsPar.MinimumValue = 0;

            model.AddIntParameter(ParameterIds.OutputTableMaxRecordsId, ExtensionBase.T(ParameterIds.OutputTableMaxRecordsId), 0, ExtensionBase.C(string.Empty));
            model.AddIntParameter(ParameterIds.OutputTableMinRecordsId, ExtensionBase.T(ParameterIds.OutputTableMinRecordsId), 0, ExtensionBase.C(string.Empty));

            // Adds eight hidden pairs of flags, an info status and a status, each starting as
            // false.
            for (int i = 0; i < 8; i++)
            {
                // The index is appended to the base id with no separator, so the ids end in 0
                // through 7.
                string infoStatusId = ParameterIds.OutputTableInfoStatusId + string.Format("{0}", i);
                string statusId = ParameterIds.OutputTableStatusId + string.Format("{0}", i);

                model.AddBoolParameter(infoStatusId, ExtensionBase.T(infoStatusId), false, ExtensionBase.C(string.Empty)).Visible = false;
                model.AddBoolParameter(statusId, ExtensionBase.T(statusId), false, ExtensionBase.C(string.Empty)).Visible = false;
            }

            ///////////////////////////////////////////////////////
            //Input Table Parameters

            for (int i = 0; i < 60; i++)
            {
                // The input table reuses the display names "X i" and "Y i", but its ids carry the
                // "Input" prefix so they do not clash with the output table ids.
                string minXId = string.Format("InputLinearX_{0}", i);
                string minYId = string.Format("InputLinearY_{0}", i);
                string minXVisualName = string.Format("X {0}", i);
                string minYVisualName = string.Format("Y {0}", i);

                // Unlike the output points, input points get no minimum or maximum, so any float
                // value is accepted.
                model.AddFloatParameter(minXId, ExtensionBase.C(minXVisualName), 0, ExtensionBase.C("mV"));
                model.AddFloatParameter(minYId, ExtensionBase.C(minYVisualName), 0, ExtensionBase.C("°C"));
            }
            // Limited to 0 to 60, the same as the output table's record count.
            var intNumberInRecordsPar = model.AddIntParameter(ParameterIds.InputTableNumbOfRecordsId, ExtensionBase.T(ParameterIds.InputTableNumbOfRecordsId), 0, ExtensionBase.C(string.Empty), true);
            intNumberInRecordsPar.MaximumValue = 60;
            intNumberInRecordsPar.MinimumValue = 0;

            model.AddIntParameter(ParameterIds.InputTableMaxRecordsId, ExtensionBase.T(ParameterIds.InputTableMaxRecordsId), 0, ExtensionBase.C(string.Empty));
            model.AddIntParameter(ParameterIds.InputTableMinRecordsId, ExtensionBase.T(ParameterIds.InputTableMinRecordsId), 0, ExtensionBase.C(string.Empty));

            // Same hidden flag layout as the output table, built from the input table's base ids.
            for (int i = 0; i < 8; i++)
            {
                string infoStatusId = ParameterIds.InputTableInfoStatusId + string.Format("{0}", i);
                string statusId = ParameterIds.InputTableStatusId + string.Format("{0}", i);

                model.AddBoolParameter(infoStatusId, ExtensionBase.T(infoStatusId), false, ExtensionBase.C(string.Empty)).Visible = false;
                model.AddBoolParameter(statusId, ExtensionBase.T(statusId), false, ExtensionBase.C(string.Empty)).Visible = false;
            }
        }

        /// <summary>
        /// Adds the sensor configuration parameters. IsExternalSensor is passed as the trailing
        /// argument of nearly every add call, and isMpt910 only selects which CJC entry lists are
        /// used.
        /// </summary>
        public static void SetupMptParametersInternalExternalSensor(this MmSoftware.DtmManager.Parameter.OfflineParameterModel model, bool IsExternalSensor, bool isMpt910 = false)
        {
            // Each of these enumerations defaults to its first entry, except the input name
            // further down.
            model.AddEnumParameter(ParameterIds.InputRangesId, ExtensionBase.T(ParameterIds.InputRangesId), ParametersEnumeration.InputRangesEntries, ParametersEnumeration.InputRangesEntries[0], ExtensionBase.C(string.Empty), IsExternalSensor);
            model.AddEnumParameter(ParameterIds.SensorConnectionsId, ExtensionBase.T(ParameterIds.SensorConnectionsId), ParametersEnumeration.SensorConnectionsEntries, ParametersEnumeration.SensorConnectionsEntries[0], ExtensionBase.C(string.Empty), IsExternalSensor);
            model.AddEnumParameter(ParameterIds.SensorTypesId, ExtensionBase.T(ParameterIds.SensorTypesId), ParametersEnumeration.SensorTypesEntries, ParametersEnumeration.SensorTypesEntries[0], ExtensionBase.C(string.Empty), IsExternalSensor);
            model.AddEnumParameter(ParameterIds.MeasureTypeCodesId, ExtensionBase.T(ParameterIds.MeasureTypeCodesId), ParametersEnumeration.MeasureTypeEntries, ParametersEnumeration.MeasureTypeEntries[0], ExtensionBase.C(string.Empty), IsExternalSensor);
            // Both branches register the same two ids, CJCTypesId and CJCTypesVirtualId, so the
            // rest of the code sees one set of parameters whichever list is chosen.
            if (isMpt910)
            {
                model.AddEnumParameter(ParameterIds.CJCTypesId, ExtensionBase.T(ParameterIds.CJCTypesId), ParametersEnumeration.CJCTypesMpt910Entries, ParametersEnumeration.CJCTypesMpt910Entries[0], ExtensionBase.C(string.Empty), IsExternalSensor);
                model.AddEnumParameter(ParameterIds.CJCTypesVirtualId, ExtensionBase.T(ParameterIds.CJCTypesVirtualId), ParametersEnumeration.MyCJCTypesMpt910Entries, ParametersEnumeration.MyCJCTypesMpt910Entries[0], ExtensionBase.C(string.Empty), IsExternalSensor);
            }
            else
            {
                model.AddEnumParameter(ParameterIds.CJCTypesId, ExtensionBase.T(ParameterIds.CJCTypesId), ParametersEnumeration.CJCTypesEntries, ParametersEnumeration.CJCTypesEntries[0], ExtensionBase.C(string.Empty), IsExternalSensor);
                model.AddEnumParameter(ParameterIds.CJCTypesVirtualId, ExtensionBase.T(ParameterIds.CJCTypesVirtualId), ParametersEnumeration.MyCJCTypesEntries, ParametersEnumeration.MyCJCTypesEntries[0], ExtensionBase.C(string.Empty), IsExternalSensor);
            }
            // Input name defaults to entry index 1 rather than 0.
            model.AddEnumParameter(ParameterIds.InputNamesId, ExtensionBase.T(ParameterIds.InputNamesId), ParametersEnumeration.InputNamesEntries, ParametersEnumeration.InputNamesEntries[1], ExtensionBase.C(string.Empty), IsExternalSensor);
            // Links input range (source) to input name (target), with property id 17 on both
            // sides. When the range changes, UpdateRangeName is called and picks the name. That
            // callback reads the source from the first referencing parameter, so the range must be
            // the only or first source.
            model.AddReferenceRule(ParameterIds.InputRangesId, 17, ParameterIds.InputNamesId, 17, UpdateRangeName, null);
            model.AddEnumParameter(ParameterIds.ExternalCJCUnitId, ExtensionBase.T(ParameterIds.ExternalCJCUnitId), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], ExtensionBase.C(string.Empty), IsExternalSensor);
            model.AddFloatParameter(ParameterIds.ExternalCJCValueId, ExtensionBase.T(ParameterIds.ExternalCJCValueId), 0, ExtensionBase.C(string.Empty), IsExternalSensor);
            model.AddEnumParameter(ParameterIds.BiasUnitId, ExtensionBase.T(ParameterIds.BiasUnitId), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], ExtensionBase.C(string.Empty), IsExternalSensor);
            model.AddFloatParameter(ParameterIds.BiasChan0Id, ExtensionBase.T(ParameterIds.BiasChan0Id), 0, ExtensionBase.C(string.Empty), IsExternalSensor);
            model.AddFloatParameter(ParameterIds.BiasChan1Id, ExtensionBase.T(ParameterIds.BiasChan1Id), 0, ExtensionBase.C(string.Empty), IsExternalSensor);
            // Unlike the parameters around it, this unit is added without the IsExternalSensor
            // argument, so it takes the method's default for that argument.
            model.AddEnumParameter(ParameterIds.WireResCompUnitId, ExtensionBase.T(ParameterIds.WireResCompUnitId), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], ExtensionBase.C(string.Empty));
            model.AddFloatParameter(ParameterIds.WireResComp0Id, ExtensionBase.T(ParameterIds.WireResComp0Id), 0, ExtensionBase.C(string.Empty), IsExternalSensor);
            model.AddFloatParameter(ParameterIds.WireResComp1Id, ExtensionBase.T(ParameterIds.WireResComp1Id), 0, ExtensionBase.C(string.Empty), IsExternalSensor);
        }
        /// <summary>
        /// Callback for the reference rule registered above. It sets the target enumeration to the
        /// entry with value 0 or value 1, depending on the selected source entry.
        /// </summary>
        private static void UpdateRangeName(PropertyChangedInfo propertyChangedInfo, IList<IParameter> referencingParameters, IParameter targetParameter, ushort targetPropertyId, object state)
        {
            // The first referencing parameter is the input range enumeration from the rule, so its
            // selected entry is the current range.
            EnumerationEntry enumerationValue = (referencingParameters[0] as EnumerationOfflineParameter).SelectedEntry;
            // A selected range value of -128 or -127 selects the name entry with value 0. Any
            // other range value selects the entry with value 1. For example, a range value of 3
            // sets the input name to the entry whose value is 1.
            if (enumerationValue.Value == -128 || enumerationValue.Value == -127)
            {
                (targetParameter as EnumerationOfflineParameter).Value = (targetParameter as EnumerationOfflineParameter).Entries.FirstOrDefault(item => item.Value == 0).Value;
            }
            else
            {
                (targetParameter as EnumerationOfflineParameter).Value = (targetParameter as EnumerationOfflineParameter).Entries.FirstOrDefault(item => item.Value == 1).Value;
            }
        }
    }
}
