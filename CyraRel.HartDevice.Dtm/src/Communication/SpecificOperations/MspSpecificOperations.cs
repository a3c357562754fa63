/*
 * Builds HART transaction requests for the Msp device model and maps the replies into its offline
 * dataset. GetReadRequests asks for eight device-variable blocks (command 54), two PT info blocks
 * (137) and eight user alarm blocks (129). GetWriteRequests sends unit and damping writes for each
 * device variable (53, 55) and a write for each user alarm (128), with values read from the
 * offline dataset. MapResponses splits a reply list by command number and passes each group to a
 * mapper. Each mapper decodes fixed byte offsets into parameters whose IDs end in the block index.
 * Every mapper needs exactly the expected number of replies, in request order, and logs failures
 * instead of throwing them.
 */
using CyraRel.HartDevice.Dtm.Shared;
using CyraRel.MspSpecific.Dtm;
using Fdt;
using Fdt.Communication;
using Fdt.Communication.Hart;
using MmSoftware.DtmManager.FdtIntegration;
using MmSoftware.DtmManager.Parameter;
using MmSoftware.DtmManager.Parameter.Interfaces.Base;
using MmSoftware.DtmManager.Parameter.Types;
using System;

namespace CyraRel.HartDevice.Dtm.Communication.SpecificOperations
{
    public class MspSpecificOperations
    {
        /// <summary>
        /// Gives access to the offline dataset that the write builders and most mappers use, and to
        /// the logger used in each catch block; the constructor sets it once.
        /// </summary>
        private DeviceModelBase _deviceModel { get; set; }

        /// <summary>
        /// Command 129 reads one user alarm block and 128 writes one; both requests carry the alarm
        /// index in byte 0.
        /// </summary>
        private const int UserAlarmReadCmdNr = 129;

        private const int UserAlarmWriteCmdNr = 128;

        /// <summary>
        /// Number of user alarm blocks (indices 0 to 7); it is the read request count, the write
        /// request count and the exact reply count the mapper requires.
        /// </summary>
        private const int UserAlarmResponses = 8;

        /// <summary>
        /// Command 54 reads one device-variable block, 53 writes its unit and 55 its damping, each
        /// with the variable index in byte 0.
        /// </summary>
        private const int DeviceVariableReadCmdNr = 54;

        private const int DeviceVariableWriteCmdNr = 53;

        private const int DeviceVariableDampingWriteCmdNr = 55;

        /// <summary>
        /// Number of device variables (indices 0 to 7); it serves both as the request count and as
        /// the exact reply count MapReadDeviceVariableResponses requires.
        /// </summary>
        private const int DeviceVariableResponses = 8;

        private const int PtInfoReadCmdNr = 137;

        /// <summary>
        /// Two PT info blocks, indices 0 and 1.
        /// </summary>
        private const int PtInfoResponses = 2;

        public MspSpecificOperations(DeviceModelBase deviceModel)
        {
            _deviceModel = deviceModel;
        }

        /// <summary>
        /// Concatenates the three read groups as device variables, PT info, then user alarms,
        /// giving 8 + 2 + 8 = 18 requests. MapResponses regroups the replies by command number, so
        /// only the order within each group matters.
        /// </summary>
        public FdtList<TransactionRequest> GetReadRequests()
        {
            var requests = new FdtList<TransactionRequest>();

            GetReadDeviceVariableReqests().ForEach(x => requests.Add(x));
            GetReadPtInfoReqests().ForEach(x => requests.Add(x));
            GetReadUserAlarmsReqests().ForEach(x => requests.Add(x));

            return requests;
        }

        /// <summary>
        /// Produces 16 device-variable writes (one unit and one damping request per index) followed
        /// by 8 user alarm writes, 24 in all, using dataset values as they stand at call time.
        /// </summary>
        public FdtList<TransactionRequest> GetWriteRequests()
        {
            var requests = new FdtList<TransactionRequest>();

            GetWriteDeviceVariableReqests().ForEach(x => requests.Add(x));
            GetWriteUserAlarmsReqests().ForEach(x => requests.Add(x));

            return requests;
        }

