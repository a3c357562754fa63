/*
 * Registers the device's online parameters on an OnlineParameterModel through three extension
 * methods. Each method adds a group of typed parameters, with labels built by T and fixed texts
 * built by C. SetupUniversalParameters adds the identity, process variable, range, trim, device
 * status and operating mode parameters. It also links unit enumerations to their values through
 * reference rules that call ExtensionBase.UpdateUnit. Every enumerated parameter takes its entry
 * list from ParametersEnumeration or UnitsEnumeration and starts at entry zero of that list. None
 * of the three methods calls another, so callers choose which groups a model gets.
 */
using CyraRel.HartUniversal.Dtm;
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.Parameter;
using MmSoftware.DtmManager.Parameter.Rules;
using MmSoftware.DtmManager.Parameter.Types;
using System;
using System.Linq;
using static CyraRel.HartUniversal.Dtm.ExtensionBase;

namespace CyraRel.HartUniversal.Dtm
{
    public static class OnlineParameterModelExtensions
    {
        /// <summary>
        /// Setup the universal parameters read through Hart command 0
        /// </summary>
        public static void SetupUniversalParameters(this OnlineParameterModel model, MmSoftware.DtmManager.FdtIntegration.DeviceModelBase deviceModelBase)
        {
            // Fill the units enumeration with device specific units
            InitEnumerationEntry.FillEmptyEntries(UnitsEnumeration.Entries);
            // Fill the manufacturer identification code enumeration with device specific code's
            InitEnumerationEntry.FillEmptyEntries(ParametersEnumeration.ManufacturerIdentEnumeration);

            #region Parameters mapping to standard DTM types
            #region standard boolean parameters
            // Both fill calls above must run before any AddEnumParameter below, because those
            // calls read entry zero of the same lists, and indexing an empty List throws
            // ArgumentOutOfRangeException. The device-changed flag passes false for every option
            // flag, and its id doubles as its label key.
            model.AddBoolParameter(ParameterIds.DeviceChangedFlagId, T(ParameterIds.DeviceChangedFlagId), false, C(string.Empty), false, false, false, false, false);
            #endregion

            #region universal parameters
            // Parameter(s) from the Universal header part
            // ManufacturerIdentificationParameter
            model.AddEnumParameter(ParameterIds.ManufacturerIdentificationCodeId, T("ManufacturerIdentification"),
                ParametersEnumeration.ManufacturerIdentEnumeration, ParametersEnumeration.ManufacturerIdentEnumeration[0],
                C(string.Empty), false, true, false, true, false);
            // DeviceTypeParameter
            model.AddUIntParameter(ParameterIds.ManufacturerDeviceTypeCodeId, T("ManufacturerDeviceType"),
                10, C(string.Empty), false, true, false, true, false);
            // UniversalCommandRevisionParameter
            model.AddUIntParameter(ParameterIds.UniversalCommandRevisionId, T(ParameterIds.UniversalCommandRevisionId), 0, C(string.Empty), false, true, false, true, false);
            // TransmitterSpecificCmdRevisionParameter
            model.AddUIntParameter(ParameterIds.TransmitterSpecificCmdRevisionId, T(ParameterIds.TransmitterSpecificCmdRevisionId), 0, C(string.Empty), false, true, false, true, false);
            // SoftwareRevisionParameter
            model.AddUIntParameter(ParameterIds.SoftwareRevisionId, T(ParameterIds.SoftwareRevisionId), 0, C(string.Empty), false, true, false, true, false);
            // HardwareRevisionParameter
            model.AddUIntParameter(ParameterIds.HardwareRevisionId, T(ParameterIds.HardwareRevisionId), 0, C(string.Empty), false, true, false, true, false);
            // Device flags
            model.AddBoolParameter(ParameterIds.DeviceFlagsMultisensId, T(ParameterIds.DeviceFlagsMultisensId), false, C(string.Empty), false, true, false, false, true);
            // The five device flag booleans share one flag set ending in true. The status bits and
            // operating modes use the same set, while the numeric identity fields do not.
            model.AddBoolParameter(ParameterIds.DeviceFlagsEEPROMId, T(ParameterIds.DeviceFlagsEEPROMId), false, C(string.Empty), false, true, false, false, true);
            model.AddBoolParameter(ParameterIds.DeviceFlagsProtocolBridgeId, T(ParameterIds.DeviceFlagsProtocolBridgeId), false, C(string.Empty), false, true, false, false, true);
            model.AddBoolParameter(ParameterIds.DeviceFlagsPskCapableId, T(ParameterIds.DeviceFlagsPskCapableId), false, C(string.Empty), false, true, false, false, true);
            model.AddBoolParameter(ParameterIds.DeviceFlagsPskLoopCurrentDisabledId, T(ParameterIds.DeviceFlagsPskLoopCurrentDisabledId), false, C(string.Empty), false, true, false, false, true);
            // DeviceIdNumberParameter
            model.AddUIntParameter(ParameterIds.DeviceIdNumberId, T("DeviceIdNumber"), 10, C(string.Empty), false, true, false, true, false);
            // PVUnitsCodeParameter
            model.AddEnumParameter(ParameterIds.PVUnitsCodeId, T(ParameterIds.PVUnitsCodeId),
                UnitsEnumeration.BaseUnits,
                UnitsEnumeration.BaseUnits[0],
                C(string.Empty), true, true, true, true, false);
            // MessageParameter
            model.AddStringParameter(ParameterIds.MessageId, T(ParameterIds.MessageId), "", C(string.Empty), true, true, true, true, false);
            // SensorSerialNumberParameter
            model.AddUIntParameter(ParameterIds.SensorSerialNumberId, T("SensorSerialNumber"), 10, C(string.Empty), false, true, false, true, false).MinimumValue = 0;

            // The sensor limit unit picks from the full UnitsEnumeration.Entries list, while the
            // PV unit above is limited to BaseUnits. The limits and minimum span below all follow
            // this one unit parameter.
            model.AddEnumParameter(ParameterIds.SensorLimitUnitsCodeId, T("SensorLimitUnitsCode"),
                UnitsEnumeration.Entries, UnitsEnumeration.Entries[0],
                C(string.Empty), false, true, false, true, false);

            // The upper and lower limits start at 0 and have no unit parameter of their own; the
            // rules below bind them to SensorLimitUnitsCodeId.
            model.AddFloatParameter(ParameterIds.UpperSensorLimitId, T("UpperSensorLimit"), 0, C(string.Empty), true, true, true, true, false);
            model.AddFloatParameter(ParameterIds.LowerSensorLimitId, T("LowerSensorLimit"), 0, C(string.Empty), true, true, true, true, false);

            // Binds the source parameter, in access mode read, to the target value, in mode
            // onlyLiveUpdated, and calls ExtensionBase.UpdateUnit. The source id is passed again
            // as the final argument, so source and argument must be changed together.
            model.AddReferenceRule(ParameterIds.SensorLimitUnitsCodeId, (ushort)ParameterAccessMode.read, ParameterIds.UpperSensorLimitId, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.SensorLimitUnitsCodeId);
            // The lower limit gets an identical rule, so both limits are tied to the same unit
            // parameter.
            model.AddReferenceRule(ParameterIds.SensorLimitUnitsCodeId, (ushort)ParameterAccessMode.read, ParameterIds.LowerSensorLimitId, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.SensorLimitUnitsCodeId);

            model.AddFloatParameter(ParameterIds.MinimumSpanId, T("MinimumSpan"), 0, C(string.Empty), false, true, false, true, false);
            // Minimum span is the third value bound to the sensor limit unit. PercentRange on the
            // next line gets no unit rule.
            model.AddReferenceRule(ParameterIds.SensorLimitUnitsCodeId, (ushort)ParameterAccessMode.read, ParameterIds.MinimumSpanId, (ushort)ParameterAccessMode.onlyLiveUpdated, ExtensionBase.UpdateUnit, ParameterIds.SensorLimitUnitsCodeId);
            model.AddFloatParameter(ParameterIds.PercentRangeId, T("PercentRange"), 0, C(string.Empty), false, true, false, true, true);

            // Multiple variables
            model.AddFloatParameter(ParameterIds.PrimaryVariableLoopCurrentId, T("Loop_Current"), 0, T("milli_amperes"), false, true, false, true, true);
            
            // All four variables have unit and value
            #region First variable
            model.AddFloatParameter(ParameterIds.PrimaryVariableId, T("Primary_Variable"), 0, C(string.Empty), false, true, false, true, true);
            // Each of the four variables pairs a float with a unit enum over
            // UnitsEnumeration.Entries. All four unit enums use the same label key,
            // Enum_Parameter, so only their ids tell them apart.
            model.AddEnumParameter(ParameterIds.PrimaryVariableUnitId, T("Enum_Parameter"),
                UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], C(string.Empty), false, true, true, false, false);
            // Binds the PV unit to the PV value through UpdateUnit. The second, third and fourth
            // variables repeat this float, enum and rule triple with their own id pairs, so a new
            // variable needs all three calls.
            model.AddReferenceRule(ParameterIds.PrimaryVariableUnitId, (ushort)ParameterAccessMode.read, ParameterIds.PrimaryVariableId, (ushort)ParameterAccessMode.onlyLiveUpdated,
               ExtensionBase.UpdateUnit, ParameterIds.PrimaryVariableUnitId);
            #endregion

