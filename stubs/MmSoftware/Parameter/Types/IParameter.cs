// Stand-in for the DTM framework (MmSoftware.DtmManager.Parameter.Types, .Interfaces.Base): what a parameter offers
// through its property ids (17 is the value) and through its property groups.
using System;
using MmSoftware.DtmManager.Globalization;

namespace MmSoftware.DtmManager.Parameter.Types
{
    public interface IParameter
    {
        string Id { get; }

        bool IsDirty { get; }

        bool HasProperty(ushort propertyId);

        T GetProperty<T>(ushort propertyId);

        object GetProperty(ushort propertyId);

        void SetProperty(ushort propertyId, object value);

        Type GetPropertyType(ushort propertyId);
    }

    public interface IValueProperties
    {
        object GetValue();

        /// <summary>Sets the value, converted to the parameter's own type.</summary>
        void SetValue(object value);
    }

    public interface IValueProperties<T> : IValueProperties
    {
        T Value { get; set; }
    }

    /// <summary>Property ids of a parameter.</summary>
    public enum PropertyNames : ushort
    {
        LABEL = 1,
        EDITABLE = 2,
        UNIT = 3,
        VISIBLE = 4,
        VALIDATE = 5,
        ERROR_MSG = 6,
        VALUE = 17,
    }
}

namespace MmSoftware.DtmManager.Parameter.Interfaces.Base
{
    using MmSoftware.DtmManager.Globalization;

    public interface IBaseProperties
    {
        ResourceToken Label { get; set; }

        ResourceToken Unit { get; set; }

        bool IsEditable { get; set; }

        bool IsValid { get; }
    }

    public interface IOnlineProperties
    {
        /// <summary>True while the value has not been confirmed by the device.</summary>
        bool IsInsecure { get; set; }
    }
}
