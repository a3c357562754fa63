/*
 * Registers a device model's MPT-specific parameters on an OnlineParameterModel through two
 * extension methods, and holds the string ids they are registered under.
 * SetupMptSpecificParameters adds working-temperature limits, the current and alarm-mode settings,
 * thirteen alarm-config flags and per-input trim points. It decides whether the alarm-related
 * entries are read-only and mapped by checking the device name for "SAFETY".
 * SetupMptParametersInternalExternalSensor adds the sensor, cold-junction, bias and
 * wire-compensation parameters, marking them mapped only for an external sensor and choosing a
 * separate CJC list for the MPT910 variant. Temperature, trim, CJC, bias and wire-compensation
 * floats are each paired with a unit enum and then tied to it by a reference rule carrying
 * ExtensionBase.UpdateUnit.
 */
using CyraRel.HartUniversal.Dtm;
using MmSoftware.DtmManager.Parameter;
using MmSoftware.DtmManager.Parameter.Rules;
using System;
using System.Linq;

namespace CyraRel.MptSpecific.Dtm
{
    /// <summary>
    /// Holds no fields of its own, so each setup call only adds entries to the model it is given.
    /// The two methods are independent, and a caller that wants both parameter sets must call both.
    /// </summary>
    public static class OnlineParameterModelExtensions
    {
        /// <summary>
        /// Every enum default is taken as element 0 of its entries collection, so each such
        /// collection must be non-empty when this runs. The default deviceName of "" counts as a
        /// non-SAFETY device. A null deviceName throws NullReferenceException at the Contains call
        /// before anything is added. For example, "MPT-SAFETY" sets safetyControl to false, and
        /// "MPT-Safety" sets it to true.
        /// </summary>
        public static void SetupMptSpecificParameters(this OnlineParameterModel model, string deviceName = "")
        {
            // string.Contains(string) is an ordinal, case-sensitive match, so only the exact
            // uppercase "SAFETY" anywhere in the name flips the flag. The flag is the negation of
            // that match. It is true for ordinary devices and for the empty default, and false
            // only for names that contain the marker.
            bool safetyControl = !deviceName.Contains("SAFETY");

            // Тип единиц измерения температуры
            model.AddEnumParameter(ParameterIds.MinWorkTemperatureUnitId,
                ExtensionBase.T("Enum_Parameter"),
                UnitsEnumeration.Entries,
                UnitsEnumeration.Entries[0],
                ExtensionBase.C(String.Empty),
                isReadOnly: false, isVisible: true, hasBeenMapped: false,
                isSignificant: true,
                mappable: false);

            // Минимальная температура рабочего диапазона
            model.AddFloatParameter(ParameterIds.MinWorkTemperatureId,
                ExtensionBase.T(ParameterIds.MinWorkTemperatureId),
                0,
                ExtensionBase.C(String.Empty),
                isReadOnly: false, isVisible: true, hasBeenMapped: true,
                isSignificant: true,
                mappable: false);

            // Links the unit enum, used with the read access mode, to the float value, used with
            // onlyLiveUpdated. It passes ExtensionBase.UpdateUnit as the handler and the unit id
            // as its argument. Both parameters it names are already added by this point. The unit
            // starts at UnitsEnumeration.Entries[0] and the value at 0.
            model.AddReferenceRule(ParameterIds.MinWorkTemperatureUnitId, (ushort)ParameterAccessMode.read, ParameterIds.MinWorkTemperatureId, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.MinWorkTemperatureUnitId);


            // Тип единицы измерения температуры
            model.AddEnumParameter(ParameterIds.MaxWorkTemperatureUnitId,
                ExtensionBase.T("Enum_Parameter"),
                UnitsEnumeration.Entries,
                UnitsEnumeration.Entries[0],
                ExtensionBase.C(String.Empty),
                isReadOnly: false, isVisible: true, hasBeenMapped: false,
                isSignificant: true,
                mappable: false);

            // Максимальная температура рабочего диапазона
            model.AddFloatParameter(ParameterIds.MaxWorkTemperatureId,
                ExtensionBase.T(ParameterIds.MaxWorkTemperatureId),
                0,
                ExtensionBase.C(String.Empty),
                isReadOnly: false, isVisible: true, hasBeenMapped: false,
                isSignificant: true,
                mappable: false);

            // Same wiring as the minimum limit, but on the Max ids. The unit enum and the value
            // each take their own id, so the two limits can carry different units. The handler and
            // argument pattern match the minimum limit's.
            model.AddReferenceRule(ParameterIds.MaxWorkTemperatureUnitId, (ushort)ParameterAccessMode.read, ParameterIds.MaxWorkTemperatureId, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.MaxWorkTemperatureUnitId);

            ///////////////////////////////////// Параметр для барьеров ///////////////////////////////
            model.AddEnumParameter(ParameterIds.IModeId,
                ExtensionBase.T(ParameterIds.IModeId),
                ParametersEnumeration.IModeEntries,
                ParametersEnumeration.IModeEntries[0],
                ExtensionBase.C(String.Empty),
                isReadOnly: safetyControl, isVisible: true, hasBeenMapped: safetyControl,
                isSignificant: true,
                mappable: false);

          // Follows the same safety-model gating as IMode. When safetyControl is true, isReadOnly
          // and hasBeenMapped are both true, and both become false on a SAFETY device.
          model.AddEnumParameter(ParameterIds.CustomAlarmModeId,
            ExtensionBase.T(ParameterIds.CustomAlarmModeId),
            ParametersEnumeration.CustomAlarmModeEntries,
            ParametersEnumeration.CustomAlarmModeEntries[0],
            ExtensionBase.C(String.Empty),
            isReadOnly: safetyControl, isVisible: true, hasBeenMapped: safetyControl,
            isSignificant: true,
            mappable: false);

          // The custom alarm current is a float that defaults to 0. Unlike the temperature floats,
          // it gets no unit enum and no reference rule. It shares the same safetyControl gating as
          // IMode and CustomAlarmMode.
          model.AddFloatParameter(ParameterIds.CustomAlarmCurrentId,
            ExtensionBase.T(ParameterIds.CustomAlarmCurrentId),
            0,
            ExtensionBase.C(String.Empty),
            isReadOnly: safetyControl, isVisible: true, hasBeenMapped: safetyControl,
            isSignificant: true,
            mappable: false);
            //////////////////////////////////   MPT Status Alarm  Config  /////////////////////
          model.AddBoolParameter(ParameterIds.MptAlarmConfig1Id,
            ExtensionBase.T(ParameterIds.MptAlarmConfig1Id),
            false,
            ExtensionBase.C(String.Empty),
            isReadOnly: safetyControl, isVisible: true, hasBeenMapped: safetyControl,
            isSignificant: false,
            mappable: false);
          // This is one of thirteen MptAlarmConfig flags registered the same way, differing only
          // in id: default false, visible, and gated by safetyControl. Unlike IMode and the custom
          // alarm settings, they are registered with isSignificant false.
          model.AddBoolParameter(ParameterIds.MptAlarmConfig2Id,
            ExtensionBase.T(ParameterIds.MptAlarmConfig2Id),
            false,
            ExtensionBase.C(String.Empty),
            isReadOnly: safetyControl, isVisible: true, hasBeenMapped: safetyControl,
            isSignificant: false,
            mappable: false);
          model.AddBoolParameter(ParameterIds.MptAlarmConfig3Id,
            ExtensionBase.T(ParameterIds.MptAlarmConfig3Id),
            false,
            ExtensionBase.C(String.Empty),
            isReadOnly: safetyControl, isVisible: true, hasBeenMapped: safetyControl,
            isSignificant: false,
            mappable: false);
          model.AddBoolParameter(ParameterIds.MptAlarmConfig4Id,
            ExtensionBase.T(ParameterIds.MptAlarmConfig4Id),
            false,
            ExtensionBase.C(String.Empty),
            isReadOnly: safetyControl, isVisible: true, hasBeenMapped: safetyControl,
            isSignificant: false,
            mappable: false);
          model.AddBoolParameter(ParameterIds.MptAlarmConfig5Id,
            ExtensionBase.T(ParameterIds.MptAlarmConfig5Id),
            false,
            ExtensionBase.C(String.Empty),
            isReadOnly: safetyControl, isVisible: true, hasBeenMapped: safetyControl,
            isSignificant: false,
            mappable: false);
          model.AddBoolParameter(ParameterIds.MptAlarmConfig6Id,
            ExtensionBase.T(ParameterIds.MptAlarmConfig6Id),
            false,
            ExtensionBase.C(String.Empty),
            isReadOnly: safetyControl, isVisible: true, hasBeenMapped: safetyControl,
            isSignificant: false,
            mappable: false);
          model.AddBoolParameter(ParameterIds.MptAlarmConfig7Id,
            ExtensionBase.T(ParameterIds.MptAlarmConfig7Id),
            false,
            ExtensionBase.C(String.Empty),
            isReadOnly: safetyControl, isVisible: true, hasBeenMapped: safetyControl,
            isSignificant: false,
            mappable: false);
          model.AddBoolParameter(ParameterIds.MptAlarmConfig8Id,
            ExtensionBase.T(ParameterIds.MptAlarmConfig8Id),
            false,
            ExtensionBase.C(String.Empty),
            isReadOnly: safetyControl, isVisible: true, hasBeenMapped: safetyControl,
            isSignificant: false,
            mappable: false);
          model.AddBoolParameter(ParameterIds.MptAlarmConfig9Id,
            ExtensionBase.T(ParameterIds.MptAlarmConfig9Id),
            false,
            ExtensionBase.C(String.Empty),
            isReadOnly: safetyControl, isVisible: true, hasBeenMapped: safetyControl,
            isSignificant: false,
            mappable: false);
          model.AddBoolParameter(ParameterIds.MptAlarmConfig10Id,
            ExtensionBase.T(ParameterIds.MptAlarmConfig10Id),
            false,
            ExtensionBase.C(String.Empty),
            isReadOnly: safetyControl, isVisible: true, hasBeenMapped: safetyControl,
            isSignificant: false,
            mappable: false);
            model.AddBoolParameter(ParameterIds.MptAlarmConfig11Id,
              ExtensionBase.T(ParameterIds.MptAlarmConfig11Id),
              false,
              ExtensionBase.C(String.Empty),
              isReadOnly: safetyControl, isVisible: true, hasBeenMapped: safetyControl,
              isSignificant: false,
              mappable: false);
            model.AddBoolParameter(ParameterIds.MptAlarmConfig12Id,
              ExtensionBase.T(ParameterIds.MptAlarmConfig12Id),
              false,
              ExtensionBase.C(String.Empty),
              isReadOnly: safetyControl, isVisible: true, hasBeenMapped: safetyControl,
              isSignificant: false,
              mappable: false);
            // Last of the thirteen flags. Adding another one takes a new id in ParameterIds as
            // well as another call here, because each flag is named explicitly rather than
            // generated in a loop.
            model.AddBoolParameter(ParameterIds.MptAlarmConfig13Id,
              ExtensionBase.T(ParameterIds.MptAlarmConfig13Id),
              false,
              ExtensionBase.C(String.Empty),
              isReadOnly: safetyControl, isVisible: true, hasBeenMapped: safetyControl,
              isSignificant: false,
              mappable: false);
            /////////////////////////////   Sensor Trim Point  /////////////////////////////////////
            model.AddFloatParameter(ParameterIds.SensorLowerTrimPointInput1Id,
               ExtensionBase.T(ParameterIds.SensorLowerTrimPointId),
               0,
               ExtensionBase.C(String.Empty),
               isReadOnly: false, isVisible: false, hasBeenMapped: true,
               isSignificant: false,
               mappable: false);
            // For each trim point, the float is added first and its unit enum second. Both are
            // invisible, mapped and not significant, so they stay out of the visible parameter
            // list. Like the temperature units, the enum passes the literal "Enum_Parameter" to T
            // instead of its own id.
            model.AddEnumParameter(ParameterIds.SensorLowerTrimPointUnitInput1Id,
               ExtensionBase.T("Enum_Parameter"),
               UnitsEnumeration.Entries,
               UnitsEnumeration.Entries[0],
               ExtensionBase.C(String.Empty),
               isReadOnly: false, isVisible: false, hasBeenMapped: true,
               isSignificant: false,
               mappable: false);
            // Registered after both the float and its unit enum exist. It uses the same read /
            // onlyLiveUpdated / UpdateUnit arrangement as the temperature limits, with the Input1
            // lower-trim ids.
            model.AddReferenceRule(ParameterIds.SensorLowerTrimPointUnitInput1Id, (ushort)ParameterAccessMode.read, ParameterIds.SensorLowerTrimPointInput1Id, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.SensorLowerTrimPointUnitInput1Id);

            // The label argument is the shared SensorUpperTrimPointId, not the Input1 id. Input1
            // and Input2 therefore pass identical label keys and differ only in the ids they are
            // registered under.
            model.AddFloatParameter(ParameterIds.SensorUpperTrimPointInput1Id,
               ExtensionBase.T(ParameterIds.SensorUpperTrimPointId),
               0,
               ExtensionBase.C(String.Empty),
               isReadOnly: false, isVisible: false, hasBeenMapped: true,
               isSignificant: false,
               mappable: false);
            // Unit enum for the input 1 upper trim point. Its flags match the lower trim's unit:
            // invisible, mapped, not significant.
            model.AddEnumParameter(ParameterIds.SensorUpperTrimPointUnitInput1Id,
               ExtensionBase.T("Enum_Parameter"),
               UnitsEnumeration.Entries,
               UnitsEnumeration.Entries[0],
               ExtensionBase.C(String.Empty),
               isReadOnly: false, isVisible: false, hasBeenMapped: true,
               isSignificant: false,
               mappable: false);
            // Ties the input 1 upper trim unit to its value, mirroring the lower-trim rule above.
            model.AddReferenceRule(ParameterIds.SensorUpperTrimPointUnitInput1Id, (ushort)ParameterAccessMode.read, ParameterIds.SensorUpperTrimPointInput1Id, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.SensorUpperTrimPointUnitInput1Id);

            // Input 2 repeats the input 1 block with the Input2 ids. The label still comes from
            // SensorLowerTrimPointId.
            model.AddFloatParameter(ParameterIds.SensorLowerTrimPointInput2Id,
               ExtensionBase.T(ParameterIds.SensorLowerTrimPointId),
               0,
               ExtensionBase.C(String.Empty),
               isReadOnly: false, isVisible: false, hasBeenMapped: true,
               isSignificant: false,
               mappable: false);
            // Unit enum for the input 2 lower trim point. It defaults to
            // UnitsEnumeration.Entries[0], as every unit enum in this file does.
            model.AddEnumParameter(ParameterIds.SensorLowerTrimPointUnitInput2Id,
               ExtensionBase.T("Enum_Parameter"),
               UnitsEnumeration.Entries,
               UnitsEnumeration.Entries[0],
               ExtensionBase.C(String.Empty),
               isReadOnly: false, isVisible: false, hasBeenMapped: true,
               isSignificant: false,
               mappable: false);
            // Reference rule for the input 2 lower trim pair. Its source and its argument are both
            // the Input2 unit id.
            model.AddReferenceRule(ParameterIds.SensorLowerTrimPointUnitInput2Id, (ushort)ParameterAccessMode.read, ParameterIds.SensorLowerTrimPointInput2Id, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.SensorLowerTrimPointUnitInput2Id);

            // Input 2 upper trim value. It defaults to 0 and is labelled from the shared
            // upper-trim id.
            model.AddFloatParameter(ParameterIds.SensorUpperTrimPointInput2Id,
               ExtensionBase.T(ParameterIds.SensorUpperTrimPointId),
               0,
               ExtensionBase.C(String.Empty),
               isReadOnly: false, isVisible: false, hasBeenMapped: true,
               isSignificant: false,
               mappable: false);
            // Unit enum for the input 2 upper trim point, registered after its value.
            model.AddEnumParameter(ParameterIds.SensorUpperTrimPointUnitInput2Id,
               ExtensionBase.T("Enum_Parameter"),
               UnitsEnumeration.Entries,
               UnitsEnumeration.Entries[0],
               ExtensionBase.C(String.Empty),
               isReadOnly: false, isVisible: false, hasBeenMapped: true,
               isSignificant: false,
               mappable: false);
            // Final rule of this method, completing four unit/value pairs for trim points: lower
            // and upper on each of two inputs.
            model.AddReferenceRule(ParameterIds.SensorUpperTrimPointUnitInput2Id, (ushort)ParameterAccessMode.read, ParameterIds.SensorUpperTrimPointInput2Id, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.SensorUpperTrimPointUnitInput2Id);
        }


