/*
 * Declares the request and response pairs exchanged for SIL testing. They cover preparing and
 * restoring a temporary backup, reading device revisions, recording test results, registering a
 * test view model and updating linear parameters. Each request passes its invoke id to
 * RequestBase, and each response derives from the DTM response message. None of the properties
 * carry DataMember, so a DataContractSerializer would not write them.
 */
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using System;
using System.Runtime.Serialization;
using System.Windows.Threading;

namespace CyraRel.HartDevice.Dtm.Shared.DtmUiMessage
{
    [DataContract]
    public class RestoreBackupTempSilTestRequest : RequestBase
    {
        public RestoreBackupTempSilTestRequest(Guid invokeId) : base(invokeId) { }
    }

    [DataContract]
    public class PrepBackupTempSilTestRequest : RequestBase
    {
        public PrepBackupTempSilTestRequest(Guid invokeId) : base(invokeId)
        {
            // Binds the callback to a private method with an empty body. Invoking CallbackAction
            // before a caller replaces it therefore has no effect and never hits a null delegate.
            CallbackAction = ExecutionBackupResponseAction;
        }

        /// <summary>
        /// This class never reads the Dispatcher or the callback, so whoever handles the request
        /// decides on which thread the callback runs.
        /// </summary>
        public Dispatcher Dispatcher { get; set; }
        public Action<bool, string> CallbackAction { get; set; }

        private void ExecutionBackupResponseAction(bool isReady, string message)
        {
          
        }
    }

    [DataContract]
    public class InitDeviceRevisionRequest : RequestBase
    {
        public InitDeviceRevisionRequest(Guid invokeId) : base(invokeId) { }
    }


    [DataContract]
    public class RestoreBackupTempSilTestResponse : Fdt.Dtm.DtmResponseMessage
    {
        public RestoreBackupTempSilTestResponse() { }
    }

    [DataContract]
    public class PrepBackupTempSilTestResponse : Fdt.Dtm.DtmResponseMessage
    {
        public PrepBackupTempSilTestResponse() { }
    }

    [DataContract]
    public class InitDeviceRevisionResponse : Fdt.Dtm.DtmResponseMessage
    {
        /// <summary>
        /// HartRevision has its own CPU revision properties as well as the two below, and nothing
        /// here keeps them in sync.
        /// </summary>
        public HartRevision HartRevision { get; set; }
        public Revision DeviceCpuSoftRevision { get; set; }
        public Revision DeviceCpuHardRevision { get; set; }
        public InitDeviceRevisionResponse() { }
    }

    /*Request silTest that saves the silTest results*/
    [DataContract]
    public class UpdateSilTestStatusRequest : RequestBase
    {
        public UpdateSilTestStatusRequest(Guid invokeId) : base(invokeId) { }

        public string TestName { get; set; }

        public bool TestStatus { get; set; }

        /// <summary>
        /// Typed as object, so the shape of the result table is left to the sender and the
        /// receiver, and no type is checked here.
        /// </summary>
        public object ResultTable { get; set; }
    }

    [DataContract]
    public class RegSilTestVmRequest : RequestBase
    {
        public RegSilTestVmRequest(Guid invokeId) : base(invokeId) { }
        public object SilTestVM { get; set; }
    }
    [DataContract]
    public class UpdateSilTestStatusResponse : Fdt.Dtm.DtmResponseMessage
    {
        public UpdateSilTestStatusResponse() { }
    }

    // Update linear parameters (like SS mod transfer function, Dar and etc.)
    [DataContract]
    public class UpdateLinearParametersRequest : RequestBase
    {
        public UpdateLinearParametersRequest(Guid invokeId) : base(invokeId) { }
        public string ParameterId { get; set; }
        public string Value { get; set; }
        public bool OnlyUnitUpdate { get; set; }
        public int InputType { get; set; }
    }
    [DataContract]
    public class RegSilTestVmResponse : Fdt.Dtm.DtmResponseMessage
    {
        public RegSilTestVmResponse() { }
    }

    [DataContract]
    public class UpdateLinearParametersResponse : Fdt.Dtm.DtmResponseMessage
    {
        public UpdateLinearParametersResponse() { }
    }
}