            #region Second variable
            // Unlike the loop current, whose unit text is T("milli_amperes"), the variables carry
            // no fixed unit text and rely on their unit rule.
            model.AddFloatParameter(ParameterIds.SecondaryVariableId, T("Secondary_Variable"), 0, C(string.Empty), false, true, false, true, true);
            model.AddEnumParameter(ParameterIds.SecondaryVariableUnitId, T("Enum_Parameter"),
                UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], C(string.Empty), false, true, true, false, false);
            model.AddReferenceRule(ParameterIds.SecondaryVariableUnitId, (ushort)ParameterAccessMode.read, ParameterIds.SecondaryVariableId, (ushort)ParameterAccessMode.onlyLiveUpdated,
               ExtensionBase.UpdateUnit, ParameterIds.SecondaryVariableUnitId);
            #endregion

            #region Third variable
            // We will get initial value NaN from Hart
            ((FloatParameter)model.AddFloatParameter(ParameterIds.ThirdVariableId, T("Third_Variable"), 0, C(string.Empty), false, true, false, true, true)).AllowNaN = true;
            // The cast above throws InvalidCastException if AddFloatParameter returns anything
            // other than a FloatParameter. Only the third variable sets AllowNaN; the other floats
            // keep the library's default.
            model.AddEnumParameter(ParameterIds.ThirdVariableUnitId, T("Enum_Parameter"),
                UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], C(string.Empty), false, true, true, false, false);
            model.AddReferenceRule(ParameterIds.ThirdVariableUnitId, (ushort)ParameterAccessMode.read, ParameterIds.ThirdVariableId, (ushort)ParameterAccessMode.onlyLiveUpdated,
               ExtensionBase.UpdateUnit, ParameterIds.ThirdVariableUnitId);
            #endregion
            #region Fourth variable
            // The fourth variable is not marked AllowNaN, so it differs from the third in that
            // respect.
            model.AddFloatParameter(ParameterIds.FourthVariableId, T("Fourth_Variable"), 0, C(string.Empty), false, true, false, true, true);
            model.AddEnumParameter(ParameterIds.FourthVariableUnitId, T("Enum_Parameter"),
                UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], C(string.Empty), false, true, true, false, false);
            model.AddReferenceRule(ParameterIds.FourthVariableUnitId, (ushort)ParameterAccessMode.read, ParameterIds.FourthVariableId, (ushort)ParameterAccessMode.onlyLiveUpdated,
               ExtensionBase.UpdateUnit, ParameterIds.FourthVariableUnitId);
            #endregion

            // DeviceTagParameter
            // Tag: 8 character parameter
            ((StringParameter)model.AddStringParameter(ParameterIds.DeviceTagId, T("ShortTag"), "", C(string.Empty), true, true, true, true, false)).MaximumLength = 8;
            // DescriptorParameter
            // Descriptor: 16 character parameter
            ((StringParameter)model.AddStringParameter(ParameterIds.DescriptorId, T("Descriptor"), "Descriptor", C(string.Empty), true, true, true, true, false)).MaximumLength = 16;
            // DateParameter
            model.AddDateTimeParameter(ParameterIds.DateId, T("Date"), new DateTime(1900, 1, 1), C(string.Empty), true, true, true, true, false);
            // FinalAssemblyNumberParameter
            model.AddUIntParameter(ParameterIds.FinalAssemblyNumberId, T("AssemblyNumber"), 10, C(string.Empty), false, true, false, true, false);
            #endregion
            #region parameters from Common practice commands
                // TransferFunctionCodeParameter
                model.AddEnumParameter(ParameterIds.TransferFunctionCodeId, T("TransferFunctionCode"), 
                    ParametersEnumeration.TransferFunctionCodeEnumeration, ParametersEnumeration.TransferFunctionCodeEnumeration[0],
                    C(string.Empty), true, true, true, true, false);
                // ProtectStateParameter
                model.AddEnumParameter(ParameterIds.ProtectStateId, T(ParameterIds.ProtectStateId), 
                    ParametersEnumeration.ProtectionEnumeration, ParametersEnumeration.ProtectionEnumeration[0],
                    C(string.Empty), false, true, false, false, false);
                // Command 35 RangeValuesUnitParameter
                model.AddEnumParameter(ParameterIds.RangeValuesUnitId, T("Unit"), 
                    UnitsEnumeration.Entries, UnitsEnumeration.Entries[0],
                    C(string.Empty), false, true, true, true, false);
                // LowerRangeValueParameter
                model.AddFloatParameter(ParameterIds.LowerRangeValueId, T("LowerRangeValue"), 0, C(string.Empty), true, true, true, true, true);

                // UpperRangeValueParameter
                model.AddFloatParameter(ParameterIds.UpperRangeValueId, T("UpperRangeValue"), 0, C(string.Empty), true, true, true, true, true);

                // The lower and upper range values follow RangeValuesUnitId, a unit parameter
                // separate from both the sensor limit unit and the PV unit.
                model.AddReferenceRule(ParameterIds.RangeValuesUnitId, (ushort)ParameterAccessMode.read, ParameterIds.LowerRangeValueId, (ushort)ParameterAccessMode.onlyLiveUpdated,
                    ExtensionBase.UpdateUnit, ParameterIds.RangeValuesUnitId);
                // The upper range value gets the same rule as the lower one. Omitting it would
                // leave that value unlinked from the range unit.
                model.AddReferenceRule(ParameterIds.RangeValuesUnitId, (ushort)ParameterAccessMode.read, ParameterIds.UpperRangeValueId, (ushort)ParameterAccessMode.onlyLiveUpdated,
                    ExtensionBase.UpdateUnit, ParameterIds.RangeValuesUnitId);

                // DampingValueParameter
                model.AddFloatParameter(ParameterIds.DampingValueId, T("DampingValue"), 0, C("s"), true, true, true, true, false);
                // PrivateLabelDistributorCodeParameter
                model.AddUIntParameter(ParameterIds.PrivateLabelDistributorCodeId, T("PrivateLabelDistributorCode"), 0, C(string.Empty), false, true, false, true, false);

                // Command 40, 45 and 46
                model.AddFloatParameter(ParameterIds.FixedCurrentId, T("FixedCurrent"), 0, C(string.Empty), false, false, true, false, false);
                // TrimDacZeroParameter
                // TrimDacGainParameter
                model.AddFloatParameter(ParameterIds.TrimDacZeroId, T("TrimDacZero"), 0, C(string.Empty), false, false, true, true, false);
                // TrimDacZero and TrimDacGain share one flag set and differ from FixedCurrent only
                // in the fourth flag. Damping is the only float here with the fixed unit text
                // C("s").
                model.AddFloatParameter(ParameterIds.TrimDacGainId, T("TrimDacGain"), 0, C(string.Empty), false, false, true, true, false);

            // Device status bits
            // Some bits of the device status are shown inverted: the original parameters are hidden
            // and local inverted parameters are shown instead.
            // Inversion parameter
            model.AddBoolParameter("SSmodInversion", T("SSmodInversion"), false, C(string.Empty), false, false, false, false, false);
            // Walks 25 status bytes of 8 bits each, creating 200 status booleans. Five of them,
            // byte 2 bits 3 to 7, also get an inverted twin, so the loop adds 205 parameters and
            // 10 rules.
            for (int i = 0; i < 25; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    // Example: i = 2 and j = 4 give Fld_dev_stat2_4. The same string serves as
                    // both the id and the label key.
                    string parameterId = string.Format("Fld_dev_stat{0}_{1}", i, j);
                    // Inverted bits
                    if (i == 2 && (j >= 3 && j < 8))
                    {
                        // For i = 2 and j = 4 the twin is Fld_dev_stat_inversion_2_4. The original
                        // gets all flags false and is hidden, while the twin takes the flag set
                        // used by the other status booleans and stays visible.
                        string invertedParameterId = string.Format("Fld_dev_stat_inversion_{0}_{1}", i, j);
                        // Create and hide the original parameters
                        model.AddBoolParameter(parameterId, T(parameterId), false, C(string.Empty), false, false, false, false, false).Visible = false;
                        // Create the inversion parameter
                        model.AddBoolParameter(invertedParameterId, T(invertedParameterId), false, C(string.Empty), false, true, false, false, true);
                        // Use rule to update the inverted parameters when we get status
                        model.AddReferenceRule("SSmodInversion", (ushort)ParameterAccessMode.read, parameterId, (ushort)ParameterAccessMode.read, ExtensionBase.UpdateValueAccordingToInversion, null);
                        // Each hidden bit gets two rules, one sourced from SSmodInversion and one
                        // from its twin. Both call UpdateValueAccordingToInversion with a null
                        // argument, and dropping either rule leaves that source unlinked from the
                        // bit.
                        model.AddReferenceRule(invertedParameterId, (ushort)ParameterAccessMode.read, parameterId, (ushort)ParameterAccessMode.read, ExtensionBase.UpdateValueAccordingToInversion, null);

                    }
                    else
                    // All other bits
                    {
                        // Ordinary bits are hidden as well, but they keep the same flag set as the
                        // inverted twins. The hidden originals of inverted bits instead pass false
                        // for all flags.
                        model.AddBoolParameter(parameterId, T(parameterId), false, C(string.Empty), false, true, false, false, true).Visible = false;
                    }

                }
            }
            #endregion
            #region operating mode, transmitter specifique commands
            // The two operating mode booleans use the same flag set as the device flags and the
            // shown status bits.
            model.AddBoolParameter(ParameterIds.OperatingMode1Id, T(ParameterIds.OperatingMode1Id), false, C(string.Empty), false, true, false, false, true);
            model.AddBoolParameter(ParameterIds.OperatingMode2Id, T(ParameterIds.OperatingMode2Id), false, C(string.Empty), false, true, false, false, true);
            // NumberOfPreambles
            model.AddUIntParameter(ParameterIds.NumberOfPreamblesId, T(ParameterIds.NumberOfPreamblesId), 0, C(string.Empty), true, true, true, true, false);
            #endregion
            #endregion
        }
        /// <summary>
        /// Setup the polling address parameter read through Hart command 6
        /// </summary>
        public static void SetupPollAddrParameter(this OnlineParameterModel model)
        {
            // The poll address starts at 0 with MinimumValue set to 0. Both parameters in this
            // method pass true for the first four flags, like the tag, message and range values.
            model.AddUIntParameter(ParameterIds.PollAddressId, T(ParameterIds.PollAddressId), 0, C(string.Empty), true, true, true, true, false).MinimumValue = 0;
            // Loop current mode starts at EnableDisableEntires[0], which is code 0, labelled
            // Disable.
            model.AddEnumParameter(ParameterIds.LoopCurrentModeId, T(ParameterIds.LoopCurrentModeId),
                ParametersEnumeration.EnableDisableEntires, ParametersEnumeration.EnableDisableEntires[0],
                C(string.Empty), true, true, true, true, false);
        }


        /// <summary>
        /// Adds parameters grouped by command number. Each one is an unsigned value starting at 0
        /// or an enum starting at entry zero, and none gets a reference rule.
        /// </summary>
        public static void SetupHart7Parameters(this OnlineParameterModel model)
        {
            // Command #0
            model.AddUIntParameter(ParameterIds.MinNumberOfPreamblesId, T(ParameterIds.MinNumberOfPreamblesId), 0, C(string.Empty), false, true, false, true, false);
            // The maximum variable count and the configuration change counter are added without a
            // minimum, unlike the sensor serial number and poll address.
            model.AddUIntParameter(ParameterIds.MaxNumberOfVariablesId, T(ParameterIds.MaxNumberOfVariablesId), 0, C(string.Empty), false, true, false, true, false);
            model.AddUIntParameter(ParameterIds.ConfigurationChangedCounterId, T(ParameterIds.ConfigurationChangedCounterId), 0, C(string.Empty), false, true, false, true, false);

            // Command# 3
            model.AddUIntParameter(ParameterIds.ExtendedDeviceStatusId, T(ParameterIds.ExtendedDeviceStatusId), 0, C(string.Empty), false, true, false, true, false);

            // These ids, ending in Zero, are separate from the ManufacturerIdentificationCodeId
            // and PrivateLabelDistributorCodeId added in SetupUniversalParameters. The
            // manufacturer code is a plain number here instead of an enum.
            model.AddUIntParameter(ParameterIds.ManufacturerIdentificationCodeZeroId, T(ParameterIds.ManufacturerIdentificationCodeZeroId), 0, C(string.Empty), false, true, false, true, false);
            model.AddUIntParameter(ParameterIds.PrivateLabelDistributorCodeZeroId, T(ParameterIds.PrivateLabelDistributorCodeZeroId), 0, C(string.Empty), false, true, false, true, false);

            // The device profile is kept as a raw unsigned number, with no enumeration to name its
            // values.
            model.AddUIntParameter(ParameterIds.DeviceProfileId, T(ParameterIds.DeviceProfileId), 0, C(string.Empty), false, true, false, true, false);

            // Defaults to AnalogChannelEntires[0], which is code 0, labelled Input.
            model.AddEnumParameter(ParameterIds.PvAnalogChannelFlagsId, T(ParameterIds.PvAnalogChannelFlagsId),
                ParametersEnumeration.AnalogChannelEntires, ParametersEnumeration.AnalogChannelEntires[0],
                C(string.Empty), false, true, false, true, false);
            // Defaults to HartSwitchModeEnumeration[0], which is code 5. It is the only parameter
            // in this method that passes true as the first flag.
            model.AddEnumParameter(ParameterIds.HartSwitchModeId, T(ParameterIds.HartSwitchModeId),
                ParametersEnumeration.HartSwitchModeEnumeration, ParametersEnumeration.HartSwitchModeEnumeration[0],
                C(string.Empty), true, true, true, true, false);
        }
    }
}