        /// <summary>
        /// Each reply is cast to HartTransactionResponse to read its command number. Filtering
        /// keeps the replies in their original relative order, and the mappers rely on that order
        /// to pair the nth reply with index n. Replies carrying the write commands 53, 55 or 128
        /// match none of the three filters. Each group is mapped separately, so a failure in one
        /// group is logged and the next group is still mapped.
        /// </summary>
        public void MapResponses(FdtList<TransactionResponse> responses)
        {
            var userAlarmsResponses = new FdtList<TransactionResponse>();
            responses.ForEach(t => { if ((t as HartTransactionResponse).CommandNumber == UserAlarmReadCmdNr) userAlarmsResponses.Add(t); });
            MapReadUserAlarmsResponses(userAlarmsResponses);

            var deviceVariableResponses = new FdtList<TransactionResponse>();
            responses.ForEach(t => { if ((t as HartTransactionResponse).CommandNumber == DeviceVariableReadCmdNr) deviceVariableResponses.Add(t); });
            // Device-variable replies are written to the offline dataset.
            MapReadDeviceVariableResponses(deviceVariableResponses, _deviceModel.OfflineDataset);

            var ptInfoResponses = new FdtList<TransactionResponse>();
            responses.ForEach(t => { if ((t as HartTransactionResponse).CommandNumber == PtInfoReadCmdNr) ptInfoResponses.Add(t); });
            MapReadPtInfoResponses(ptInfoResponses);
        }

        /// <summary>
        /// Creates one read per device variable, each carrying only its index byte; for index 3 the
        /// data is {3}. When mapping, a reply's position in the list decides which parameters it
        /// fills, not any index echoed in the reply.
        /// </summary>
        public FdtList<TransactionRequest> GetReadDeviceVariableReqests()
        {
            var requests = new FdtList<TransactionRequest>();

            for (byte deviceVariableIndex = 0; deviceVariableIndex < DeviceVariableResponses; deviceVariableIndex++)
            {
                HartTransactionRequest request = new HartTransactionRequest()
                {
                    CommandNumber = DeviceVariableReadCmdNr,
                    CommunicationData = new byte[] { deviceVariableIndex }
                };

                requests.Add(request);
            }

            return requests;
        }

        private FdtList<TransactionRequest> GetReadPtInfoReqests()
        {
            FdtList<TransactionRequest> requests = new FdtList<TransactionRequest>();

            // Requests PT info for indices 0 and 1, each with its index as the only data byte.
            for (byte ptInfoIndex = 0; ptInfoIndex < PtInfoResponses; ptInfoIndex++)
            {
                HartTransactionRequest request = new HartTransactionRequest()
                {
                    CommandNumber = PtInfoReadCmdNr,
                    CommunicationData = new byte[] { ptInfoIndex }
                };
                requests.Add(request);
            }

            return requests;
        }

        private FdtList<TransactionRequest> GetReadUserAlarmsReqests()
        {
            FdtList<TransactionRequest> requests = new FdtList<TransactionRequest>();

            // Creates one read per alarm, with data {0} through {7}.
            for (byte userAlarmIndex = 0; userAlarmIndex < UserAlarmResponses; userAlarmIndex++)
            {
                HartTransactionRequest request = new HartTransactionRequest()
                {
                    CommandNumber = UserAlarmReadCmdNr,
                    CommunicationData = new byte[] { userAlarmIndex }
                };
                requests.Add(request);
            }

            return requests;
        }

