// Stand-in for the DTM framework (MmSoftware.DtmManager.Parameter): the online dataset's model; each Add method
// takes the five access flags of an online parameter; the first and visible are the ones kept. The first flag, named
// isReadOnly, is true for exactly what a user sets (message, ranges, damping, unit codes, alarm settings, HART switch
// mode) and false for measured, identity and action values: those are the read-only ones.
using System.Collections.Generic;
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.Parameter.Types;

namespace MmSoftware.DtmManager.Parameter
{
    public class OnlineParameterModel : ParameterModelCore
    {
        public BoolOnlineParameter AddBoolParameter(string id, ResourceToken label, bool defaultValue, ResourceToken unit, bool isReadOnly, bool isVisible, bool hasBeenMapped, bool isSignificant, bool mappable)
            => Flags(this.Add<BoolOnlineParameter, bool>(id, label, defaultValue, unit, true), isReadOnly, isVisible);

        public ByteParameter AddByteParameter(string id, ResourceToken label, byte defaultValue, ResourceToken unit, bool isReadOnly, bool isVisible, bool hasBeenMapped, bool isSignificant, bool mappable)
            => Flags(this.Add<ByteParameter, byte>(id, label, defaultValue, unit, true), isReadOnly, isVisible);

        public DateTimeParameter AddDateTimeParameter(string id, ResourceToken label, System.DateTime defaultValue, ResourceToken unit, bool isReadOnly, bool isVisible, bool hasBeenMapped, bool isSignificant, bool mappable)
            => Flags(this.Add<DateTimeParameter, System.DateTime>(id, label, defaultValue, unit, true), isReadOnly, isVisible);

        public FloatOnlineParameter AddFloatParameter(string id, ResourceToken label, float defaultValue, ResourceToken unit, bool isReadOnly, bool isVisible, bool hasBeenMapped, bool isSignificant, bool mappable)
            => Flags(this.Add<FloatOnlineParameter, float>(id, label, defaultValue, unit, true), isReadOnly, isVisible);

        public StringParameter AddStringParameter(string id, ResourceToken label, string defaultValue, ResourceToken unit, bool isReadOnly, bool isVisible, bool hasBeenMapped, bool isSignificant, bool mappable)
            => Flags(this.Add<StringParameter, string>(id, label, defaultValue, unit, true), isReadOnly, isVisible);

        public UIntOnlineParameter AddUIntParameter(string id, ResourceToken label, uint defaultValue, ResourceToken unit, bool isReadOnly, bool isVisible, bool hasBeenMapped, bool isSignificant, bool mappable)
            => Flags(this.Add<UIntOnlineParameter, uint>(id, label, defaultValue, unit, true), isReadOnly, isVisible);

        public TimeSpanParameter AddTimeSpanParameter(string id, ResourceToken label, System.TimeSpan defaultValue, ResourceToken unit, bool isReadOnly, bool isVisible, bool hasBeenMapped, bool isSignificant, bool mappable)
            => Flags(this.Add<TimeSpanParameter, System.TimeSpan>(id, label, defaultValue, unit, true), isReadOnly, isVisible);

        public EnumerationOnlineParameter AddEnumParameter(string id, ResourceToken label, List<EnumerationEntry> entries, EnumerationEntry defaultEntry, ResourceToken unit, bool isReadOnly, bool isVisible, bool hasBeenMapped, bool isSignificant, bool mappable)
            => Flags(this.AddEnum<EnumerationOnlineParameter>(id, label, entries, defaultEntry, unit, true), isReadOnly, isVisible);

        private static T Flags<T>(T parameter, bool isReadOnly, bool isVisible)
            where T : ParameterWithBaseProperties
        {
            parameter.IsReadOnly = !isReadOnly;
            parameter.Visible = isVisible;
            return parameter;
        }
    }
}
