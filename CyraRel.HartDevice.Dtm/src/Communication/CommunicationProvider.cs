/*
 * Builds the HART connect and disconnect requests for this device and checks whether the connected
 * device is the type this DTM is configured for. Connecting uses the first active protocol and its
 * first device address from the device model's network data. The type check sends two batches of
 * HART commands over the same communication reference, waits for both, and hands the replies to
 * IsMatchedDeviceType. That method compares the reply bytes with the configured identification
 * entries and writes revision details onto the device model. The check's outcome goes back through
 * the operation object rather than a return value.
 */
namespace CyraRel.HartDevice.Dtm.Communication
{
    using System;
    using Fdt;
    using Fdt.Communication;
    using Fdt.Communication.Hart;
    using Fdt.Dtm.Network.Hart;
    using Fdt.Dtm;
    using Fdt.Dtm.CommonComponent.Contract;
    using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
    using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Fdt.Dtm.Network;
    using MmSoftware.DtmManager.Communication;
    using MmSoftware.DtmManager.FdtIntegration;

    internal class CommunicationProvider : CommunicationProviderBase
    {
        #region Constructors

        public CommunicationProvider(DeviceModelBase deviceModel)
            : base(deviceModel)
        {
        }

        #endregion

        #region Other methods

        /// <summary>
        /// Only the first active protocol and that protocol's first device address are used. Any
        /// further protocols or addresses are ignored.
        /// </summary>
        protected override ConnectRequest CreateConnectRequest()
        {
            INetworkData networkData = this.DeviceModel.NetworkData;
            if (networkData.ActiveProtocols != null && networkData.ActiveProtocols.Count > 0)
            {
                Guid protocolId = networkData.ActiveProtocols[0].ProtocolId;
                AddressInfo addressInfo = networkData.GetAddressInfo(protocolId);
                if (addressInfo != null && addressInfo.DeviceAddresses != null && addressInfo.DeviceAddresses.Count > 0)
                {
                    // Assumes the address entry is a DeviceAddress<HartDeviceAddress>. An address
                    // of another kind makes this cast throw InvalidCastException instead of
                    // reaching the exception below.
                    HartDeviceAddress protocolSpecific = ((DeviceAddress<HartDeviceAddress>)addressInfo.DeviceAddresses[0]).ProtocolSpecificDeviceAddress;
                    return new HartConnectRequest(protocolId, this.DeviceModel.DtmComponent.RuntimeInformation.DtmSystemTag, protocolSpecific);
                }
            }
            // Reached when there is no active protocol, no address info, or an empty address list.
            throw new FdtOperationFailedException("Invalid device address.");
        }

        protected override DisconnectRequest CreateDisconnectRequest(Guid communicationReference)
        {
            return new HartDisconnectRequest(communicationReference);
        }

        /// <summary>
        /// Both batches are started before either is awaited, so they are pending at the same time.
        /// A failure in the additional batch is swallowed, while a failure in the identification
        /// batch is reported through operation.SetException.
        /// </summary>
        protected override void CheckDeviceType(ManualDtmOperation<DeviceTypeCheckResult> operation, Guid communicationReference)
        {
            FdtList<TransactionRequest> identificationRequests = new FdtList<TransactionRequest>();
            FdtList<TransactionRequest> additionalRequests = new FdtList<TransactionRequest>();

            new TransactionJob(DeviceModel.CommunicationProvider, DeviceModel.DtmComponent, DtmOperationExecutionType.Asynchronous);

            // HART command 0 and command 15. IsMatchedDeviceType reads bytes from their replies by
            // position, so this order must stay as it is.
            HartTransactionRequest command0Request = new HartTransactionRequest(0);
            HartTransactionRequest command15Request = new HartTransactionRequest(0x0F);

            identificationRequests.Add(command0Request);
            identificationRequests.Add(command15Request);
            IAsyncResult identificationResult = base.BeginCommunicationRequest(identificationRequests, communicationReference, null, null, null);

            HartTransactionRequest command230Request = new HartTransactionRequest(0xE6);
            additionalRequests.Add(command230Request);
            IAsyncResult additionalResult = base.BeginCommunicationRequest(additionalRequests, communicationReference, null, null, null);
            FdtList<TransactionResponse> additionalResponses;

            try
            {
                // The additional reply is optional. If it fails, additionalResponses becomes null
                // and the check carries on without it.
                additionalResponses = base.EndCommunicationRequest(additionalResult);
            }
            catch
            {
                additionalResponses = null;
            }


            // A device that does not match leaves the result as Unknown, never as a distinct
            // mismatch value.
            DeviceTypeCheckResult checkResult = DeviceTypeCheckResult.Unknown;
            try
            {
                FdtList<TransactionResponse> identificationResponses = base.EndCommunicationRequest(identificationResult);
                if (IsMatchedDeviceType(identificationResponses, additionalResponses))
                {
                    checkResult = DeviceTypeCheckResult.Matched;
                }
                operation.SetResult(checkResult);
            }
            catch (Exception ex)
            {
                operation.SetException(ex);
            }
        }

