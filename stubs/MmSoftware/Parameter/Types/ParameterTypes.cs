// Stand-in for the DTM framework (MmSoftware.DtmManager.Parameter.Types): the parameter types of the datasets,
// with their limits (a value outside them is refused).
using System;
using System.Collections.Generic;
using System.Linq;

namespace MmSoftware.DtmManager.Parameter.Types
{
    public class FloatParameter : Parameter<float>
    {
        public bool AllowNaN { get; set; }

        public float MinimumValue { get; set; } = float.MinValue;

        public float MaximumValue { get; set; } = float.MaxValue;

        protected override string Refusal(float value) => float.IsNaN(value) ? (this.AllowNaN ? null : "The value is not a number.")
            : value < this.MinimumValue || value > this.MaximumValue ? OutsideLimits(value, this.MinimumValue, this.MaximumValue) : null;
    }

    public class FloatOfflineParameter : FloatParameter
    {
    }

    public class FloatOnlineParameter : FloatParameter
    {
    }

    public class IntParameter : Parameter<int>
    {
        public int MinimumValue { get; set; } = int.MinValue;

        public int MaximumValue { get; set; } = int.MaxValue;

        protected override string Refusal(int value) => value < this.MinimumValue || value > this.MaximumValue ? OutsideLimits(value, this.MinimumValue, this.MaximumValue) : null;
    }

    public class IntOfflineParameter : IntParameter
    {
    }

    public class UIntParameter : Parameter<uint>
    {
        public uint MinimumValue { get; set; }

        public uint MaximumValue { get; set; } = uint.MaxValue;

        protected override string Refusal(uint value) => value < this.MinimumValue || value > this.MaximumValue ? OutsideLimits(value, this.MinimumValue, this.MaximumValue) : null;
    }

    public class UIntOfflineParameter : UIntParameter
    {
    }

    public class UIntOnlineParameter : UIntParameter
    {
    }

    public class ULongParameter : Parameter<ulong>
    {
    }

    public class ULongOfflineParameter : ULongParameter
    {
    }

    public class ByteParameter : Parameter<byte>
    {
    }

    public class BoolParameter : Parameter<bool>
    {
    }

    public class BoolOfflineParameter : BoolParameter
    {
    }

    public class BoolOnlineParameter : BoolParameter
    {
    }

    public class StringParameter : Parameter<string>
    {
        public int MaximumLength { get; set; } = int.MaxValue;

        protected override string Refusal(string value) => value?.Length > this.MaximumLength ? "The text is longer than " + this.MaximumLength + " characters." : null;
    }

    public class DateTimeParameter : Parameter<DateTime>
    {
    }

    public class TimeSpanParameter : Parameter<TimeSpan>
    {
    }

    /// <summary>A parameter whose value is the code of one of its entries.</summary>
    public class EnumerationTypeParameter : Parameter<int>
    {
        public List<EnumerationEntry> Entries { get; set; } = new List<EnumerationEntry>();

        public EnumerationEntry SelectedEntry => this.Entries.FirstOrDefault(e => e.Value == this.Value);
    }

    public class EnumerationOfflineParameter : EnumerationTypeParameter
    {
    }

    public class EnumerationOnlineParameter : EnumerationTypeParameter
    {
    }
}
