/*
 * Registers the device-specific parameter set on an OnlineParameterModel through one extension
 * method that calls the model's Add methods in a fixed sequence. Each parameter gets its id from
 * ParameterIds or a literal, a caption from ExtensionBase.T, a starting value and a unit text from
 * ExtensionBase.C. Enum parameters start at the first entry of their list. Each of the four
 * working-limit values is paired with a unit enum and a reference rule that ties the unit to the
 * value through ExtensionBase.UpdateUnit. A final loop adds ten parameters for each of eight
 * device-variable indexes.
 */
using CyraRel.HartUniversal.Dtm;
using MmSoftware.DtmManager.Parameter;
using MmSoftware.DtmManager.Parameter.Rules;
using MmSoftware.DtmManager.Parameter.Types;

namespace CyraRel.MspSpecific.Dtm
{
    /// <summary>
    /// Holds only the one extension method, so it is called as model.SetupMspSpecificParameters()
    /// on any OnlineParameterModel.
    /// </summary>
    public static class OnlineParameterModelExtensions
    {
        /// <summary>
        /// Each call adds the whole set in the order written below. Every enum default is read as
        /// element 0 of its list, so each list must hold at least one entry or the call throws when
        /// indexing it.
        /// </summary>
        public static void SetupMspSpecificParameters(this OnlineParameterModel model, string deviceName = "")
        {                            
            model.AddEnumParameter(ParameterIds.Dv0SubId, ExtensionBase.T(ParameterIds.Dv0SubId),
                ParametersEnumeration.Dv0SubEntires, ParametersEnumeration.Dv0SubEntires[0], ExtensionBase.C(string.Empty), 
                true, true, true, false, false);

            // CurrentRangeMode differs from Dv0Sub, CurrentAlarm and the six alarm configurations
            // only in its fourth flag, which is true here; those others all use true, true, true,
            // false, false.
            model.AddEnumParameter(ParameterIds.CurrentRangeModeId, ExtensionBase.T(ParameterIds.CurrentRangeModeId),
                ParametersEnumeration.CurrentRangeModeEntries, ParametersEnumeration.CurrentRangeModeEntries[0], ExtensionBase.C(string.Empty), 
                true, true, true, true, false);

            model.AddEnumParameter(ParameterIds.CurrentAlarmId, ExtensionBase.T(ParameterIds.CurrentAlarmId),
                ParametersEnumeration.CurrentAlarmEntries, ParametersEnumeration.CurrentAlarmEntries[0], ExtensionBase.C(string.Empty), 
                true, true, true, false, false);

            // The six alarm configuration parameters all draw from EnableDisableEntires, so each
            // offers the same choices and starts at that list's first entry.
            model.AddEnumParameter(ParameterIds.MspAlarmsConfig1Id, ExtensionBase.T(ParameterIds.MspAlarmsConfig1Id),
                ParametersEnumeration.EnableDisableEntires, ParametersEnumeration.EnableDisableEntires[0], ExtensionBase.C(string.Empty),
                true, true, true, false, false);

            model.AddEnumParameter(ParameterIds.MspAlarmsConfig2Id, ExtensionBase.T(ParameterIds.MspAlarmsConfig2Id),
                ParametersEnumeration.EnableDisableEntires, ParametersEnumeration.EnableDisableEntires[0], ExtensionBase.C(string.Empty),
                true, true, true, false, false);

            model.AddEnumParameter(ParameterIds.MspAlarmsConfig3Id, ExtensionBase.T(ParameterIds.MspAlarmsConfig3Id),
                ParametersEnumeration.EnableDisableEntires, ParametersEnumeration.EnableDisableEntires[0], ExtensionBase.C(string.Empty),
                true, true, true, false, false);

            model.AddEnumParameter(ParameterIds.MspAlarmsConfig4Id, ExtensionBase.T(ParameterIds.MspAlarmsConfig4Id),
                ParametersEnumeration.EnableDisableEntires, ParametersEnumeration.EnableDisableEntires[0], ExtensionBase.C(string.Empty),
                true, true, true, false, false);

            model.AddEnumParameter(ParameterIds.MspAlarmsConfig5Id, ExtensionBase.T(ParameterIds.MspAlarmsConfig5Id),
                ParametersEnumeration.EnableDisableEntires, ParametersEnumeration.EnableDisableEntires[0], ExtensionBase.C(string.Empty),
                true, true, true, false, false);

            model.AddEnumParameter(ParameterIds.MspAlarmsConfig6Id, ExtensionBase.T(ParameterIds.MspAlarmsConfig6Id),
                ParametersEnumeration.EnableDisableEntires, ParametersEnumeration.EnableDisableEntires[0], ExtensionBase.C(string.Empty),
                true, true, true, false, false);

            // These two ids are string literals rather than ParameterIds fields, and the same
            // literal is the caption token, so any lookup must use the exact text ReadedConst1 or
            // ReadedConst2.
            model.AddUIntParameter("ReadedConst1", ExtensionBase.T("ReadedConst1"), 0u, ExtensionBase.C(string.Empty),
                true, true, false, false, false);

            model.AddUIntParameter("ReadedConst2", ExtensionBase.T("ReadedConst2"), 0u, ExtensionBase.C(string.Empty),
                true, true, false, false, false);

            // Filtration is the only parameter outside the loop given a unit text, ms. In the
            // loop, damping is the one parameter with a unit, s.
            model.AddUIntParameter(ParameterIds.FiltrationId, ExtensionBase.T(ParameterIds.FiltrationId), 0u,ExtensionBase.C("ms"),
                true, true, true, false, false);

            // The four unit enums all take their caption from the one shared token Enum_Parameter
            // rather than from their own id, and all start at UnitsEnumeration.Entries[0].
            model.AddEnumParameter(ParameterIds.MinWorkTemperatureUnitId, ExtensionBase.T("Enum_Parameter"), UnitsEnumeration.Entries,
                UnitsEnumeration.Entries[0], ExtensionBase.C(string.Empty),  false, true, false, true, false);            

            model.AddFloatParameter(ParameterIds.MinWorkTemperatureId, ExtensionBase.T(ParameterIds.MinWorkTemperatureId), 0.0f, ExtensionBase.C(string.Empty),
                true, true, true, true, false);

            // The rule names the unit id with read access and the value id with onlyLiveUpdated
            // access. It passes ExtensionBase.UpdateUnit as its handler and the unit id again as
            // the last argument, and it is added only after both parameters it names are in the
            // model.
            model.AddReferenceRule(ParameterIds.MinWorkTemperatureUnitId, (ushort)ParameterAccessMode.read, ParameterIds.MinWorkTemperatureId, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.MinWorkTemperatureUnitId);

            model.AddEnumParameter(ParameterIds.MaxWorkTemperatureUnitId, ExtensionBase.T("Enum_Parameter"), UnitsEnumeration.Entries,
                UnitsEnumeration.Entries[0], ExtensionBase.C(string.Empty), false, true, false, true, false);

            model.AddFloatParameter(ParameterIds.MaxWorkTemperatureId, ExtensionBase.T(ParameterIds.MaxWorkTemperatureId), 0.0f, ExtensionBase.C(string.Empty),
                false, true, false, true, false);

            model.AddReferenceRule(ParameterIds.MaxWorkTemperatureUnitId, (ushort)ParameterAccessMode.read, ParameterIds.MaxWorkTemperatureId, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.MaxWorkTemperatureUnitId);

            // Pressure limits follow the same three-step order as temperature: unit enum, float
            // value, then the rule joining them.
            model.AddEnumParameter(ParameterIds.MinWorkPressureUnitId, ExtensionBase.T("Enum_Parameter"), UnitsEnumeration.Entries,
                UnitsEnumeration.Entries[0], ExtensionBase.C(string.Empty), false, true, false, true, false);

            model.AddFloatParameter(ParameterIds.MinWorkPressureId, ExtensionBase.T(ParameterIds.MinWorkPressureId), 0.0f, ExtensionBase.C(string.Empty),
                false, true, false, true, false);
            model.AddReferenceRule(ParameterIds.MinWorkPressureUnitId, (ushort)ParameterAccessMode.read, ParameterIds.MinWorkPressureId, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.MinWorkPressureUnitId);

            model.AddEnumParameter(ParameterIds.MaxWorkPressureUnitId, ExtensionBase.T("Enum_Parameter"), UnitsEnumeration.Entries,
                UnitsEnumeration.Entries[0], ExtensionBase.C(string.Empty), false, true, false, true, false);

            model.AddFloatParameter(ParameterIds.MaxWorkPressureId, ExtensionBase.T(ParameterIds.MaxWorkPressureId), 0.0f, ExtensionBase.C(string.Empty),
                false, true, false, true, false);
            model.AddReferenceRule(ParameterIds.MaxWorkPressureUnitId, (ushort)ParameterAccessMode.read, ParameterIds.MaxWorkPressureId, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.MaxWorkPressureUnitId);

            // The four variable assignments share DeviceVariableAssignmentsEntires, the same list
            // whose first eight captions feed the loop below, and all start at its entry 0.
            model.AddEnumParameter(ParameterIds.PrimaryVariableAssignmentsId, ExtensionBase.T(ParameterIds.PrimaryVariableAssignmentsId),
                ParametersEnumeration.DeviceVariableAssignmentsEntires, ParametersEnumeration.DeviceVariableAssignmentsEntires[0], ExtensionBase.C(string.Empty),
                true, true, true, true, false);

            model.AddEnumParameter(ParameterIds.SecondaryVariableAssignmentsId, ExtensionBase.T(ParameterIds.SecondaryVariableAssignmentsId),
                ParametersEnumeration.DeviceVariableAssignmentsEntires, ParametersEnumeration.DeviceVariableAssignmentsEntires[0], ExtensionBase.C(string.Empty),
                true, true, true, true, false);

            model.AddEnumParameter(ParameterIds.TertiaryVariableAssignmentsId, ExtensionBase.T(ParameterIds.TertiaryVariableAssignmentsId),
                ParametersEnumeration.DeviceVariableAssignmentsEntires, ParametersEnumeration.DeviceVariableAssignmentsEntires[0], ExtensionBase.C(string.Empty),
                true, true, true, true, false);

            model.AddEnumParameter(ParameterIds.QuaternaryVariableAssignmentsId, ExtensionBase.T(ParameterIds.QuaternaryVariableAssignmentsId),
                ParametersEnumeration.DeviceVariableAssignmentsEntires, ParametersEnumeration.DeviceVariableAssignmentsEntires[0], ExtensionBase.C(string.Empty),
                true, true, true, true, false);

            model.AddUIntParameter(ParameterIds.LcdFlagsId, ExtensionBase.T(ParameterIds.LcdFlagsId), 0u, ExtensionBase.C(string.Empty), true, true, true, true, false);

            // LocalControl uses FlippedEnableDisableEntires, not the EnableDisableEntires list of
            // the alarm configurations, so its starting value is entry 0 of that other list.
            model.AddEnumParameter(ParameterIds.LocalControlId, ExtensionBase.T(ParameterIds.LocalControlId),
                ParametersEnumeration.FlippedEnableDisableEntires, ParametersEnumeration.FlippedEnableDisableEntires[0], ExtensionBase.C(string.Empty),
                true, true, true, true, false);

            model.AddEnumParameter(ParameterIds.DisplayId, ExtensionBase.T(ParameterIds.DisplayId),
                ParametersEnumeration.LcdDisplaytEntries, ParametersEnumeration.LcdDisplaytEntries[0], ExtensionBase.C(string.Empty),
                true, true, true, true, false);

            // Lcd1 draws from LcdDisplayVariable1Entries, while Lcd2 further down draws from
            // LcdDeviceVariableAssignmentsEntires, so the two display variables have separate
            // choice lists.
            model.AddEnumParameter(ParameterIds.Lcd1DisplayVariableId, ExtensionBase.T(ParameterIds.Lcd1DisplayVariableId),
                ParametersEnumeration.LcdDisplayVariable1Entries, ParametersEnumeration.LcdDisplayVariable1Entries[0], ExtensionBase.C(string.Empty),
                true, true, true, true, false);

            // PinEnable is a boolean starting false, while the Pin value itself is registered
            // below as an unsigned integer starting at 0.
            model.AddBoolParameter(ParameterIds.PinEnableId, ExtensionBase.T(ParameterIds.PinEnableId), false, ExtensionBase.C(string.Empty),
                true, true, true, true, false);

            model.AddUIntParameter(ParameterIds.ContrastId, ExtensionBase.T(ParameterIds.ContrastId), 0u, ExtensionBase.C(string.Empty), true, true, true, true, false);

            model.AddUIntParameter(ParameterIds.PinId, ExtensionBase.T(ParameterIds.PinId), 0u, ExtensionBase.C(string.Empty), true, true, true, true, false);

            model.AddEnumParameter(ParameterIds.Lcd2DisplayVariableId, ExtensionBase.T(ParameterIds.Lcd2DisplayVariableId),
                ParametersEnumeration.LcdDeviceVariableAssignmentsEntires, ParametersEnumeration.LcdDeviceVariableAssignmentsEntires[0], ExtensionBase.C(string.Empty),
                true, true, true, true, false);

            model.AddEnumParameter(ParameterIds.DisplayDecimalPointId, ExtensionBase.T(ParameterIds.DisplayDecimalPointId),
                ParametersEnumeration.LcdDecimalPointEntries, ParametersEnumeration.LcdDecimalPointEntries[0], ExtensionBase.C(string.Empty),
                true, true, true, true, false);

            // MaximumLength caps the user unit text at 7 characters, the width of its command field. It starts empty.
            model.AddStringParameter(ParameterIds.LcdUserUnitId, ExtensionBase.T(ParameterIds.LcdUserUnitId), "", ExtensionBase.C(string.Empty),
                true, true, true, true, false).MaximumLength = 7;

            model.AddFloatParameter(ParameterIds.LcdRearrangeShiftId, ExtensionBase.T(ParameterIds.LcdRearrangeShiftId), 0.0f, ExtensionBase.C(string.Empty),
                true, true, true, true, false);

            model.AddFloatParameter(ParameterIds.LcdRearrangeAmplId, ExtensionBase.T(ParameterIds.LcdRearrangeAmplId), 0.0f, ExtensionBase.C(string.Empty),
                true, true, true, true, false);

            // The long tag starts empty, and MaximumLength, set on the object AddStringParameter
            // returns, caps it at 32 characters.
            model.AddStringParameter(ParameterIds.DeviceLongTagId, ExtensionBase.T(ParameterIds.DeviceLongTagId), "", ExtensionBase.C(string.Empty), true, true, true, true, false).MaximumLength = 32;

            // Runs for indexes 0 to 7 and reads DeviceVariableAssignmentsEntires[i], so that list
            // must hold at least eight entries. Each pass adds ten parameters, eighty in total,
            // and every flag on them is false.
            for (var i = 0; i < 8; i++)
            {
                // The caption token of entry i is the base for every caption in this pass. token
                // is reset from it before each suffix is appended, so suffixes never pile up, as
                // in Min followed by Max.
                var DvToken = ParametersEnumeration.DeviceVariableAssignmentsEntires[i].Caption.Token;
                var token = DvToken;
                // Ids are built by appending the index to a fixed prefix. For i = 3, this pass
                // adds DeviceVariableUnit3, DeviceVariableMin3 and so on, whose captions use the
                // entry-3 token plus a suffix such as Min.
                model.AddEnumParameter(string.Format("DeviceVariableUnit{0}", i), ExtensionBase.T(token), UnitsEnumeration.Entries,
                    UnitsEnumeration.Entries[0], ExtensionBase.C(string.Empty), false, false, false, false, false);

                token = DvToken + "Min";
                model.AddFloatParameter(string.Format("DeviceVariableMin{0}", i), ExtensionBase.T(token), 0.0f, ExtensionBase.C(string.Empty), false, false, false, false, false);

                token = DvToken + "Max";
                model.AddFloatParameter(string.Format("DeviceVariableMax{0}", i), ExtensionBase.T(token), 0.0f, ExtensionBase.C(string.Empty),
                    false, false, false, false, false);

                token = DvToken + "Damping";
                model.AddFloatParameter(string.Format("DeviceVariableDamping{0}", i), ExtensionBase.T(token), 0.0f, ExtensionBase.C("s"), false, false, false, false, false);

                token = DvToken + "SN";
                model.AddUIntParameter(string.Format("DeviceVariableTransducerSN{0}", i), ExtensionBase.T(token), 0u, ExtensionBase.C(string.Empty), false, false, false, false, false);

                token = DvToken + "Span";
                model.AddFloatParameter(string.Format("DeviceVariableMinimumSpan{0}", i), ExtensionBase.T(token), 0.0f, ExtensionBase.C(string.Empty), false, false, false, false, false);

                token = DvToken + "Classification";
                // Classification, family and properties are byte parameters starting at 0, while
                // the transducer serial number and acquisition period are unsigned integers.
                model.AddByteParameter(string.Format("DeviceVariableClassification{0}", i), ExtensionBase.T(token), 0, ExtensionBase.C(string.Empty), false, false, false, false, false);

                token = DvToken + "Family";
                model.AddByteParameter(string.Format("DeviceVariableFamily{0}", i), ExtensionBase.T(token), 0, ExtensionBase.C(string.Empty), false, false, false, false, false);

                token = DvToken + "Period";
                // This id has no DeviceVariable prefix, so lookups must use AcquisitionPeriod0 to
                // AcquisitionPeriod7.
                model.AddUIntParameter(string.Format("AcquisitionPeriod{0}", i), ExtensionBase.T(token), 0u, ExtensionBase.C(string.Empty), false, false, false, false, false);

                token = DvToken + "Prop";
                model.AddByteParameter(string.Format("DeviceVariableProperties{0}", i), ExtensionBase.T(token), 0, ExtensionBase.C(string.Empty), false, false, false, false, false);
            }
        }
    }
}