        private void MapReadUserAlarmsResponses(FdtList<TransactionResponse> responses)
        {
            try
            {
                // Exactly eight replies are required. Fewer or more raises an exception that the
                // catch below logs, and no alarm parameter is touched.
                if (responses.Count != UserAlarmResponses)
                    throw new Exception("Not enough responses.");

                for (int index = 0; index < UserAlarmResponses; index++)
                {
                    // Reply layout: byte 0 is not read here, byte 1 is the enabled flag, byte 2
                    // the limit unit code, and floats sit at 3 (upper), 7 (lower) and 11
                    // (hysteresis). This matches the 15-byte request built in
                    // GetWriteUserAlarmsReqests.
                    var data = (responses[index] as HartTransactionResponse).CommunicationData;

                    // Each parameter ID is a base ID plus the index, e.g. ParameterIds.UserAlarmId
                    // followed by "2" for the third alarm. A missing parameter, or one of another
                    // type, becomes null through as, and the first assignment then throws. Alarms
                    // processed earlier in the loop keep their new values.
                    var enabled = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(ParameterIds.UserAlarmId + index.ToString()) as BoolOfflineParameter;
                    var lowerLimit = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(ParameterIds.UserLowerLimitId + index.ToString()) as FloatOfflineParameter;
                    var upperLimit = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(ParameterIds.UserUpperLimitId + index.ToString()) as FloatOfflineParameter;
                    var limitUnits = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(ParameterIds.UserLimitUnitsId + index.ToString()) as EnumerationOfflineParameter;
                    var hysteresis = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(ParameterIds.HysteresisId + index.ToString()) as FloatOfflineParameter;

                    // Any non-zero byte reads as enabled.
                    enabled.Value = Convert.ToBoolean(data[1]);
                    // The unit byte is reinterpreted as signed, so a byte of 250 is stored as -6.
                    limitUnits.Value = (sbyte)data[2];
                    upperLimit.Value = Conversion.GetFloat((responses[index] as HartTransactionResponse).CommunicationData, 3);
                    // Both limits take their unit text from limitUnits after its value has been
                    // set from this reply; hysteresis gets no unit.
                    upperLimit.Unit = limitUnits.SelectedEntry.Caption;
                    lowerLimit.Value = Conversion.GetFloat((responses[index] as HartTransactionResponse).CommunicationData, 7);
                    lowerLimit.Unit = limitUnits.SelectedEntry.Caption;
                    hysteresis.Value = Conversion.GetFloat((responses[index] as HartTransactionResponse).CommunicationData, 11);
                }
            }
            catch (Exception e)
            {
                // Errors are logged with their message and swallowed, so callers of MapResponses
                // never see them.
                _deviceModel.DtmComponent.Logger.LogError(this, e, e.Message);
            }
        }

