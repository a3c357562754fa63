// Stand-in for the DTM framework (MmSoftware.DtmManager.Parameter.Types): a parameter holding a value of type T
// with its default; a value outside its limits is refused.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MmSoftware.DtmManager.Parameter.Types
{
    public class Parameter<T> : ParameterWithBaseProperties, IValueProperties<T>
    {
        private T value;

        public T DefaultValue { get; set; }

        public T Value
        {
            get => this.ReadsThrough ? ((Parameter<T>)this.Source).Value : this.value;
            set
            {
                string refusal = this.Refusal(value);
                this.SetValidation(refusal);
                if (refusal != null)
                {
                    return;
                }

                bool changed = !EqualityComparer<T>.Default.Equals(this.Value, value);
                this.value = value;
                if (changed)
                {
                    this.IsDirty = true;
                    this.OnPropertyChanged((ushort)PropertyNames.VALUE, nameof(this.Value));
                }
            }
        }

        public override Type ValueType => typeof(T);

        public override object GetValue() => this.Value;

        public override void SetValue(object value)
        {
            this.Value = value is T typed ? typed : (T)Convert.ChangeType(value, typeof(T));
        }

        /// <summary>Why the value is outside the parameter's limits, or null.</summary>
        protected virtual string Refusal(T value) => null;

        protected static string OutsideLimits(T value, T minimum, T maximum) =>
            string.Format(CultureInfo.InvariantCulture, "The value {0} is outside the limits {1} to {2}.", value, minimum, maximum);

        internal override void ApplyDefault()
        {
            this.Value = this.DefaultValue;
        }

        internal override void TakeValue(ParameterWithBaseProperties copy)
        {
            this.Value = ((Parameter<T>)copy).value;
        }
    }
}
