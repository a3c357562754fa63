// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): a combo box showing an enumeration
// parameter. Its items are the enumeration entries the DTM names, taken over when they differ from the items held;
// Value is the selected item.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using MmSoftware.DtmManager.DtmUiMessages;

namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public class ComboBoxControlViewModel : ParameterControlViewModel
    {
        private ObservableCollection<ComboBoxItemViewModel> items = new ObservableCollection<ComboBoxItemViewModel>();
        private ComboBoxItemViewModel selectedValue;
        private CultureInfo currentCulture = CultureInfo.CurrentUICulture;

        public ComboBoxControlViewModel(string id) : this(id, SynchronizationStrategy.OnLostFocus)
        {
        }

        public ComboBoxControlViewModel(string id, SynchronizationStrategy synchronizationStrategy) : base(id)
        {
            this.SynchronizationStrategy = synchronizationStrategy;
        }

        public SynchronizationStrategy SynchronizationStrategy { get; }

        public ObservableCollection<ComboBoxItemViewModel> Items
        {
            get { return this.items; }
            set { this.SetProperty(ref this.items, value); }
        }

        /// <summary>Selecting another item is an edit (see ParameterControlViewModel).</summary>
        public ComboBoxItemViewModel SelectedValue
        {
            get { return this.selectedValue; }
            set { this.Select(value, true); }
        }

        /// <summary>The selected item.</summary>
        public object Value
        {
            get { return this.selectedValue; }
            set { this.SelectedValue = value as ComboBoxItemViewModel; }
        }

        public CultureInfo CurrentCulture
        {
            get { return this.currentCulture; }
            set { this.SetProperty(ref this.currentCulture, value); }
        }

        internal override object EditedValue => this.selectedValue?.Value;

        internal override void Apply(ParameterUiInfo info)
        {
            base.Apply(info);
            if (info.Entries != null && !info.Entries.SequenceEqual(this.items.Select(i => new KeyValuePair<int, string>(i.Value, i.Caption))))
            {
                this.Items = new ObservableCollection<ComboBoxItemViewModel>(info.Entries.Select(e => new ComboBoxItemViewModel { Value = e.Key, Caption = e.Value }));
            }

            if (info.Value != null)
            {
                int value = System.Convert.ToInt32(info.Value, CultureInfo.InvariantCulture);
                this.Select(this.items.FirstOrDefault(i => i.Value == value), false);
            }
        }

        /// <summary>Selects the item; a user's edit is marked and sent before the change is announced.</summary>
        private void Select(ComboBoxItemViewModel item, bool edited)
        {
            if (this.selectedValue == item)
            {
                return;
            }

            this.selectedValue = item;
            if (edited)
            {
                this.OnEdited();
            }

            this.OnPropertyChanged(nameof(this.SelectedValue));
            this.OnPropertyChanged(nameof(this.Value));
        }
    }
}
