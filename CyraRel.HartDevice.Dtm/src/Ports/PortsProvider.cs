/*
 * Answers the frame's port query for this DTM with one fixed port description built from literal
 * strings, carrying a single physical layer and a single data link layer, each with an empty GUID.
 * The constructor takes the DTM operation object from the device model's component and selects
 * calling-thread execution.
 */
using System;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.Network;

using MmSoftware.DtmManager.FdtIntegration;

namespace CyraRel.HartDevice.Dtm.Ports
{
    internal class PortsProvider : PortsBase
    {
        private readonly DeviceModelBase _deviceModel;

        public PortsProvider(DeviceModelBase deviceModel)
            : base(deviceModel.DtmComponent.DtmOperation, DtmOperationExecutionType.CallingThread)
        {
            _deviceModel = deviceModel;
        }

        #region IPortsProvider Members

        public override void GetPortInfo(ManualDtmOperation<PortInfo> operation)
        {
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }            
            // A new PortInfo is built on each call and handed back through SetResult within this
            // call; a null operation is rejected before anything is built.
            PortInfo port = new PortInfo(new Fdt.FdtList<Port>(new Port("port_id", "port_label", "port_name",
                                                   "port_type", false, 0, 
                                                   new Fdt.FdtList<PhysicalLayer>(new PhysicalLayer(Guid.Empty, "physicalLayer_name")),
                                                   new Fdt.FdtList<DataLinkLayer>(new DataLinkLayer(Guid.Empty, "dataLinkLayer_name"))
                                                   )));
            operation.SetResult(port);

        }

        #endregion
    }
}
