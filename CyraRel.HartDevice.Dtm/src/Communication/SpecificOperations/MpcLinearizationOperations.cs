/*
 * Moves a linearization table of 21 X/Y points between the offline dataset parameters
 * LinearX_n/LinearY_n and the device, three points per HART transaction. Reads are seven
 * command-136 requests that carry only a one-byte block index. The caller executes them and passes
 * all responses to MapResponses, which keeps the command-136 replies and unpacks them into the
 * parameters. Writes are seven 25-byte command-135 requests, each packed from the parameters.
 * Values are divided by 100 when sent and multiplied by 100 when received.
 */
namespace CyraRel.HartDevice.Dtm.Communication.SpecificOperations
{
    using System;
    using Fdt;
    using Fdt.Communication;
    using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
    using CyraRel.HartDevice.Dtm;
    using MmSoftware.DtmManager.Communication;
    using MmSoftware.DtmManager.Dataset;
    using MmSoftware.DtmManager.FdtIntegration;
    using CyraRel.HartDevice.Dtm.Shared;
    using MmSoftware.DtmManager.Parameter.ParameterAccess;
    using MmSoftware.DtmManager.Parameter.Types;
    using MmSoftware.DtmManager.Parameter;

    public class MpcLinearizationOperations
    {
        private DeviceModelBase _deviceModel;
        private const int ReadCmdNr = 136;
        private const int WriteCmdNr = 135;
        /// <summary>
        /// Seven blocks of three points give the 21 points that both the read and the write loops
        /// walk.
        /// </summary>
        private const int ResponsesCount = 7;

        public MpcLinearizationOperations(DeviceModelBase deviceModel)
        {
            this._deviceModel = deviceModel;
        }

        public FdtList<TransactionRequest> GetReadRequests()
        {
            // The helper's list is copied into a new one, so the caller receives a separate list.
            var requests = new FdtList<TransactionRequest>();

            this.GetReadLinearizationReqests().ForEach((x) => requests.Add(x));
            return requests;
        }

        public FdtList<TransactionRequest> GetWriteRequests()
        {
            var requests = new FdtList<TransactionRequest>();

            this.GetWriteLinearizationReqests().ForEach((x) => requests.Add(x));
            return requests;
        }

        /// <summary>
        /// Every item must be a HartTransactionResponse, because the cast result is used without a
        /// null check. Responses to other commands are dropped, so a mixed response list can be
        /// passed in.
        /// </summary>
        public void MapResponses(FdtList<TransactionResponse> responses)
        {
            var linearizationResponses = new FdtList<TransactionResponse>();
            responses.ForEach(t =>
            {
                if ((t as Fdt.Communication.Hart.HartTransactionResponse).CommandNumber == ReadCmdNr)
                {
                    linearizationResponses.Add(t);
                }
            });

            this.MapLinearizationResponses(linearizationResponses);
        }

        /// <summary>
        /// Expects exactly seven responses with responses[k] holding block k. Point i comes from
        /// response i / 3 at byte offset (i % 3) * 8 for X and 4 bytes further for Y. For example,
        /// point 7 reads X at offset 8 and Y at offset 12 of response 2.
        /// </summary>
        private void MapLinearizationResponses(FdtList<TransactionResponse> responses)
        {
            try
            {
                // Any other count is raised here and logged by the catch below, so no parameter
                // changes.
                if (responses.Count != ResponsesCount)
                {
                    throw new Exception("Not enough responses.");
                }

                for (int i = 0; i < (ResponsesCount * 3); i++)
                {
                    var lineraXName = String.Format("LinearX_{0}", i);
                    var lineraYName = String.Format("LinearY_{0}", i);
                    FloatOfflineParameter lXParameter = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(lineraXName) as FloatOfflineParameter;
                    FloatOfflineParameter lYParameter = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(lineraYName) as FloatOfflineParameter;
                    // Multiplying by 100 reverses the division applied on write. For example, a
                    // device value of 2.5 becomes 250.
                    lXParameter.Value = (responses[i / 3] as Fdt.Communication.Hart.HartTransactionResponse).CommunicationData.GetFloat((i % 3) * 8) * 100;
                    lYParameter.Value = (responses[i / 3] as Fdt.Communication.Hart.HartTransactionResponse).CommunicationData.GetFloat((i % 3) * 8 + 4) * 100;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the caller cannot tell that mapping
                // failed. A failure partway through the loop leaves the earlier points already
                // updated.
                this._deviceModel.DtmComponent.Logger.LogError(this, ex, ex.Message);
            }
        }

        private FdtList<TransactionRequest> GetReadLinearizationReqests()
        {
            var trs = new FdtList<TransactionRequest>();

            // Block indices run from 0 to 6 and are the only payload of each read request.
            for (byte id = 0; id < ResponsesCount; id++)
            {
                Fdt.Communication.Hart.HartTransactionRequest tr = new Fdt.Communication.Hart.HartTransactionRequest()
                {
                    CommandNumber = ReadCmdNr,
                    CommunicationData = new byte[] { id }
                };
                trs.Add(tr);
            }

            return trs;
        }

        private FdtList<TransactionRequest> GetWriteLinearizationReqests()
        {
            var trs = new FdtList<TransactionRequest>();
            // A new request is created at every third point before that point is packed, so trs[i
            // / 3] always refers to the request just added.
            for (var i = 0; i < 21; i++)
            {
                if (i % 3 == 0)
                {
                    var tr = new Fdt.Communication.Hart.HartTransactionRequest()
                    {
                        CommandNumber = WriteCmdNr,
                        CommunicationData = new byte[25]
                    };

                    // Bytes 0 to 23 hold three X/Y pairs of 8 bytes each, and byte 24 holds the
                    // block index. For example, point 5 goes to request 1, with X at offset 16 and
                    // Y at offset 20.
                    tr.CommunicationData[24] = Convert.ToByte(i / 3);

                    trs.Add(tr);
                }

                var lineraXName = String.Format("LinearX_{0}", i);
                var lineraYName = String.Format("LinearY_{0}", i);
                FloatOfflineParameter lXParameter = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(lineraXName) as FloatOfflineParameter;
                FloatOfflineParameter lYParameter = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(lineraYName) as FloatOfflineParameter;

                // Dividing by 100 reverses the read scaling. For example, a parameter value of 250
                // is sent as 2.5.
                Conversion.SetFloat((lXParameter.Value) / 100, (trs[i / 3] as Fdt.Communication.Hart.HartTransactionRequest).CommunicationData, (i % 3) * 8);
                Conversion.SetFloat((lYParameter.Value) / 100, (trs[i / 3] as Fdt.Communication.Hart.HartTransactionRequest).CommunicationData, (i % 3) * 8 + 4);
            }

            return trs;
        }
    }
}
