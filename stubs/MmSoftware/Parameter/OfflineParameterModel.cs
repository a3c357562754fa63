// Stand-in for the DTM framework (MmSoftware.DtmManager.Parameter): the offline dataset's model; the last flag of
// each Add method is whether the user may edit the parameter.
using System.Collections.Generic;
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.Parameter.Types;

namespace MmSoftware.DtmManager.Parameter
{
    public class OfflineParameterModel : ParameterModelCore
    {
        public BoolOfflineParameter AddBoolParameter(string id, ResourceToken label, bool defaultValue, ResourceToken unit, bool isEditable = true)
            => this.Add<BoolOfflineParameter, bool>(id, label, defaultValue, unit, isEditable);

        public ByteParameter AddByteParameter(string id, ResourceToken label, byte defaultValue, ResourceToken unit, bool isEditable = true)
            => this.Add<ByteParameter, byte>(id, label, defaultValue, unit, isEditable);

        public DateTimeParameter AddDateTimeParameter(string id, ResourceToken label, System.DateTime defaultValue, ResourceToken unit, bool isEditable = true)
            => this.Add<DateTimeParameter, System.DateTime>(id, label, defaultValue, unit, isEditable);

        public FloatOfflineParameter AddFloatParameter(string id, ResourceToken label, float defaultValue, ResourceToken unit, bool isEditable = true)
            => this.Add<FloatOfflineParameter, float>(id, label, defaultValue, unit, isEditable);

        public IntOfflineParameter AddIntParameter(string id, ResourceToken label, int defaultValue, ResourceToken unit, bool isEditable = true)
            => this.Add<IntOfflineParameter, int>(id, label, defaultValue, unit, isEditable);

        public StringParameter AddStringParameter(string id, ResourceToken label, string defaultValue, ResourceToken unit, bool isEditable = true)
            => this.Add<StringParameter, string>(id, label, defaultValue, unit, isEditable);

        public UIntOfflineParameter AddUIntParameter(string id, ResourceToken label, uint defaultValue, ResourceToken unit, bool isEditable = true)
            => this.Add<UIntOfflineParameter, uint>(id, label, defaultValue, unit, isEditable);

        public ULongOfflineParameter AddULongParameter(string id, ResourceToken label, ulong defaultValue, ResourceToken unit, bool isEditable = true)
            => this.Add<ULongOfflineParameter, ulong>(id, label, defaultValue, unit, isEditable);

        public EnumerationOfflineParameter AddEnumParameter(string id, ResourceToken label, List<EnumerationEntry> entries, EnumerationEntry defaultEntry, ResourceToken unit, bool isEditable = true)
            => this.AddEnum<EnumerationOfflineParameter>(id, label, entries, defaultEntry, unit, isEditable);
    }
}
