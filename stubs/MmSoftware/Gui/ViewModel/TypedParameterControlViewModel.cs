// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): a parameter control holding a value of
// type T, shown in a culture. Text is formatted and parsed in that culture: a control of strings takes any value as its
// text, and an edited text goes to the DTM as a value of the type the DTM answered with.
using System;
using System.Collections.Generic;
using System.Globalization;
using MmSoftware.DtmManager.DtmUiMessages;

namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public class TypedParameterControlViewModel<T> : ParameterControlViewModel
    {
        private T value;
        private Type dtmType;
        private CultureInfo currentCulture = CultureInfo.CurrentUICulture;

        public TypedParameterControlViewModel(string id) : base(id)
        {
        }

        /// <summary>Setting a new value is an edit (see ParameterControlViewModel).</summary>
        public T Value
        {
            get { return this.value; }
            set
            {
                if (!EqualityComparer<T>.Default.Equals(this.value, value))
                {
                    this.value = value;
                    this.OnEdited();
                    this.OnPropertyChanged(nameof(this.Value));
                }
            }
        }

        public CultureInfo CurrentCulture
        {
            get { return this.currentCulture; }
            set { this.SetProperty(ref this.currentCulture, value); }
        }

        internal override object EditedValue => this.value is string text && this.dtmType != null && this.dtmType != typeof(string)
                                                     ? Convert.ChangeType(text, this.dtmType, this.CurrentCulture)
                                                     : this.value;

        internal override void Apply(ParameterUiInfo info)
        {
            base.Apply(info);
            this.dtmType = info.Value?.GetType() ?? this.dtmType;
            if (info.Value is T typed)
            {
                this.SetProperty(ref this.value, typed, nameof(this.Value));
            }
            else if (info.Value != null)
            {
                object shown = typeof(T) == typeof(string) ? Convert.ToString(info.Value, this.CurrentCulture) : Convert.ChangeType(info.Value, typeof(T), this.CurrentCulture);
                this.SetProperty(ref this.value, (T)shown, nameof(this.Value));
            }
        }
    }
}