        private void MapReadPtInfoResponses(FdtList<TransactionResponse> responses)
        {
            try
            {
                // Exactly two replies are required; any other count is logged and nothing is
                // mapped.
                if (responses.Count != PtInfoResponses)
                    throw new Exception("Not enough responses.");

                for (int index = 0; index < PtInfoResponses; index++)
                {
                    // IDs are the ParameterIds base plus the block index, so block 1 fills
                    // parameters ending in "1".
                    var transducerId = ParameterIds.TransducerId + index.ToString();
                    var uthId = ParameterIds.UTLId + index.ToString();
                    var lthId = ParameterIds.LTLId + index.ToString();
                    var compTempHiId = ParameterIds.CompTempHiId + index.ToString();
                    var compTempLoId = ParameterIds.CompTempLoId + index.ToString();
                    var dampingId = ParameterIds.DampingId + index.ToString();
                    var delayId = ParameterIds.MbReplyDelayId + index.ToString();
                    var hardVersionId = ParameterIds.HardVerId + index.ToString();
                    var softVersionId = ParameterIds.SoftVerId + index.ToString();
                    var addrId = ParameterIds.AddrId + index.ToString();
                    var uIdId = ParameterIds.UIdId + index.ToString();

                    var transducer = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(transducerId) as UIntOfflineParameter;
                    var uth = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(uthId) as FloatOfflineParameter;
                    var lth = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(lthId) as FloatOfflineParameter;
                    var compTempHi = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(compTempHiId) as FloatOfflineParameter;
                    var compTempLo = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(compTempLoId) as FloatOfflineParameter;
                    var damping = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(dampingId) as FloatOfflineParameter;
                    var delay = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(delayId) as UIntOfflineParameter;
                    var hardVersion = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(hardVersionId) as UIntOfflineParameter;
                    var softVersion = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(softVersionId) as UIntOfflineParameter;
                    var addr = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(addrId) as UIntOfflineParameter;
                    var uid = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(uIdId) as ULongOfflineParameter;

                    // Reply layout: byte 0 is the transducer, floats sit at 1, 5, 9, 13 and 17,
                    // 16-bit values at 21, 23, 25 and 27 are widened to uint, and a 48-bit UID
                    // starts at 29. The layout spans 35 bytes in all.
                    transducer.Value = (responses[index] as HartTransactionResponse).CommunicationData[0];
                    uth.Value = Conversion.GetFloat((responses[index] as HartTransactionResponse).CommunicationData, 1);
                    lth.Value = Conversion.GetFloat((responses[index] as HartTransactionResponse).CommunicationData, 5);
                    compTempHi.Value = Conversion.GetFloat((responses[index] as HartTransactionResponse).CommunicationData, 9);
                    compTempLo.Value = Conversion.GetFloat((responses[index] as HartTransactionResponse).CommunicationData, 13);
                    damping.Value = Conversion.GetFloat((responses[index] as HartTransactionResponse).CommunicationData, 17);
                    delay.Value = (uint)Conversion.GetUInt16Value((responses[index] as HartTransactionResponse).CommunicationData, 21);
                    hardVersion.Value = (uint)Conversion.GetUInt16Value((responses[index] as HartTransactionResponse).CommunicationData, 23);
                    softVersion.Value = (uint)Conversion.GetUInt16Value((responses[index] as HartTransactionResponse).CommunicationData, 25);
                    addr.Value = (uint)Conversion.GetUInt16Value((responses[index] as HartTransactionResponse).CommunicationData, 27);
                    uid.Value = Conversion.GetUInt48Value((responses[index] as HartTransactionResponse).CommunicationData, 29);
                }
            }
            catch (Exception e)
            {
                // Logged and swallowed like the other mappers; PT info parameters already written
                // in this loop keep their values.
                _deviceModel.DtmComponent.Logger.LogError(this, e, e.Message);
            }
          
        }

