// Stand-in for the DTM framework (MmSoftware.DtmManager.Parameter.Types): the common part of every parameter:
// label, unit, editable, visible, validity, extra properties by id, and the value (property 17). A parameter of a
// working copy reads its value, unit and editability through to the dataset's parameter until it is set in the copy.
// A value outside the parameter's limits is refused; the message why (property VALIDATE) makes the parameter invalid.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.Parameter.Interfaces.Base;

namespace MmSoftware.DtmManager.Parameter.Types
{
    public abstract class ParameterWithBaseProperties : IParameter, IValueProperties, IBaseProperties, IOnlineProperties, INotifyPropertyChanged
    {
        private Dictionary<ushort, object> properties = new Dictionary<ushort, object>();
        private ResourceToken unit;
        private bool isEditable = true;
        private bool unitSet;
        private bool isEditableSet;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Id { get; internal set; }

        public ResourceToken Label { get; set; }

        /// <summary>In a working copy, the dataset's unit until the copy sets its own.</summary>
        public ResourceToken Unit
        {
            get => this.Source == null || this.unitSet ? this.unit : this.Source.Unit;
            set
            {
                this.unit = value;
                this.unitSet = true;
                this.OnPropertyChanged((ushort)PropertyNames.UNIT, nameof(this.Unit));
            }
        }

        /// <summary>In a working copy, the dataset's editability until the copy sets its own.</summary>
        public bool IsEditable
        {
            get => this.Source == null || this.isEditableSet ? this.isEditable : this.Source.IsEditable;
            set
            {
                this.isEditable = value;
                this.isEditableSet = true;
            }
        }

        public bool Visible { get; set; } = true;

        /// <summary>False while the last value offered was refused (property VALIDATE holds why).</summary>
        public bool IsValid => this.GetProperty((ushort)PropertyNames.VALIDATE) == null;

        public bool IsInsecure { get; set; }

        public bool IsReadOnly { get; set; }

        /// <summary>True when the value was set since the parameter was created or its changes were taken over.</summary>
        public bool IsDirty { get; internal set; }

        /// <summary>The dataset's parameter that this working-copy parameter reads through to.</summary>
        internal ParameterWithBaseProperties Source { get; private set; }

        internal Action<ParameterWithBaseProperties, ushort> Changed { get; set; }

        protected bool ReadsThrough => this.Source != null && !this.IsDirty;

        public abstract Type ValueType { get; }

        public abstract object GetValue();

        public abstract void SetValue(object value);

        internal abstract void ApplyDefault();

        internal abstract void TakeValue(ParameterWithBaseProperties copy);

        public bool HasProperty(ushort propertyId)
        {
            return propertyId == (ushort)PropertyNames.VALUE || propertyId == (ushort)PropertyNames.LABEL || propertyId == (ushort)PropertyNames.UNIT
                   || this.properties.ContainsKey(propertyId);
        }

        public object GetProperty(ushort propertyId)
        {
            switch ((PropertyNames)propertyId)
            {
                case PropertyNames.VALUE: return this.GetValue();
                case PropertyNames.LABEL: return this.Label;
                case PropertyNames.UNIT: return this.Unit;
                case PropertyNames.EDITABLE: return this.IsEditable;
                case PropertyNames.VISIBLE: return this.Visible;
                default: return this.properties.TryGetValue(propertyId, out object value) ? value : null;
            }
        }

        public T GetProperty<T>(ushort propertyId)
        {
            object value = this.GetProperty(propertyId);
            if (value == null || value is T)
            {
                return (T)value;
            }

            return (T)Convert.ChangeType(value is ResourceToken token ? token.ToString() : value, typeof(T));
        }

        public void SetProperty(ushort propertyId, object value)
        {
            switch ((PropertyNames)propertyId)
            {
                case PropertyNames.VALUE: this.SetValue(value); break;
                case PropertyNames.LABEL: this.Label = (ResourceToken)value; break;
                case PropertyNames.UNIT: this.Unit = (ResourceToken)value; break;
                case PropertyNames.EDITABLE: this.IsEditable = (bool)value; break;
                case PropertyNames.VISIBLE: this.Visible = (bool)value; break;
                default:
                    this.properties[propertyId] = value;
                    this.OnPropertyChanged(propertyId, null);
                    break;
            }
        }

        public Type GetPropertyType(ushort propertyId)
        {
            return propertyId == (ushort)PropertyNames.VALUE ? this.ValueType : this.GetProperty(propertyId)?.GetType();
        }

        /// <summary>A parameter for a working copy that reads through to this one.</summary>
        internal ParameterWithBaseProperties CreateCopy()
        {
            var copy = (ParameterWithBaseProperties)this.MemberwiseClone();
            copy.Source = this;
            copy.IsDirty = false;
            copy.unitSet = copy.isEditableSet = false;
            copy.PropertyChanged = null;
            copy.Changed = null;
            copy.properties = new Dictionary<ushort, object>(this.properties);
            return copy;
        }

        /// <summary>Sets why the last value offered was refused (null when it was taken), here and on the dataset's
        /// parameter that this working-copy parameter stands for.</summary>
        protected void SetValidation(string refusal)
        {
            for (ParameterWithBaseProperties parameter = this; parameter != null; parameter = parameter.Source)
            {
                if ((parameter.GetProperty((ushort)PropertyNames.VALIDATE) as ResourceToken)?.Key != refusal)
                {
                    parameter.SetProperty((ushort)PropertyNames.VALIDATE, refusal == null ? null : new ResourceToken(refusal));
                }
            }
        }

        protected void OnPropertyChanged(ushort propertyId, string name)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            this.Changed?.Invoke(this, propertyId);
        }
    }
}
