/*
 * Publishes the process-data template for this device: a single input signal for the primary
 * variable. The signal is a 32-bit float marked as safety-related and not locked. The same
 * template is registered under both the basic HART protocol identifier and the FSK protocol
 * identifier. The base class is told to run its operations in the foreground.
 */
namespace CyraRel.HartDevice.Dtm.Communication
{
    using System;
    using System.Collections.Generic;
    using Fdt.Communication;
    using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
    using Fdt.Dtm.IO;
    using Fdt.Dtm.IO.Hart;

    using MmSoftware.DtmManager.Communication;
    using MmSoftware.DtmManager.Dataset;
    using MmSoftware.DtmManager.FdtIntegration;

    using Fdt;
    using Fdt.Hart;

    public class ProcessDataProvider : ProcessDataBase
    {
        public ProcessDataProvider(DeviceModelBase deviceModel)
            : base(deviceModel, DtmOperationExecutionType.Foreground)
        {
        }

        protected override Dictionary<Guid, ProcessDataInfo> InitializeProcessDataInfo()
        {
            Dictionary<Guid, ProcessDataInfo> pdTemplates = new Dictionary<Guid, ProcessDataInfo>();

            // Binds the signal to device variable code 0 through variable-object assignment.
            HartIOSignalInfo iOSignalInfo = new HartIOSignalInfo { DeviceVariableAssignment = HartIOSignalInfo.VariableAssignment.VariableObject, DeviceVariableCode = 0 };
            IOSignalInfo<HartIOSignalInfo> signalInfo = new IOSignalInfo<HartIOSignalInfo>
            {
                Id = "PV01",
                Name = "Primary Variable",
                Label = "Analog Primary variable",
                Descriptor = "Analog Primary variable",
                SignalType = SignalType.Input,
                IECDatatype = Fdt.Datatypes.IECDatatype.FLOAT32,
                ProtocolSpecificInfo = iOSignalInfo,
                IsLocked = false,
                IsSafety = true
            };
            ProcessDataInfo template1 = new ProcessDataInfo { ProcessDataItems = new FdtList<ProcessDataItem> { signalInfo } };

            // Both keys refer to the same ProcessDataInfo instance, so a change made through one
            // key is also seen through the other.
            pdTemplates.Add(HartBasicInfo.ProtocolId, template1);
            pdTemplates.Add(HartFskInfo.ProtocolId, template1);

            return pdTemplates;
        }
    }
}