        /// <summary>
        /// Reply layout: bytes 0-3 transducer serial number, byte 4 unit, floats at 5 (max), 9
        /// (min), 13 (minimum span) and 17 (damping), byte 21 classification, byte 22 family, bytes
        /// 23-26 acquisition period, byte 27 properties. That is 28 bytes in all. Everything is
        /// written to ds.
        /// </summary>
        public void MapReadDeviceVariableResponses(FdtList<TransactionResponse> responses, ParameterModelCore ds)
        {
            try
            {
                // Exactly eight replies are required; any other count is logged and ds is left
                // unchanged.
                if (responses.Count != DeviceVariableResponses)
                    throw new Exception("Not enough responses.");

                for (int deviceVariableIndex = 0; deviceVariableIndex < DeviceVariableResponses; deviceVariableIndex++)
                {
                    // IDs are built from literal prefixes plus the index, e.g.
                    // "DeviceVariableUnit5", rather than from ParameterIds as in the other
                    // mappers.
                    var unitId = string.Format("DeviceVariableUnit{0}", deviceVariableIndex);
                    var minId = string.Format("DeviceVariableMin{0}", deviceVariableIndex);
                    var maxId = string.Format("DeviceVariableMax{0}", deviceVariableIndex);
                    var dampingId = string.Format("DeviceVariableDamping{0}", deviceVariableIndex);
                    var transducerSnId = string.Format("DeviceVariableTransducerSN{0}", deviceVariableIndex);
                    var minSpanId = string.Format("DeviceVariableMinimumSpan{0}", deviceVariableIndex);
                    var classificationId = string.Format("DeviceVariableClassification{0}", deviceVariableIndex);
                    var familyId = string.Format("DeviceVariableFamily{0}", deviceVariableIndex);
                    var acqPeriodId = string.Format("AcquisitionPeriod{0}", deviceVariableIndex);
                    var propertiesId = string.Format("DeviceVariableProperties{0}", deviceVariableIndex);

                    // Parameters are fetched through typed value interfaces, so any dataset whose
                    // parameters implement them can be filled. A parameter that is missing or of
                    // another type yields null, and its assignment throws.
                    var unit = ds.ParameterAccess.GetParameter(unitId) as IValueProperties<int>;
                    var min = ds.ParameterAccess.GetParameter(minId) as IValueProperties<float>;
                    var max = ds.ParameterAccess.GetParameter(maxId) as IValueProperties<float>;
                    var damping = ds.ParameterAccess.GetParameter(dampingId) as IValueProperties<float>;
                    var transducerSn = ds.ParameterAccess.GetParameter(transducerSnId) as IValueProperties<uint>;
                    var minSpan = ds.ParameterAccess.GetParameter(minSpanId) as IValueProperties<float>;
                    var classification = ds.ParameterAccess.GetParameter(classificationId) as IValueProperties<byte>;
                    var family = ds.ParameterAccess.GetParameter(familyId) as IValueProperties<byte>;
                    var acqPeriod = ds.ParameterAccess.GetParameter(acqPeriodId) as IValueProperties<uint>;
                    var properties = ds.ParameterAccess.GetParameter(propertiesId) as IValueProperties<byte>;

                    transducerSn.Value = Conversion.GetUInt32Value((responses[deviceVariableIndex] as HartTransactionResponse).CommunicationData, 0);
                    // The unit byte is reinterpreted as signed before widening to int, so 0xFF is
                    // stored as -1.
                    unit.Value = (sbyte)(responses[deviceVariableIndex] as HartTransactionResponse).CommunicationData[4];
                    max.Value = Conversion.GetFloat((responses[deviceVariableIndex] as HartTransactionResponse).CommunicationData, 5);
                    min.Value = Conversion.GetFloat((responses[deviceVariableIndex] as HartTransactionResponse).CommunicationData, 9);
                    minSpan.Value = Conversion.GetFloat((responses[deviceVariableIndex] as HartTransactionResponse).CommunicationData, 13);
                    damping.Value = Conversion.GetFloat((responses[deviceVariableIndex] as HartTransactionResponse).CommunicationData, 17);

                    classification.Value = (responses[deviceVariableIndex] as HartTransactionResponse).CommunicationData[21];
                    family.Value = (responses[deviceVariableIndex] as HartTransactionResponse).CommunicationData[22];
                    acqPeriod.Value = Conversion.GetUInt32Value((responses[deviceVariableIndex] as HartTransactionResponse).CommunicationData, 23);
                    properties.Value = (responses[deviceVariableIndex] as HartTransactionResponse).CommunicationData[27];
                }
            }
            catch (Exception e)
            {
                // Logging goes through the owning device model even when ds is a different
                // dataset.
                _deviceModel.DtmComponent.Logger.LogError(this, e, e.Message);
            }
        }

