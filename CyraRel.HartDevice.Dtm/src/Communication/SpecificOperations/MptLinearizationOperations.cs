/*
 * Reads and writes two linearization tables when the DTM type string contains "Mpt": an output
 * table over command 148 and an input table over command 149. A read first probes each table with
 * a single record-1 request to learn its record count. It then keeps that many of 60 prepared
 * per-record requests in OutputTransactionRequest or InputTransactionRequest. Next it sends the
 * output requests followed by the input requests in one foreground job and splits the responses
 * back by count. InitParameters writes the replies into the X/Y parameters, locks unused rows and
 * records the table counts and status flags. A write builds a leading request plus one request per
 * record for each table, scaling output values by 100 and leaving input values unscaled.
 */
namespace CyraRel.HartDevice.Dtm.Communication.SpecificOperations
{
    using System;
    using System.Linq;
    using Fdt;
    using Fdt.Communication;
    using Fdt.Communication.Hart;
    using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
    using MmSoftware.DtmManager.Communication;
    using MmSoftware.DtmManager.Dataset;
    using MmSoftware.DtmManager.FdtIntegration;
    using CyraRel.HartDevice.Dtm.Shared;
    using CyraRel.MptSpecific.Dtm;
    using MmSoftware.DtmManager.Globalization;
    using MmSoftware.DtmManager.Parameter.Types;
    using MmSoftware.DtmManager.Parameter;

    public class MptLinearizationOperations
    {
        private DeviceModelBase _deviceModel { get; set; }

        private ProgressCallback _progressCallback { get; set; }

        private string _deviceDtmType { get; set; }

        /// <summary>
        /// Set by ReadLinearizationForMpt only when its probe succeeds. If a probe throws, the list
        /// from the previous read, or the empty list from the constructor, stays in place.
        /// </summary>
        private FdtList<TransactionRequest> InputTransactionRequest;
        private FdtList<TransactionRequest> OutputTransactionRequest;

        public MptLinearizationOperations(DeviceModelBase deviceModel, ProgressCallback progressCallback, string deviceDtmType)
        {
            this._deviceModel = deviceModel;
            this._progressCallback = progressCallback;
            this._deviceDtmType = deviceDtmType;
            this.InputTransactionRequest = new FdtList<TransactionRequest>();
            this.OutputTransactionRequest = new FdtList<TransactionRequest>();
        }

        /// <summary>
        /// The output probe runs before the input probe, and output requests come first in the
        /// combined job. The response split below relies on that order.
        /// </summary>
        public void ReadLinearization()
        {
            if (this._deviceDtmType.Contains("Mpt"))
            {
                this.ReadLinearizationForMpt("Output", 148);
                this.ReadLinearizationForMpt("Input", 149);
                // The full read runs when either probe reported records, so an empty input table
                // does not keep the output table from being read.
                if (this.OutputTransactionRequest.Count > 0 || this.InputTransactionRequest.Count > 0)
                {
                    // After this append, OutputTransactionRequest holds both tables. Its count
                    // minus the input count is therefore the number of output records.
                    foreach (TransactionRequest tr in this.InputTransactionRequest)
                    {
                        this.OutputTransactionRequest.Add(tr);
                    }
                    TransactionJob transactionJob = new TransactionJob(this._deviceModel.CommunicationProvider, this._deviceModel.DtmComponent, DtmOperationExecutionType.Foreground);
                    IAsyncResult readDataJobResult = transactionJob.BeginExecute(this.OutputTransactionRequest, (ar) =>
                    {
                        return;
                    }, (progressinfo, asyncState) =>
                    {
                        this.ReadDataJobProgress(progressinfo, asyncState, this._progressCallback);
                    }, null);
                    // Unlike the probes, this call has no try/catch, so an exception from the job
                    // reaches the caller of ReadLinearization.
                    FdtList<TransactionResponse> responses = transactionJob.EndExecute(readDataJobResult);
                    // For example, with 5 output and 3 input records the combined list holds 8
                    // requests. Responses 0 to 4 fill the output rows and responses 5 to 7 fill
                    // the input rows.
                    this.InitParameters(0, this.OutputTransactionRequest.Count - this.InputTransactionRequest.Count, responses, "Output");
                    this.InitParameters(this.OutputTransactionRequest.Count - this.InputTransactionRequest.Count, responses.Count, responses, "Input");
                }
            }
        }