    /// <summary>
    /// IsExternalSensor is passed as hasBeenMapped to every parameter added here and affects
    /// nothing else. isMpt910 only chooses which CJC type list is used. Every parameter is editable
    /// and visible except CJCTypes, which is read-only in both branches. For example, with
    /// IsExternalSensor false and isMpt910 true, CJCTypes takes CJCTypesMpt910Entries[0] as its
    /// default, and every parameter here is added with hasBeenMapped false.
    /// </summary>
    public static void SetupMptParametersInternalExternalSensor(this OnlineParameterModel model, bool IsExternalSensor, bool isMpt910 = false)
    {
      
      // Database Diagnostic
      // Диапазоны входного сопротивления
      model.AddEnumParameter(ParameterIds.InputRangesId,
                                                ExtensionBase.T(ParameterIds.InputRangesId),
                                                ParametersEnumeration.InputRangesEntries,
                                                ParametersEnumeration.InputRangesEntries[0],
                                                ExtensionBase.C(String.Empty),
                                                isReadOnly: false, isVisible: true, hasBeenMapped: IsExternalSensor,
                                                isSignificant: true,
                                                mappable: false);
      //  Database Configuration
            
      // CJC Type
      if (isMpt910)
        {
        // Both branches register under the same CJCTypesId, so anything that later refers to the
        // id sees one CJCTypes parameter whichever list was used. The MPT910 list must be
        // non-empty because its element 0 is the default.
        model.AddEnumParameter(ParameterIds.CJCTypesId,
                                                  ExtensionBase.T(ParameterIds.CJCTypesId),
                                                  ParametersEnumeration.CJCTypesMpt910Entries,
                                                  ParametersEnumeration.CJCTypesMpt910Entries[0],
                                                  ExtensionBase.C(String.Empty),
                                                  isReadOnly: true, isVisible: true, hasBeenMapped: IsExternalSensor,
                                                  isSignificant: true,
                                                  mappable: false);
        }
        else
        {
        // Non-MPT910 branch. It is identical to the branch above except for the entries
        // collection.
        model.AddEnumParameter(ParameterIds.CJCTypesId,
                                                  ExtensionBase.T(ParameterIds.CJCTypesId),
                                                  ParametersEnumeration.CJCTypesEntries,
                                                  ParametersEnumeration.CJCTypesEntries[0],
                                                  ExtensionBase.C(String.Empty),
                                                  isReadOnly: true, isVisible: true, hasBeenMapped: IsExternalSensor,
                                                  isSignificant: true,
                                                  mappable: false);
        }
      // Sensor Connections
      model.AddEnumParameter(ParameterIds.SensorConnectionsId,
                                                ExtensionBase.T(ParameterIds.SensorConnectionsId),
                                                ParametersEnumeration.SensorConnectionsEntries,
                                                ParametersEnumeration.SensorConnectionsEntries[0],
                                                ExtensionBase.C(String.Empty),
                                                isReadOnly: false, isVisible: true, hasBeenMapped: IsExternalSensor,
                                                isSignificant: true,
                                                mappable: false);
      // Sensor Type
      model.AddEnumParameter(ParameterIds.SensorTypesId,
                                                ExtensionBase.T(ParameterIds.SensorTypesId),
                                                ParametersEnumeration.SensorTypesEntries,
                                                ParametersEnumeration.SensorTypesEntries[0],
                                                ExtensionBase.C(String.Empty),
                                                 isReadOnly: false, isVisible: true, hasBeenMapped: IsExternalSensor,
                                                 isSignificant: true,
                                                 mappable: false);
      // Measure Types
      model.AddEnumParameter(ParameterIds.MeasureTypeCodesId,
                                                ExtensionBase.T(ParameterIds.MeasureTypeCodesId),
                                                ParametersEnumeration.MeasureTypeEntries,
                                                ParametersEnumeration.MeasureTypeEntries[0],
                                                ExtensionBase.C(String.Empty),
                                                 isReadOnly: false, isVisible: true, hasBeenMapped: IsExternalSensor,
                                                 isSignificant: true,
                                                 mappable: false);

      // Единица измерения CJC канала
      model.AddEnumParameter(ParameterIds.ExternalCJCUnitId,
                                                ExtensionBase.T(ParameterIds.ExternalCJCUnitId),
                                                UnitsEnumeration.Entries,
                                                UnitsEnumeration.Entries[0],
                                                ExtensionBase.C(String.Empty),
                                                isReadOnly: false, isVisible: true, hasBeenMapped: IsExternalSensor,
                                                isSignificant: true,
                                                mappable: false);

      // The value is paired with the ExternalCJCUnit enum added just before it. Like every entry
      // here, it is mapped only when IsExternalSensor is true.
      model.AddFloatParameter(ParameterIds.ExternalCJCValueId,
                                            ExtensionBase.T(ParameterIds.ExternalCJCValueId),
                                            0,
                                            ExtensionBase.C(String.Empty),
                                            isReadOnly: false, isVisible: true, hasBeenMapped: IsExternalSensor,
                                            isSignificant: true,
                                            mappable: false);
      // Links the CJC unit, used with read, to the CJC value, used with onlyLiveUpdated. It uses
      // the same UpdateUnit handler and unit-id argument as the other unit rules.
      model.AddReferenceRule(ParameterIds.ExternalCJCUnitId, (ushort)ParameterAccessMode.read, ParameterIds.ExternalCJCValueId, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.ExternalCJCUnitId);

      // Диагностика каналов
      // Единица измерения смещения
      model.AddEnumParameter(ParameterIds.BiasUnitId,
                                                ExtensionBase.T(ParameterIds.BiasUnitId),
                                                UnitsEnumeration.Entries,
                                                UnitsEnumeration.Entries[0],
                                                ExtensionBase.C(String.Empty),
                                                isReadOnly: false, isVisible: true, hasBeenMapped: IsExternalSensor,
                                                isSignificant: true,
                                                mappable: false);


      // Bias for channel 0. Its unit comes from the single BiasUnit enum added above, which
      // channel 1 also uses.
      model.AddFloatParameter(ParameterIds.BiasChan0Id,
                                              ExtensionBase.T(ParameterIds.BiasChan0Id),
                                              0,
                                              ExtensionBase.C(String.Empty),
                                              isReadOnly: false, isVisible: true, hasBeenMapped: IsExternalSensor,
                                              isSignificant: true,
                                              mappable: false);
      // BiasUnit is the source of this rule and of the one for channel 1. One unit selection
      // therefore drives both bias values instead of each channel having its own unit.
      model.AddReferenceRule(ParameterIds.BiasUnitId, (ushort)ParameterAccessMode.read, ParameterIds.BiasChan0Id, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.BiasUnitId);

      // Bias for channel 1. It is registered with the same flags as channel 0.
      model.AddFloatParameter(ParameterIds.BiasChan1Id,
                                              ExtensionBase.T(ParameterIds.BiasChan1Id),
                                              0,
                                              ExtensionBase.C(String.Empty),
                                              isReadOnly: false, isVisible: true, hasBeenMapped: IsExternalSensor,
                                              isSignificant: true,
                                              mappable: false);
      // Second rule from BiasUnit, this time targeting BiasChan1.
      model.AddReferenceRule(ParameterIds.BiasUnitId, (ushort)ParameterAccessMode.read, ParameterIds.BiasChan1Id, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.BiasUnitId);

      // Единица измерения компенсации сопротивления проводов
      model.AddEnumParameter(ParameterIds.WireResCompUnitId,
                                                ExtensionBase.T(ParameterIds.WireResCompUnitId),
                                                UnitsEnumeration.Entries,
                                                UnitsEnumeration.Entries[0],
                                                ExtensionBase.C(String.Empty),
                                                isReadOnly: false, isVisible: true, hasBeenMapped: IsExternalSensor,
                                                isSignificant: true,
                                                mappable: false);

      // Wire-resistance compensation for channel 0, sharing the WireResCompUnit enum with channel
      // 1.
      model.AddFloatParameter(ParameterIds.WireResComp0Id,
                                              ExtensionBase.T(ParameterIds.WireResComp0Id),
                                              0,
                                              ExtensionBase.C(String.Empty),
                                              isReadOnly: false, isVisible: true, hasBeenMapped: IsExternalSensor,
                                              isSignificant: true,
                                              mappable: false);
      // First of two rules sourced from WireResCompUnit.
      model.AddReferenceRule(ParameterIds.WireResCompUnitId, (ushort)ParameterAccessMode.read, ParameterIds.WireResComp0Id, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.WireResCompUnitId);
      

      // Wire-resistance compensation for channel 1. It defaults to 0 like every float in this
      // file.
      model.AddFloatParameter(ParameterIds.WireResComp1Id,
                                              ExtensionBase.T(ParameterIds.WireResComp1Id),
                                              0,
                                              ExtensionBase.C(String.Empty),
                                              isReadOnly: false, isVisible: true, hasBeenMapped: IsExternalSensor,
                                              isSignificant: true,
                                              mappable: false);
      // Second rule sourced from WireResCompUnit. It completes three shared-unit groups in this
      // method: CJC with one value, and bias and wire compensation with two channels each.
      model.AddReferenceRule(ParameterIds.WireResCompUnitId, (ushort)ParameterAccessMode.read, ParameterIds.WireResComp1Id, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.WireResCompUnitId);
    }

  }
    /// <summary>
    /// The ids are public static fields, not const or readonly. Assigning one at runtime changes
    /// the string that every setup called afterwards registers or links under.
    /// </summary>
    public static class ParameterIds
    {
        /// <summary>
        /// Each id's value is its field name without the trailing "Id". For example, UndoTypeId is
        /// "UndoType" and MptAlarmConfig10Id is "MptAlarmConfig10".
        /// </summary>
        public static string UndoTypeId = "UndoType";