        /// <summary>
        /// Loops over every identification entry of the active device type in every bus category.
        /// It returns true at the first entry that fits. Each matching candidate overwrites
        /// deviceModel.HartRevision before the final hardware and software tests run, so the
        /// revision data is written even when the method ends up returning false.
        /// </summary>
        private bool IsMatchedDeviceType(FdtList<TransactionResponse> deviceIdentificationResponses, FdtList<TransactionResponse> additionalResponses)
        {
            if (deviceIdentificationResponses == null)
            {
                return false;
            }

            IDtmRuntimeInformation runtimeInformation = this.DeviceModel.DtmComponent.RuntimeInformation;
            Fdt.Dtm.CommonComponent.Contract.Configuration.ITypeConfiguration deviceType = runtimeInformation.GetDeviceType(runtimeInformation.ActiveDeviceType);
            if (deviceType != null)
            {
                foreach (BusCategory busCategory in deviceType.BusCategories)
                {
                    foreach (Fdt.Dtm.DeviceIdentInfo deviceIdentInfo in deviceType.GetDeviceIdentInfos(busCategory))
                    {
                        var deviceModel = this.DeviceModel as DeviceModel;
                        byte? vendorId = (deviceIdentificationResponses[0] as HartTransactionResponse)?.CommunicationData[1];
                        byte? deviceTypeId = (deviceIdentificationResponses[0] as HartTransactionResponse)?.CommunicationData[2];
                        // Byte 0x10 (16) of the command 15 reply is the value checked against the
                        // profile list below.
                        byte? profileValue = (deviceIdentificationResponses[1] as HartTransactionResponse)?.CommunicationData[0x10];
                        byte? universalRevision = (deviceIdentificationResponses[0] as HartTransactionResponse)?.CommunicationData[4];

                        // The bytes are compared as decimal strings. For example, a device type
                        // byte of 122 becomes "122" and must equal DeviceTypeId.Value exactly.
                        if ((deviceIdentInfo.DeviceTypeId.Value == deviceTypeId.ToString()) && (deviceIdentInfo.ManufacturerId.Value == vendorId.ToString()))
                        {
                            // These are lifted nullable comparisons. A null profileValue equals
                            // none of the constants, so the entry is skipped.
                            if ((profileValue == 0) || (profileValue == 250) || (profileValue == 188) || (profileValue == 14))
                            {

                                deviceModel.HartRevision = new Shared.HartRevision((int)universalRevision.Value);

                                if (additionalResponses != null && additionalResponses.Count > 0)
                                {
                                    var additionalData = (additionalResponses[0] as HartTransactionResponse)?.CommunicationData;

                                    if (additionalData != null) 
                                    {
                                        if (deviceTypeId == 115)  // deviceTypeID=115 слэйв сообщает о программных и аппаратных ревизиях в строковом формате
                                        {
                                            deviceModel.HartRevision.DeviceCpuSoftRevision = Shared.Revision.Parse(System.Text.Encoding.UTF8.GetString(additionalData, 0, additionalData.Length).Replace("\0", "").Replace("v", ""));
                                        }
                                        else
                                        {
                                            // Any other device type needs more than five bytes.
                                            // Bytes 0 and 1 form the hardware revision, and bytes
                                            // 2 and 3 form the software revision.
                                            if (additionalData.Length > 5)
                                            {
                                                deviceModel.HartRevision.DeviceCpuHardRevision = new Shared.Revision((uint)additionalData[0], (uint)additionalData[1]);
                                                deviceModel.HartRevision.DeviceCpuSoftRevision = new Shared.Revision((uint)additionalData[2], (uint)additionalData[3]);
                                            }
                                        }
                                    }
                                }
                                var transmitterSoftwareRevision = (deviceIdentificationResponses[0] as HartTransactionResponse)?.CommunicationData[6];
                                // Shifting right by 3 drops the low three bits of byte 7 and keeps
                                // the upper five. For example, 0x11 (17) >> 3 = 2.
                                var transmitterHardwareRevision = (deviceIdentificationResponses[0] as HartTransactionResponse)?.CommunicationData[7] >> 3;

                                deviceModel.HartRevision.DeviceHardRevision = (uint)transmitterHardwareRevision;
                                deviceModel.HartRevision.DeviceSoftRevision = (uint)transmitterSoftwareRevision;
                                deviceModel.HartRevision.DeviceTypeCode = (uint)deviceTypeId;


                                // For device type 122, a hardware revision of 1 or 2 matches an
                                // entry whose hardware revision is "1". Otherwise both the
                                // software and hardware revision strings must match. If neither
                                // test passes, the loop moves to the next entry.
                                if (deviceTypeId == 122)
                                {
                                    if ((transmitterHardwareRevision == 1) || (transmitterHardwareRevision == 2))
                                    {
                                        if (deviceIdentInfo.HardwareRevision.Value == "1")
                                            return true;
                                    }
                                    if ((deviceIdentInfo.SoftwareRevision.Value == transmitterSoftwareRevision.ToString()) && (deviceIdentInfo.HardwareRevision.Value == transmitterHardwareRevision.ToString()))
                                        return true;
                                    continue;
                                }
                                // A hardware revision of 2 on any type except 119 needs an entry
                                // with hardware revision "2". Every other case matches on vendor,
                                // type and profile alone.
                                if ((transmitterHardwareRevision == 2) && (deviceTypeId != 119))
                                {
                                    if (deviceIdentInfo.HardwareRevision.Value == transmitterHardwareRevision.ToString())
                                        return true;
                                    continue;
                                }

                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        #endregion
    }
}