        /// <summary>
        /// For each index, emits a 2-byte unit write {index, unit} and then a 5-byte damping write
        /// {index, float}. The list therefore alternates unit and damping requests, 16 in all.
        /// </summary>
        private FdtList<TransactionRequest> GetWriteDeviceVariableReqests()
        {
            var requests = new FdtList<TransactionRequest>();

            for (int deviceVariableIndex = 0; deviceVariableIndex < DeviceVariableResponses; deviceVariableIndex++)
            {
                var writeUnitsRequest = new HartTransactionRequest() { CommandNumber = DeviceVariableWriteCmdNr, CommunicationData = new byte[2] };
                var writeDampigRequest = new HartTransactionRequest() { CommandNumber = DeviceVariableDampingWriteCmdNr, CommunicationData = new byte[5] };

                var unitId = string.Format("DeviceVariableUnit{0}", deviceVariableIndex);
                var dampingId = string.Format("DeviceVariableDamping{0}", deviceVariableIndex);

                var unit = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(unitId) as EnumerationOfflineParameter;
                var damping = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(dampingId) as FloatOfflineParameter;

                writeUnitsRequest.CommunicationData[0] = (byte)deviceVariableIndex;
                // The enumeration value is cut to its low byte, the reverse of the signed read in
                // MapReadDeviceVariableResponses, so -6 is sent as 250.
                writeUnitsRequest.CommunicationData[1] = (byte)unit.Value;

                writeDampigRequest.CommunicationData[0] = (byte)deviceVariableIndex;
                // The damping float fills bytes 1 to 4 of the 5-byte buffer.
                Conversion.SetFloat(damping.Value, writeDampigRequest.CommunicationData, 1);

                requests.Add(writeUnitsRequest);
                requests.Add(writeDampigRequest);
            }


            return requests;
        }

        private FdtList<TransactionRequest> GetWriteUserAlarmsReqests()
        {
            FdtList<TransactionRequest> requests = new FdtList<TransactionRequest>();

            // The first pass creates eight zero-filled 15-byte buffers. The second pass fills them
            // by position, which works because this list holds only these requests, in index
            // order.
            for (byte userAlarmIndex = 0; userAlarmIndex < UserAlarmResponses; userAlarmIndex++)
            {
                HartTransactionRequest request = new HartTransactionRequest()
                {
                    CommandNumber = UserAlarmWriteCmdNr,
                    CommunicationData = new byte[15]
                };

                requests.Add(request);
            }

            for (int userAlarmIndex = 0; userAlarmIndex < UserAlarmResponses; userAlarmIndex++)
            {
                // These use the same ID scheme as MapReadUserAlarmsResponses. There is no
                // try/catch here, so a missing parameter's null surfaces as an exception from
                // GetWriteRequests.
                var enabled = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(ParameterIds.UserAlarmId + userAlarmIndex.ToString()) as BoolOfflineParameter;
                var lowerLimit = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(ParameterIds.UserLowerLimitId + userAlarmIndex.ToString()) as FloatOfflineParameter;
                var upperLimit = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(ParameterIds.UserUpperLimitId + userAlarmIndex.ToString()) as FloatOfflineParameter;
                var limitUnits = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(ParameterIds.UserLimitUnitsId + userAlarmIndex.ToString()) as EnumerationOfflineParameter;
                var hysteresis = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(ParameterIds.HysteresisId + userAlarmIndex.ToString()) as FloatOfflineParameter;

                (requests[userAlarmIndex] as HartTransactionRequest).CommunicationData[0] = (byte)userAlarmIndex;
                (requests[userAlarmIndex] as HartTransactionRequest).CommunicationData[1] = Convert.ToByte(enabled.Value);
                (requests[userAlarmIndex] as HartTransactionRequest).CommunicationData[2] = (byte)limitUnits.Value;

                // Floats go at 3 (upper), 7 (lower) and 11 (hysteresis), the offsets the reply
                // mapper reads; 11 + 4 = 15 fills the buffer exactly.
                Conversion.SetFloat(upperLimit.Value, (requests[userAlarmIndex] as HartTransactionRequest).CommunicationData, 3);
                Conversion.SetFloat(lowerLimit.Value, (requests[userAlarmIndex] as HartTransactionRequest).CommunicationData, 7);
                Conversion.SetFloat(hysteresis.Value, (requests[userAlarmIndex] as HartTransactionRequest).CommunicationData, 11);
            }

            return requests;
        }
    }
}