        /// <summary>
        /// Ids for the maximum working-temperature unit and value. Both the enum and the reference
        /// rule use the unit id.
        /// </summary>
        public static string MaxWorkTemperatureUnitId = "MaxWorkTemperatureUnit";
        public static string MaxWorkTemperatureId = "MaxWorkTemperature";

        /// <summary>
        /// Ids for the minimum working-temperature unit and value, mirroring the maximum pair.
        /// </summary>
        public static string MinWorkTemperatureUnitId = "MinWorkTemperatureUnit";
        public static string MinWorkTemperatureId = "MinWorkTemperature";

        /// <summary>
        /// Ids for the sensor configuration parameters. The second setup method registers
        /// InputRanges, SensorConnections, CJCTypes, SensorTypes and MeasureTypeCodes under these
        /// ids.
        /// </summary>
        public static string InputRangesId = "InputRanges";
        public static string SensorConnectionsId = "SensorConnections";
        public static string CJCTypesId = "CJCTypes";
        public static string SensorTypesId = "SensorTypes";
        public static string MeasureTypeCodesId = "MeasureTypeCodes";
        public static string InputNamesId = "InputNames";
        public static string CJCTypesVirtualId = "CJCTypesVirtual";

        /// <summary>
        /// Id pair for the external cold-junction unit and value, linked by one reference rule.
        /// </summary>
        public static string ExternalCJCUnitId = "ExternalCJCUnit";
        public static string ExternalCJCValueId = "ExternalCJCValue";

