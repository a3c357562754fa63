/*
 * Registers the device family's offline parameter set on an OfflineParameterModel through one
 * extension method that adds every entry in a fixed sequence. It adds the DV0 sub-id and the
 * working temperature and pressure limits, the four variable assignments, eight
 * per-device-variable groups, LCD settings, a 21-point linearization table, two transducer groups,
 * eight user alarm groups and a long tag. Each call passes an id, a caption, a default value, a
 * unit text and a trailing boolean; captions and unit texts go through T or C, imported from
 * ExtensionBase.
 */
using System;
using MmSoftware.DtmManager.Parameter;
using MmSoftware.DtmManager.Parameter.Types;
using CyraRel.HartUniversal.Dtm;
using static CyraRel.HartUniversal.Dtm.ExtensionBase;

namespace CyraRel.MspSpecific.Dtm
{
	/// <summary>
	/// Static holder for the extension method, so the setup can be called directly on any
	/// OfflineParameterModel instance.
	/// </summary>
	public static class OfflineParameterModelExtensions
	{
		/// <summary>
		/// Loop-built ids follow a name-plus-index scheme such as "DeviceVariableMin3" or
		/// TransducerId followed by "1", so code that looks these parameters up must build the same
		/// strings.
		/// </summary>
		public static void SetupMspSpecificParameters(this OfflineParameterModel model)
		{
			// Every enum parameter here takes entry 0 of its own entry list as its default value.
			model.AddEnumParameter(ParameterIds.Dv0SubId, T(ParameterIds.Dv0SubId), ParametersEnumeration.Dv0SubEntires, ParametersEnumeration.Dv0SubEntires[0], C(""), true);
			// Each limit is a pair: a unit enum with the shared caption "Enum_Parameter", followed
			// by the float value with its own caption.
			model.AddEnumParameter(ParameterIds.MinWorkTemperatureUnitId, T("Enum_Parameter"), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], C(""), false);
			model.AddFloatParameter(ParameterIds.MinWorkTemperatureId, T(ParameterIds.MinWorkTemperatureId), 0, C(""), false);
			model.AddEnumParameter(ParameterIds.MaxWorkTemperatureUnitId, T("Enum_Parameter"), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], C(""), false);
			model.AddFloatParameter(ParameterIds.MaxWorkTemperatureId, T(ParameterIds.MaxWorkTemperatureId), 0, C(""), false);
			model.AddEnumParameter(ParameterIds.MinWorkPressureUnitId, T("Enum_Parameter"), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], C(""), false);
			model.AddFloatParameter(ParameterIds.MinWorkPressureId, T(ParameterIds.MinWorkPressureId), 0, C(""), false);
			model.AddEnumParameter(ParameterIds.MaxWorkPressureUnitId, T("Enum_Parameter"), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], C(""), false);
			model.AddFloatParameter(ParameterIds.MaxWorkPressureId, T(ParameterIds.MaxWorkPressureId), 0, C(""), false);

			// All four assignments choose from the same entry list and start at its first entry.
			model.AddEnumParameter(ParameterIds.PrimaryVariableAssignmentsId, T(ParameterIds.PrimaryVariableAssignmentsId), ParametersEnumeration.DeviceVariableAssignmentsEntires, ParametersEnumeration.DeviceVariableAssignmentsEntires[0], C(""), true);
			model.AddEnumParameter(ParameterIds.SecondaryVariableAssignmentsId, T(ParameterIds.SecondaryVariableAssignmentsId), ParametersEnumeration.DeviceVariableAssignmentsEntires, ParametersEnumeration.DeviceVariableAssignmentsEntires[0], C(""), true);
			model.AddEnumParameter(ParameterIds.TertiaryVariableAssignmentsId, T(ParameterIds.TertiaryVariableAssignmentsId), ParametersEnumeration.DeviceVariableAssignmentsEntires, ParametersEnumeration.DeviceVariableAssignmentsEntires[0], C(""), true);
			model.AddEnumParameter(ParameterIds.QuaternaryVariableAssignmentsId, T(ParameterIds.QuaternaryVariableAssignmentsId), ParametersEnumeration.DeviceVariableAssignmentsEntires, ParametersEnumeration.DeviceVariableAssignmentsEntires[0], C(""), true);

			// Indexes entries 0 to 7 of DeviceVariableAssignmentsEntires, so that list needs at
			// least eight entries or the indexer throws.
			for(int i=0; i<8; i++)
			{
				// Every caption in this group is built from this token plus a suffix, for example
				// the token followed by "Damping" for the damping parameter.
				string tokId = ParametersEnumeration.DeviceVariableAssignmentsEntires[i].Caption.Token;
				model.AddEnumParameter(string.Format("DeviceVariableUnit{0}", i), T(tokId), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], C(""), true);
				model.AddFloatParameter(string.Format("DeviceVariableMin{0}", i), T(tokId + "Min"), 0, C(""), false);
				model.AddFloatParameter(string.Format("DeviceVariableMax{0}", i), T(tokId + "Max"), 0, C(""), false);
				// Damping is the only value in this group given a unit text, seconds.
				model.AddFloatParameter(string.Format("DeviceVariableDamping{0}", i), T(tokId + "Damping"), 0, C("s"), true);
				model.AddUIntParameter(string.Format("DeviceVariableTransducerSN{0}", i), T(tokId + "SN"), 0, C(""), true);
				model.AddFloatParameter(string.Format("DeviceVariableMinimumSpan{0}", i), T(tokId + "Span"), 0, C(""), true);
				model.AddByteParameter(string.Format("DeviceVariableClassification{0}", i), T(tokId + "Classification"), 0, C(""), true);
				model.AddByteParameter(string.Format("DeviceVariableFamily{0}", i), T(tokId + "Family"), 0, C(""), true);
				// The acquisition period id does not carry the "DeviceVariable" prefix that the
				// other ids in this group use.
				model.AddUIntParameter(string.Format("AcquisitionPeriod{0}", i), T(tokId + "Period"), 0, C(""), true);
				model.AddByteParameter(string.Format("DeviceVariableProperties{0}", i), T(tokId + "Prop"), 0, C(""), true);
			}

			// LCD settings follow, several of them with caption tokens that differ from their
			// parameter ids.
			model.AddUIntParameter(ParameterIds.LcdFlagsId, T(ParameterIds.LcdFlagsId), 0, C(""), true);
			model.AddEnumParameter(ParameterIds.LocalControlId, T("LcdLocalControl"), ParametersEnumeration.FlippedEnableDisableEntires, ParametersEnumeration.FlippedEnableDisableEntires[0], C(""), true);
			model.AddEnumParameter(ParameterIds.DisplayId, T(ParameterIds.DisplayId), ParametersEnumeration.LcdDisplaytEntries, ParametersEnumeration.LcdDisplaytEntries[0], C(""), true);
			model.AddEnumParameter(ParameterIds.Lcd1DisplayVariableId, T("LcdMeterDisplayVariable1"), ParametersEnumeration.LcdDisplayVariable1Entries, ParametersEnumeration.LcdDisplayVariable1Entries[0], C(""), true);
			model.AddBoolParameter(ParameterIds.PinEnableId, T(ParameterIds.PinEnableId), false, C(""), true);
			model.AddUIntParameter(ParameterIds.ContrastId, T(ParameterIds.ContrastId), 0, C(""), true);
			model.AddUIntParameter(ParameterIds.PinId, T(ParameterIds.PinId), 0, C(""), true);
			// The second display variable draws on a different entry list from the first one.
			model.AddEnumParameter(ParameterIds.Lcd2DisplayVariableId, T("LcdMeterDisplayVariable2"), ParametersEnumeration.LcdDeviceVariableAssignmentsEntires, ParametersEnumeration.LcdDeviceVariableAssignmentsEntires[0], C(""), true);
			model.AddEnumParameter(ParameterIds.DisplayDecimalPointId, T("LcdMeterDisplayDecimalPoint"), ParametersEnumeration.LcdDecimalPointEntries, ParametersEnumeration.LcdDecimalPointEntries[0], C(""), true);
			// The user unit text is capped at 7 characters.
			model.AddStringParameter(ParameterIds.LcdUserUnitId, T(ParameterIds.LcdUserUnitId), "", C(""), true).MaximumLength = 7;
			model.AddFloatParameter(ParameterIds.LcdRearrangeShiftId, T(ParameterIds.LcdRearrangeShiftId), 0, C(""), true);
			model.AddFloatParameter(ParameterIds.LcdRearrangeAmplId, T(ParameterIds.LcdRearrangeAmplId), 0, C(""), true);

			// The bound is inclusive, so this adds 21 X/Y pairs, LinearX_0 to LinearX_20 and
			// LinearY_0 to LinearY_20.
			for (int i = 0; i <= 20; i++)
			{
				string idX = string.Format("LinearX_{0}", i);
				string idY = string.Format("LinearY_{0}", i);
				string tokX = string.Format("X {0}", i);
				string tokY = string.Format("Y {0}", i);
				// Captions here go through C with literal text such as "X 5" rather than through T
				// with a token.
				FloatOfflineParameter prmX = model.AddFloatParameter(idX, C(tokX), 0, C("%"), true);
				FloatOfflineParameter prmY = model.AddFloatParameter(idY, C(tokY), 0, C("%"), true);
				// The limits are set on the returned parameter objects, which keeps both
				// coordinates of every point between 0 and 100 percent.
				prmX.MinimumValue = 0;
				prmX.MaximumValue = 100;
				prmY.MinimumValue = 0;
				prmY.MaximumValue = 100;
			}

			// Two transducer groups; the index is appended to each id, so i = 1 gives TransducerId
			// + "1", while both groups share the same caption.
			for (int i = 0; i < 2; i++)
			{
				model.AddUIntParameter(ParameterIds.TransducerId + i.ToString(), T(ParameterIds.TransducerId), 0, C(""), false);
				model.AddFloatParameter(ParameterIds.UTLId + i.ToString(), T(ParameterIds.UTLId), 0, C("Pa"), false);
				model.AddFloatParameter(ParameterIds.LTLId + i.ToString(), T(ParameterIds.LTLId), 0, C("Pa"), false);
				model.AddFloatParameter(ParameterIds.CompTempHiId + i.ToString(), T(ParameterIds.CompTempHiId), 0, C("°C"), false);
				model.AddFloatParameter(ParameterIds.CompTempLoId + i.ToString(), T(ParameterIds.CompTempLoId), 0, C("°C"), false);
				model.AddFloatParameter(ParameterIds.DampingId + i.ToString(), T(ParameterIds.DampingId), 0, C("s"), false);
				model.AddUIntParameter(ParameterIds.MbReplyDelayId + i.ToString(), T(ParameterIds.MbReplyDelayId), 0, C("ms"), false);
				model.AddUIntParameter(ParameterIds.HardVerId + i.ToString(), T(ParameterIds.HardVerId), 0, C(""), false);
				model.AddUIntParameter(ParameterIds.SoftVerId + i.ToString(), T(ParameterIds.SoftVerId), 0, C(""), false);
				model.AddUIntParameter(ParameterIds.AddrId + i.ToString(), T(ParameterIds.AddrId), 0, C(""), false);
				// The unique id is the only parameter in this file added as a ULong.
				model.AddULongParameter(ParameterIds.UIdId + i.ToString(), T(ParameterIds.UIdId), 0, C(""), false);
			}

			// One alarm group per device variable. The alarm flag takes its caption from that
			// variable's assignment entry, while the limits, units and hysteresis are given C("")
			// captions.
			for (int i = 0; i < 8; i++)
			{
				model.AddBoolParameter(ParameterIds.UserAlarmId + i.ToString(), T(ParametersEnumeration.DeviceVariableAssignmentsEntires[i].Caption.Token), false, C(""), true);
				model.AddFloatParameter(ParameterIds.UserLowerLimitId + i.ToString(), C(""), 0, C(""), true);
				model.AddFloatParameter(ParameterIds.UserUpperLimitId + i.ToString(), C(""), 0, C(""), true);
				model.AddEnumParameter(ParameterIds.UserLimitUnitsId + i.ToString(), C(""), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], C(""), true);
				// The trailing flag is i < 3, so it is true only for groups 0, 1 and 2 and false
				// for groups 3 to 7.
				model.AddFloatParameter(ParameterIds.HysteresisId + i.ToString(), C(""), 0, C("%"), i < 3);
			}

			// Setting MaximumLength on the returned object limits the long tag to 32 characters.
			model.AddStringParameter(ParameterIds.DeviceLongTagId, T(ParameterIds.DeviceLongTagId), "", C(""), true).MaximumLength = 32;
		}
	}
}
