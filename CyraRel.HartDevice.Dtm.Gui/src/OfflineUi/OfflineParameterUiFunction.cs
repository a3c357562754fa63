/*
 * Hosts the offline parameter page as a configuration user-interface function. It owns one view
 * model and one control that is created on first use, and it forwards the apply, close, help and
 * custom-action callbacks to the view model. The control's data context is set on the UI thread
 * once the control loads. Closing runs the view model's close step, disposes the view model, then
 * completes the operation.
 */
using Fdt;
using Fdt.Deployment;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Ui;
using MmSoftware.DtmManager.Gui;
using MmSoftware.DtmManager.Utils;

namespace CyraRel.HartDevice.Dtm.Gui.OfflineUi
{
    [DtmUserInterfaceFunction(DtmUserInterfaceFunctionTypeId.ConfigurationUi)]
    [DtmUserInterfaceFunctionControl(UiControlType.Wpf)]
    public class OfflineParameterUiFunction : UiFunctionBase
    {
        private readonly OfflineParameterUiViewModel _viewModel;
        private OfflineParameterUi _uiControl;

        public OfflineParameterUiFunction()
        {
            _viewModel = new OfflineParameterUiViewModel(this);
        }

        protected override object CreateControl()
        {
            // The control is created only once; later calls return the same instance, already
            // attached to the view model.
            if (_uiControl == null)
            {
                _uiControl = new OfflineParameterUi();
                _viewModel.UiControl = _uiControl;
            }
            return _uiControl;
        }

        protected override UiOperationMode GetOperationMode()
        {
            // Any mode other than Online is reported as offline device data.
            return ((_viewModel.OperationMode == OperationMode.Online) ? UiOperationMode.Online : UiOperationMode.OfflineDeviceData);
        }

        protected override void OnControlLoaded()
        {
            this.RunOnUiThread(delegate
            {
                // The binding is assigned on the UI thread because the control is a WPF object.
                _uiControl.DataContext = _viewModel;
            }, "ControlLoaded");
        }

        protected override void Initialize(ManualDtmOperation operation, ProgressCallback progress)
        {
            // The operation completes synchronously, right after the view model initializes.
            _viewModel.Initialize(UserInterfaceFunctionComponent);
            operation.SetCompleted();
        }

        protected override void HandleApply()
        {
            _viewModel.HandleApply();
        }

        protected override void HandleClose()
        {
            _viewModel.HandleClose();
        }

        protected override void HandleHelp()
        {
            _viewModel.HandleHelp();
        }

        protected override void HandleCustomAction(int actionId)
        {
            _viewModel.HandleCustomAction(actionId);
        }

        protected override void Close(ManualDtmOperation operation, ProgressCallback progress)
        {
            // The close step must run before Dispose, and the operation is marked complete only
            // after both.
            _viewModel.PerformCloseOperation(progress);
            _viewModel.Dispose();
            operation.SetCompleted();
        }
    }
}