        /// <summary>
        /// One unit id and two channel value ids. The unit id is the source of both bias rules.
        /// </summary>
        public static string BiasUnitId = "BiasUnit";
        public static string BiasChan0Id = "BiasChan0";
        public static string BiasChan1Id = "BiasChan1";

        /// <summary>
        /// Same one-unit, two-channel layout as the bias ids, used for wire-resistance
        /// compensation.
        /// </summary>
        public static string WireResCompUnitId = "WireResCompUnit";
        public static string WireResComp0Id = "WireResComp0";
        public static string WireResComp1Id = "WireResComp1";

        /// <summary>
        /// Ids for IMode, CustomAlarmCurrent and CustomAlarmMode, each of which is read-only and
        /// mapped unless the device name contains "SAFETY".
        /// </summary>
        public static string IModeId = "IMode";
        public static string CustomAlarmCurrentId = "CustomAlarmCurrent";
        public static string CustomAlarmModeId = "CustomAlarmMode";

        /// <summary>
        /// The thirteen alarm-config ids are numbered 1 to 13. Each one is registered as a bool by
        /// SetupMptSpecificParameters.
        /// </summary>
        public static string MptAlarmConfig1Id = "MptAlarmConfig1";
        public static string MptAlarmConfig2Id = "MptAlarmConfig2";
        public static string MptAlarmConfig3Id = "MptAlarmConfig3";
        public static string MptAlarmConfig4Id = "MptAlarmConfig4";
        public static string MptAlarmConfig5Id = "MptAlarmConfig5";
        public static string MptAlarmConfig6Id = "MptAlarmConfig6";
        public static string MptAlarmConfig7Id = "MptAlarmConfig7";
        public static string MptAlarmConfig8Id = "MptAlarmConfig8";
        public static string MptAlarmConfig9Id = "MptAlarmConfig9";
        public static string MptAlarmConfig10Id = "MptAlarmConfig10";
        public static string MptAlarmConfig11Id = "MptAlarmConfig11";
        public static string MptAlarmConfig12Id = "MptAlarmConfig12";
        public static string MptAlarmConfig13Id = "MptAlarmConfig13";

