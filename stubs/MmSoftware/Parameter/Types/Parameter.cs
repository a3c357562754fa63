// Stand-in for the DTM framework (MmSoftware.DtmManager.Parameter.Types): a parameter holding a value of type T
// with its default.
using System;
using System.Collections.Generic;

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
