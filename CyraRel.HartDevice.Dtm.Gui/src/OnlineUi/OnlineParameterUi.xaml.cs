/*
 * Hosts the online parameter view as a frame-plugin user interface function, registered by
 * attribute as function 6. The function class creates the control once and hands it to an
 * OnlineParameterUiViewModel built in its constructor. Every frame lifecycle callback (initialize,
 * apply, close, help, custom action and the close operation) is forwarded to that view model. The
 * control gets the view model as its DataContext only after it has loaded, and only on the UI
 * thread.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Fdt;
using Fdt.Deployment;
using Fdt.Dtm;
using Fdt.Dtm.Ui;
using MmSoftware.DtmManager.Utils;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Frame;
using MmSoftware.DtmManager.Gui;
using OxyPlot;

namespace CyraRel.HartDevice.Dtm.Gui.OnlineUi
{
    /// <summary>
    /// Interaction logic for OnlineParameterUi.xaml
    /// </summary>
    public partial class OnlineParameterUi : UserControl
    {
        public OnlineParameterUi()
        {
            var ColumnSeries = new OxyPlot.Wpf.ColumnSeries();
            InitializeComponent();
        }
    }

    [DtmUserInterfaceFunction(6)]
    [DtmUserInterfaceFunctionControl(UiControlType.FramePlugin)]
    public class OnlineParameterUiFunction : UiFunctionBase
    {
        /// <summary>
        /// Created once in the constructor with a reference to this function, and shared by every
        /// callback below.
        /// </summary>
        private readonly OnlineParameterUiViewModel _viewModel;

        private OnlineParameterUi _uiControl;

        public OnlineParameterUiFunction()
        {
            _viewModel = new OnlineParameterUiViewModel(this);
        }

        #region Overrides of UiFunctionBase

        protected override object CreateControl()
        {
            // Creates the control lazily and reuses it on later calls, so the view model always
            // holds the same instance.
            var uiControl = _uiControl ?? (_uiControl = new OnlineParameterUi());

            _viewModel.UiControl = uiControl;

            return uiControl;
        }

        protected override UiOperationMode GetOperationMode()
        {
            // Modal when the view model's operation mode is Ok, and modeless for every other mode.
            return _viewModel.OperationMode == OperationMode.Ok ? UiOperationMode.Modal : UiOperationMode.Modeless;
        }

        protected override void OnControlLoaded()
        {
            // DataContext is set through RunOnUiThread because WPF elements may only be touched on
            // their own thread. This step relies on CreateControl having already assigned
            // _uiControl.
            this.RunOnUiThread(context =>
            {
                _uiControl.DataContext = _viewModel;
            }, "ControlLoaded");
        }

        protected override void Initialize(ManualDtmOperation operation, ProgressCallback progress)
        {
            // Passes the frame's component to the view model and then completes the operation
            // synchronously. The progress callback is not used.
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

        protected override void HandleCustomAction(Int32 actionId)
        {
            _viewModel.HandleCustomAction(actionId);
        }

        protected override void Close(ManualDtmOperation operation, ProgressCallback progress)
        {
            // Unlike the other handlers, this one passes the operation and progress along. Nothing
            // here completes the operation, so that is left to the view model.
            _viewModel.CloseGui(operation, progress);
        }

        #endregion
    }
}