        /// <summary>
        /// The output, input and unprefixed table id groups each have the same five suffixes:
        /// NumbOfRecords, MaxRecords, MinRecords, InfoStatus and Status.
        /// </summary>
        public static string OutputTableNumbOfRecordsId = "OutputTableNumbOfRecords";
        public static string OutputTableMaxRecordsId = "OutputTableMaxRecords";
        public static string OutputTableMinRecordsId = "OutputTableMinRecords";
        public static string OutputTableInfoStatusId = "OutputTableInfoStatus";
        public static string OutputTableStatusId = "OutputTableStatus";

        /// <summary>
        /// Input-table group, with the same five suffixes as the output group.
        /// </summary>
        public static string InputTableNumbOfRecordsId = "InputTableNumbOfRecords";
        public static string InputTableMaxRecordsId = "InputTableMaxRecords";
        public static string InputTableMinRecordsId = "InputTableMinRecords";
        public static string InputTableInfoStatusId = "InputTableInfoStatus";
        public static string InputTableStatusId = "InputTableStatus";


        /// <summary>
        /// Unprefixed table group, with the same five suffixes again.
        /// </summary>
        public static string TableNumbOfRecordsId = "TableNumbOfRecords";
        public static string TableMaxRecordsId = "TableMaxRecords";
        public static string TableMinRecordsId = "TableMinRecords";
        public static string TableInfoStatusId = "TableInfoStatus";
        public static string TableStatusId = "TableStatus";


