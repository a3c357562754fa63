// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui): base of a user interface function of the DTM. The
// frame creates it through the DTM's user interface adapter (ExecuteUiFunction), which hands it the channel to the
// function's message handler (the adapter's CreateUiMessaging) and the device type name; the frame then asks for its
// control, initializes it, tells it when the control has loaded, and passes on Apply and Close; a closed function is
// released in the adapter.
using System;
using Fdt;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Ui;
using MmSoftware.DtmManager.DtmUiMessages;

namespace MmSoftware.DtmManager.Gui
{
    public abstract class UiFunctionBase : IUiFunctionState
    {
        /// <summary>Set by the adapter's ExecuteUiFunction: the channel from its CreateUiMessaging.</summary>
        public DtmUiMessaging DtmUiMessaging { get; set; }

        /// <summary>Set by the adapter's ExecuteUiFunction: the name of the DTM's device type.</summary>
        public string DeviceName { get; set; }

        /// <summary>The control handed to the frame; null until the frame asked for it.</summary>
        public object Control { get; private set; }

        /// <summary>Releases the function in the adapter that opened it.</summary>
        internal Action Closed { get; set; }

        /// <summary>What the function hands its root view model on Initialize.</summary>
        protected IUiFunctionState UserInterfaceFunctionComponent => this;

        public object GetControl()
        {
            return this.Control = this.CreateControl();
        }

        public void InitializeFunction(ManualDtmOperation operation, ProgressCallback progress)
        {
            this.Initialize(operation, progress);
        }

        public void ControlLoaded()
        {
            this.OnControlLoaded();
        }

        public void Apply()
        {
            this.HandleApply();
        }

        public void CloseFunction(ManualDtmOperation operation, ProgressCallback progress)
        {
            this.Close(operation, progress);
            this.Closed?.Invoke();
        }

        protected abstract object CreateControl();

        protected abstract UiOperationMode GetOperationMode();

        protected abstract void OnControlLoaded();

        protected abstract void Initialize(ManualDtmOperation operation, ProgressCallback progress);

        protected abstract void HandleApply();

        protected abstract void HandleClose();

        protected abstract void HandleHelp();

        protected abstract void HandleCustomAction(int actionId);

        protected abstract void Close(ManualDtmOperation operation, ProgressCallback progress);
    }
}
