/*
 * Registers the offline parameters of a universal HART device on an OfflineParameterModel, each
 * under an id from ParameterIds with a label token from ExtensionBase.T, a default value and a
 * trailing flag. SetupUniversalParameters adds identification, sensor, range, revision and device
 * flag parameters, and SetupPollAddrParameter adds the polling address and loop current mode. The
 * two are separate calls, so a caller can register either set or both. Enumeration parameters take
 * their entry lists from UnitsEnumeration and ParametersEnumeration and default to the first entry
 * of that list.
 */
using MmSoftware.DtmManager.Parameter;
using MmSoftware.DtmManager.Parameter.Types;
using System;
using MmSoftware.DtmManager.Globalization;

namespace CyraRel.HartUniversal.Dtm
{
    public static class OfflineParameterModelExtensions
    {
        /// <summary>
        /// Most labels use the parameter id itself as the translation key, while the three unit
        /// parameters share the key Unit and a few use a separate key such as ShortTag or
        /// AssemblyNumber.
        /// </summary>
        public static void SetupUniversalParameters(this OfflineParameterModel model)
        {
            // Runs first so the shared manufacturer list is padded to all 256 codes before it is
            // handed to the manufacturer parameter below; repeated calls add nothing because codes
            // already present are skipped.
            InitEnumerationEntry.FillEmptyEntries(ParametersEnumeration.ManufacturerIdentEnumeration);
            // The Add methods return the created parameter, which lets the length limit be set
            // inline: 8 characters for the tag and 16 for the descriptor.
            model.AddStringParameter(ParameterIds.DeviceTagId, ExtensionBase.T("ShortTag"), "TAG", ExtensionBase.C(string.Empty), true).MaximumLength = 8;
            model.AddStringParameter(ParameterIds.DescriptorId, ExtensionBase.T("Descriptor"), "DESCRIPTOR", ExtensionBase.C(string.Empty), true).MaximumLength = 16;
            // The default date is read from the clock when this method runs, so it differs from
            // one setup call to the next.
            model.AddDateTimeParameter(ParameterIds.DateId, ExtensionBase.T("Date"), DateTime.Now, ExtensionBase.C(string.Empty), true);
            model.AddUIntParameter(ParameterIds.FinalAssemblyNumberId, ExtensionBase.T("AssemblyNumber"), 0, ExtensionBase.C(string.Empty), false);
            model.AddFloatParameter(ParameterIds.MinimumSpanId, ExtensionBase.T(ParameterIds.MinimumSpanId), 0, ExtensionBase.C(string.Empty), false);
            // The sensor limit and range unit parameters offer the full units list, while the PV
            // unit parameter further down offers only UnitsEnumeration.BaseUnits.
            model.AddEnumParameter(ParameterIds.SensorLimitUnitsCodeId, ExtensionBase.T("Unit"), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], ExtensionBase.C(string.Empty), false);
            model.AddFloatParameter(ParameterIds.UpperSensorLimitId, ExtensionBase.T(ParameterIds.UpperSensorLimitId), 0, null, false);
            model.AddFloatParameter(ParameterIds.LowerSensorLimitId, ExtensionBase.T(ParameterIds.LowerSensorLimitId), 0, ExtensionBase.C(string.Empty), false);
            model.AddUIntParameter(ParameterIds.SensorSerialNumberId, ExtensionBase.T(ParameterIds.SensorSerialNumberId), 0, ExtensionBase.C(string.Empty), false);
            model.AddFloatParameter(ParameterIds.DampingValueId, ExtensionBase.T(ParameterIds.DampingValueId), 0, ExtensionBase.C(string.Empty), true);
            model.AddEnumParameter(ParameterIds.PVUnitsCodeId, ExtensionBase.T("Unit"), UnitsEnumeration.BaseUnits, UnitsEnumeration.BaseUnits[0], ExtensionBase.C(string.Empty), true);
            model.AddEnumParameter(ParameterIds.TransferFunctionCodeId, ExtensionBase.T("TransferFunctionCode"), ParametersEnumeration.TransferFunctionCodeEnumeration, ParametersEnumeration.TransferFunctionCodeEnumeration[0], ExtensionBase.C(string.Empty), true);
            model.AddEnumParameter(ParameterIds.RangeValuesUnitId, ExtensionBase.T("Unit"), UnitsEnumeration.Entries, UnitsEnumeration.Entries[0], ExtensionBase.C(string.Empty), false);
            model.AddFloatParameter(ParameterIds.LowerRangeValueId, ExtensionBase.T(ParameterIds.LowerRangeValueId), 0, ExtensionBase.C(string.Empty), true);
            model.AddFloatParameter(ParameterIds.UpperRangeValueId, ExtensionBase.T(ParameterIds.UpperRangeValueId), 0, ExtensionBase.C(string.Empty), true);
            // Defaults to whatever entry sits first in the padded list, which is the list's
            // original first entry if it was not empty, because padding only appends.
            model.AddEnumParameter(ParameterIds.ManufacturerIdentificationCodeId, ExtensionBase.T("ManufacturerIdentification"), ParametersEnumeration.ManufacturerIdentEnumeration, ParametersEnumeration.ManufacturerIdentEnumeration[0], ExtensionBase.C(string.Empty), false);
            model.AddUIntParameter(ParameterIds.ManufacturerDeviceTypeCodeId, ExtensionBase.T("ManufacturerDeviceType"), 0, ExtensionBase.C(string.Empty), false);
            model.AddUIntParameter(ParameterIds.DeviceIdNumberId, ExtensionBase.T("DeviceIdNumber"), 0, ExtensionBase.C(string.Empty), false);
            model.AddUIntParameter(ParameterIds.PrivateLabelDistributorCodeId, ExtensionBase.T("PrivateLabelDistributorCode"), 0, ExtensionBase.C(string.Empty), false);
            model.AddStringParameter(ParameterIds.MessageId, ExtensionBase.T(ParameterIds.MessageId), "", ExtensionBase.C(string.Empty), true);
            model.AddUIntParameter(ParameterIds.NumberOfPreamblesId, ExtensionBase.T(ParameterIds.NumberOfPreamblesId), 0, ExtensionBase.C(string.Empty), true);
            model.AddUIntParameter(ParameterIds.UniversalCommandRevisionId, ExtensionBase.T(ParameterIds.UniversalCommandRevisionId), 0, ExtensionBase.C(string.Empty), false);
            model.AddUIntParameter(ParameterIds.TransmitterSpecificCmdRevisionId, ExtensionBase.T(ParameterIds.TransmitterSpecificCmdRevisionId), 0, ExtensionBase.C(string.Empty), false);
            model.AddUIntParameter(ParameterIds.SoftwareRevisionId, ExtensionBase.T(ParameterIds.SoftwareRevisionId), 0, ExtensionBase.C(string.Empty), false);
            model.AddUIntParameter(ParameterIds.HardwareRevisionId, ExtensionBase.T(ParameterIds.HardwareRevisionId), 0, ExtensionBase.C(string.Empty), false);
            model.AddBoolParameter(ParameterIds.DeviceFlagsMultisensId, ExtensionBase.T(ParameterIds.DeviceFlagsMultisensId), false, ExtensionBase.C(string.Empty), false);
            model.AddBoolParameter(ParameterIds.DeviceFlagsEEPROMId, ExtensionBase.T(ParameterIds.DeviceFlagsEEPROMId), false, ExtensionBase.C(string.Empty), false);
            model.AddBoolParameter(ParameterIds.DeviceFlagsProtocolBridgeId, ExtensionBase.T(ParameterIds.DeviceFlagsProtocolBridgeId), false, ExtensionBase.C(string.Empty), false);
            model.AddBoolParameter(ParameterIds.DeviceFlagsPskCapableId, ExtensionBase.T(ParameterIds.DeviceFlagsPskCapableId), false, ExtensionBase.C(string.Empty), false);
            model.AddBoolParameter(ParameterIds.DeviceFlagsPskLoopCurrentDisabledId, ExtensionBase.T(ParameterIds.DeviceFlagsPskLoopCurrentDisabledId), false, ExtensionBase.C(string.Empty), false);

        }

        /// <summary>
        /// Kept apart from SetupUniversalParameters, so the poll address and loop current mode
        /// parameters exist only on models where this method is called.
        /// </summary>
        public static void SetupPollAddrParameter(this OfflineParameterModel model)
        {
            // A lower bound of 0 is set on the returned parameter; no upper bound is set here.
            model.AddUIntParameter(ParameterIds.PollAddressId, ExtensionBase.T(ParameterIds.PollAddressId), 0, ExtensionBase.C(string.Empty), true).MinimumValue = 0;
            model.AddEnumParameter(ParameterIds.LoopCurrentModeId, ExtensionBase.T(ParameterIds.LoopCurrentModeId), ParametersEnumeration.EnableDisableEntires, ParametersEnumeration.EnableDisableEntires[0], ExtensionBase.C(string.Empty), true);

        }
    }
}