        /// <summary>
        /// Prepares 60 requests whose first data byte is 1 and whose second byte is the record
        /// number, from 1 to 60, but executes only the first one. The record count that
        /// InitParameters reads from that reply decides how many prepared requests are kept. For
        /// example, a reported count of 12 keeps the requests for records 1 to 12, and a count of 0
        /// keeps none.
        /// </summary>
        private void ReadLinearizationForMpt(string parameterHeaderId, byte cmd)
        {
            FdtList<TransactionRequest> trs = new FdtList<TransactionRequest>();
            FdtList<TransactionRequest> returntrs = new FdtList<TransactionRequest>();

            TransactionJob transactionJob = new TransactionJob(this._deviceModel.CommunicationProvider, this._deviceModel.DtmComponent, DtmOperationExecutionType.Foreground);

            for (Byte i = 1; i <= 60; i++)
            {
                var data = new byte[10];
                data[0] = 1; data[1] = i;
                HartTransactionRequest tr = new HartTransactionRequest()
                {
                    CommandNumber = cmd,
                    CommunicationData = data
                };
                // Only the record-1 request goes into the probe job, while all 60 go into the list
                // that is trimmed later.
                if (i == 1)
                {
                    trs.Add(tr);
                }
                returntrs.Add(tr);
            }
            IAsyncResult readDataJobResult = transactionJob.BeginExecute(trs, (ar) =>
            {
                return;
            }, (progressinfo, asyncState) =>
            {
                this.ReadDataJobProgress(progressinfo, asyncState, this._progressCallback);
            }, null);
            FdtList<TransactionResponse> respose = new FdtList<TransactionResponse>();
            try
            {
                respose = transactionJob.EndExecute(readDataJobResult);
                // Passing the range 0 to 1 reads just the probe reply. That fills row 0 and the
                // table information and locks rows 1 to 59 until the full read runs.
                int numberOfResponse = this.InitParameters(0, 1, respose, parameterHeaderId);
                // A reported count above 60 makes RemoveRange throw. The catch then logs the error
                // and the stored request list is left unchanged.
                returntrs.RemoveRange(numberOfResponse, returntrs.Count - numberOfResponse);
                if (parameterHeaderId == "Output")
                {
                    this.OutputTransactionRequest = returntrs;
                }
                else
                {
                    this.InputTransactionRequest = returntrs;
                }
            }
            catch (Exception ex)
            {
                this._deviceModel.DtmComponent.Logger.LogError(this, ex,
                string.Format("An exception occured in reading linear parameters", "ReadLinearizationParameters()"));
            }
        }