        /// <summary>
        /// Trim ids for input 1. The unit and value ids are separate, so each pair is registered as
        /// two parameters and joined by a rule.
        /// </summary>
        public static string SensorLowerTrimPointUnitInput1Id = "SensorLowerTrimPointUnitInput1";
        public static string SensorLowerTrimPointInput1Id = "SensorLowerTrimPointInput1";
        public static string SensorUpperTrimPointUnitInput1Id = "SensorUpperTrimPointUnitInput1";
        public static string SensorUpperTrimPointInput1Id = "SensorUpperTrimPointInput1";

        /// <summary>
        /// Trim ids for input 2, the same four-id layout as input 1.
        /// </summary>
        public static string SensorLowerTrimPointUnitInput2Id = "SensorLowerTrimPointUnitInput2";
        public static string SensorLowerTrimPointInput2Id = "SensorLowerTrimPointInput2";
        public static string SensorUpperTrimPointUnitInput2Id = "SensorUpperTrimPointUnitInput2";
        public static string SensorUpperTrimPointInput2Id = "SensorUpperTrimPointInput2";

        /// <summary>
        /// Within this file these two ids are passed only to ExtensionBase.T as label arguments.
        /// The trim parameters themselves are registered under the per-input ids above.
        /// </summary>
        public static string SensorLowerTrimPointId = "SensorLowerTrimPoint";
        public static string SensorUpperTrimPointId = "SensorUpperTrimPoint";
      

    }


}
