// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): a control that shows a parameter of the
// DTM, with its unit. A value set from outside (by the user through the view, or by page code) is an edit: the
// control raises EditStarted, ValueEdited (the page sends it to the DTM) and EditFinished, is then Modified, and only
// then announces the new value. Values the DTM answers are taken over without an edit.
using System;
using MmSoftware.DtmManager.DtmUiMessages;

namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public class ParameterControlViewModel : ControlViewModel
    {
        private string label;
        private string unit;
        private bool visible = true;
        private bool enabled = true;
        private bool modified;

        public ParameterControlViewModel(string id) : base(id)
        {
        }

        public event EventHandler EditStarted;

        public event EventHandler EditFinished;

        /// <summary>Raised when the user (or page code) changed the value; the page hands it to the DTM.</summary>
        internal event EventHandler ValueEdited;

        /// <summary>Whether cyclic reads take this control in; cleared while the user edits it.</summary>
        public bool Refreshing { get; set; } = true;

        /// <summary>The parameter's translated label, as the DTM answered it.</summary>
        public string Label
        {
            get { return this.label; }
            set { this.SetProperty(ref this.label, value); }
        }

        public string Unit
        {
            get { return this.unit; }
            set { this.SetProperty(ref this.unit, value); }
        }

        public bool Visible
        {
            get { return this.visible; }
            set { this.SetProperty(ref this.visible, value); }
        }

        /// <summary>False when the DTM marks the parameter as not editable.</summary>
        public bool Enabled
        {
            get { return this.enabled; }
            set { this.SetProperty(ref this.enabled, value); }
        }

        /// <summary>True once the value was edited and not yet read again from the DTM.</summary>
        public bool Modified
        {
            get { return this.modified; }
            set { this.SetProperty(ref this.modified, value); }
        }

        public ControlSyncState SyncState { get; set; }

        /// <summary>The edited value as the DTM takes it.</summary>
        internal virtual object EditedValue => null;

        /// <summary>Takes over what the DTM answered for this parameter.</summary>
        internal virtual void Apply(ParameterUiInfo info)
        {
            if (info.Label != null)
            {
                this.Label = info.Label;
            }

            if (info.Unit != null)
            {
                this.Unit = info.Unit;
            }

            this.Enabled = info.IsEditable;
            this.Visible = info.Visible;
            this.Modified = false;
        }

        /// <summary>Sends the edit to the DTM, then marks the control Modified (the edit's own answer does not clear
        /// it); the control announces the new value after this.</summary>
        protected void OnEdited()
        {
            this.EditStarted?.Invoke(this, EventArgs.Empty);
            this.ValueEdited?.Invoke(this, EventArgs.Empty);
            this.EditFinished?.Invoke(this, EventArgs.Empty);
            this.Modified = true;
        }
    }
}