        /// <summary>
        /// Walks all 60 rows of the table named by parameterHeaderId. Rows below endIndex -
        /// startIndex take their values from responses[startIndex + row], and the remaining rows
        /// are made non-editable. Input parameters carry an "Input" prefix, while output parameters
        /// use the bare LinearX_n/LinearY_n names. Returns byte 11 of the last response read, or 0
        /// when the range is empty.
        /// </summary>
        private Int32 InitParameters(Int32 startIndex, Int32 endIndex, FdtList<TransactionResponse> responses, string parameterHeaderId)
        {
            Int32 index = startIndex;
            Int32 count = endIndex - startIndex;
            Int32 numberOfRecords = 0;
            for (int i = 0; i < 60; i++)
            {
                var lineraXName = parameterHeaderId == "Input" ? string.Format("{0}LinearX_{1}",parameterHeaderId, i) : string.Format("LinearX_{0}", i);
                var lineraYName = parameterHeaderId == "Input" ? string.Format("{0}LinearY_{1}",parameterHeaderId, i) : string.Format("LinearY_{0}", i);
                FloatOfflineParameter lXParameter = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(lineraXName) as FloatOfflineParameter;
                FloatOfflineParameter lYParameter = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(lineraYName) as FloatOfflineParameter;
                if (i < count)
                {
                    // Byte 11 of each reply is the table's record count. A reply where it is 0
                    // leaves that row's values and editability untouched.
                    numberOfRecords = (responses[index] as HartTransactionResponse).CommunicationData[11];
                    if (numberOfRecords != 0)
                    {
                        lXParameter.IsEditable = true;
                        lYParameter.IsEditable = true;
                        int scaleNumber = parameterHeaderId == "Input" ? 1 : 100;
                        // X is read as a float at byte 2 and Y at byte 6. These are the same
                        // offsets that the write requests use. Only output values are multiplied
                        // by 100.
                        lXParameter.Value = (responses[index] as HartTransactionResponse).CommunicationData.GetFloat(2) * scaleNumber;
                        lYParameter.Value = (responses[index] as HartTransactionResponse).CommunicationData.GetFloat(6) * scaleNumber;
                        // In common response
                        if(i == 0){
                            (_deviceModel.OfflineDataset.ParameterAccess.GetParameter(parameterHeaderId + ParameterIds.TableNumbOfRecordsId) as IntOfflineParameter).Value = numberOfRecords;
                            (_deviceModel.OfflineDataset.ParameterAccess.GetParameter(parameterHeaderId + ParameterIds.TableMaxRecordsId) as IntOfflineParameter).Value = (responses[index] as HartTransactionResponse).CommunicationData[12];
                            (_deviceModel.OfflineDataset.ParameterAccess.GetParameter(parameterHeaderId + ParameterIds.TableMinRecordsId) as IntOfflineParameter).Value = (responses[index] as HartTransactionResponse).CommunicationData[13];
                            // Only the first reply carries table-wide data: byte 11 gives the
                            // record count, and bytes 12 and 13 give the maximum and minimum
                            // record parameters. The status checkboxes come from bytes 10 and 14.
                            for (int j = 0; j < 8; j++)
                            {
                                // Enum.GetName returns null when no member has the value 1 << j. A
                                // bit without a named flag therefore hides its checkbox.
                                var tableInfoStatusEnumName = Enum.GetName(typeof(UserTableInfoStatusFlags), 1 << j);
                                var tableStatusEnumName = Enum.GetName(typeof(UserTableStatusFlags), 1 << j);
                                var tableInfoStatusParameterName = string.Format(parameterHeaderId + ParameterIds.TableInfoStatusId + "{0}", j);
                                var tableStatusParameterName = string.Format(parameterHeaderId + ParameterIds.TableStatusId + "{0}", j);

                                BoolOfflineParameter tableInfoStatusParameter = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(tableInfoStatusParameterName) as BoolOfflineParameter;
                                BoolOfflineParameter tableStatusParameter = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(tableStatusParameterName) as BoolOfflineParameter;
                                if (tableInfoStatusEnumName == null)
                                {
                                    tableInfoStatusParameter.Visible = false;
                                }
                                else
                                {
                                    tableInfoStatusParameter.Visible = true;
                                    var statusByte = (responses[index] as HartTransactionResponse).CommunicationData[10];
                                    // Each checkbox shows one bit of the status byte. For example,
                                    // 0x05 in byte 10 sets the checkboxes for bits 0 and 2.
                                    tableInfoStatusParameter.Value = (statusByte & (1 << j)) == 0 ? false : true;
                                    // The checkbox label is built from the flag's enum member
                                    // name, so renaming a member changes the label lookup.
                                    tableInfoStatusParameter.Label = new ResourceToken(String.Empty,tableInfoStatusEnumName);
                                }

                                if (tableStatusEnumName == null)
                                {
                                    tableStatusParameter.Visible = false;
                                }
                                else
                                {

                                    tableStatusParameter.Visible = true;
                                    var statusByte = (responses[index] as HartTransactionResponse).CommunicationData[14];
                                    tableStatusParameter.Value = (statusByte & (1 << j)) == 0 ? false : true;
                                    tableStatusParameter.Label = new ResourceToken(String.Empty,tableStatusEnumName);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Rows beyond the range keep their old values but can no longer be edited.
                    lXParameter.IsEditable = false;
                    lYParameter.IsEditable = false;
                }
                // The response index advances on every row, but it is only used while the row is
                // within the range.
                index++;
            }
            return numberOfRecords;
        }

        /// <summary>
        /// Builds a fixed leading request followed by one request per record, based on the table's
        /// record count parameter. When that parameter is dirty, an empty list is returned and
        /// nothing is sent for this table.
        /// </summary>
        private FdtList<TransactionRequest> WriteLinearizationForMpt(string parameterHeaderId, byte cmd)
        {
            
            FdtList<TransactionRequest> trs = new FdtList<TransactionRequest>();
            var numbOfRecordsParameter = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(parameterHeaderId + ParameterIds.TableNumbOfRecordsId) as IntOfflineParameter;
            if (numbOfRecordsParameter.IsDirty == true)
            {
                return new FdtList<TransactionRequest>();
            }
            HartTransactionRequest tr = new HartTransactionRequest()
                {
                    CommandNumber = cmd,
                    CommunicationData = new byte[] { 5, 120, 0, 0, 0, 0, 0, 0, 0, 0 }
                };
            trs.Add(tr);
            for (int i = 0; i < numbOfRecordsParameter.Value; i++)
            {
                
                var linearXName = parameterHeaderId == "Input" ? string.Format("{0}LinearX_{1}",parameterHeaderId, i) : string.Format("LinearX_{0}", i);
                var linearYName = parameterHeaderId == "Input" ? string.Format("{0}LinearY_{1}",parameterHeaderId, i) : string.Format("LinearY_{0}", i);
                FloatOfflineParameter lXParameter = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(linearXName) as FloatOfflineParameter;
                FloatOfflineParameter lYParameter = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(linearYName) as FloatOfflineParameter;
                
                var data = new byte[10];
                // Each record uses first data byte 3 and a 1-based record number, which matches
                // the numbering in the read probes.
                data[0] = 3; data[1] = (byte)(i+1);
                int scaleNumber = parameterHeaderId == "Input" ? 1 : 100;
                // Dividing reverses the read scaling. For example, an output X of 250 is sent as
                // 2.5, while input values go out unchanged.
                Conversion.SetFloat((lXParameter.Value) / scaleNumber, data, 2);
                Conversion.SetFloat(lYParameter.Value / scaleNumber, data, 6);
                tr = new HartTransactionRequest()
                {
                    CommandNumber = cmd,
                    CommunicationData = data
                };
                trs.Add(tr);
            }
            return trs;
        }

        /// <summary>
        /// Sends the output table's requests, then the input table's, in one foreground job. The
        /// job starts even when both lists are empty.
        /// </summary>
        public void WriteLinearization()
        {
            if (this._deviceDtmType.Contains("Mpt"))
            {
                FdtList<TransactionRequest> trs = this.WriteLinearizationForMpt("Output", 148);
                FdtList<TransactionRequest> inputTrs = this.WriteLinearizationForMpt("Input", 149);
                foreach (TransactionRequest tr in inputTrs)
                {
                    trs.Add(tr);
                }
                TransactionJob transactionJob = new TransactionJob(this._deviceModel.CommunicationProvider, this._deviceModel.DtmComponent, DtmOperationExecutionType.Foreground);
                IAsyncResult writeDataJobResult = transactionJob.BeginExecute(trs, (ar) =>
                {
                    return;
                }, (progressinfo, asyncState) =>
                {
                    this.WriteDataJobProgress(progressinfo, asyncState, this._progressCallback);
                }, null);
                try
                {
                    // The responses are discarded and errors are only logged, so the offline
                    // dataset is never changed by a write.
                    transactionJob.EndExecute(writeDataJobResult);
                }
                catch (Exception ex)
                {
                    this._deviceModel.DtmComponent.Logger.LogError(this, ex,
                    string.Format("An exception occured in Writing linear parameters", "WriteLinearizationParameters()"));
                }
            }
        }

        /// <summary>
        /// Callback method providing info about Upload data progress. 
        /// </summary>
        /// <param name="progressinfo"></param>
        /// <param name="asyncState"></param>
        private void ReadDataJobProgress(ProgressInfo progressinfo, object asyncState, ProgressCallback progressCallback)
        {
            // A fresh ProgressInfo carries over only the percentage and replaces the message with
            // a fixed text. When either the progress info or the callback is null, nothing is
            // reported.
            if (progressinfo != null && progressCallback != null)
            {
                ProgressInfo info = new ProgressInfo(progressinfo.PercentComplete);
                info.Message = "Reading Linearization Parameters";
                progressCallback(info, asyncState);
            }
        }

        /// <summary>
        /// Callback method providing info about Download data progress. 
        /// </summary>
        /// <param name="progressinfo"></param>
        /// <param name="asyncState"></param>
        private void WriteDataJobProgress(ProgressInfo progressinfo, object asyncState, ProgressCallback progressCallback)
        {
            if (progressinfo != null && progressCallback != null)
            {
                // Mirrors the read callback, but reports a fixed message for writing.
                ProgressInfo info = new ProgressInfo(progressinfo.PercentComplete);
                info.Message = "Writing Linearization Parameters";
                progressCallback(info, asyncState);
            }
        }
    }
}
