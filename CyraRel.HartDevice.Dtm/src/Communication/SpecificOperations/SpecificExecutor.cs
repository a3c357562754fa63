/*
 * Runs the device-family-specific read and write steps for a HART device, choosing the path by
 * substring tests on the device type string. A type containing "Mpt" hands the whole job to a
 * linearization helper built per call. Any other type gathers requests from the Msp and Mpc
 * helpers into one list and sends them as a single attended transaction. It then blocks until the
 * transaction finishes and, when reading, passes the replies back to those helpers. Both helpers
 * are created once in the constructor over the same device model, and transaction progress goes to
 * the caller's callback with a fixed message.
 */
using CyraRel.MpcSpecific.Dtm;
using CyraRel.MptSpecific.Dtm;
using CyraRel.MspSpecific.Dtm;
using Fdt;
using Fdt.Communication;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using MmSoftware.DtmManager.Communication;
using MmSoftware.DtmManager.FdtIntegration;
using System;
using System.Windows;

namespace CyraRel.HartDevice.Dtm.Communication.SpecificOperations
{
    public class SpecificExecutor
    {
        #region Fields

        /// <summary>
        /// Builds the Msp request lists and maps their replies; it is used only when the device
        /// type contains "Msp".
        /// </summary>
        private MspSpecificOperations _mspOperations;
        /// <summary>
        /// Its requests are added when the type contains "Msp" or "Mpc", and its MapResponses runs
        /// after each non-Mpt read.
        /// </summary>
        private MpcLinearizationOperations _mpcLinearizationOperations;

        #endregion

        #region Constructors

        /// <summary>
        /// Stores the inputs and builds both helpers from the same model; the helpers are created
        /// here even when the type selects the Mpt path, which uses neither.
        /// </summary>
        public SpecificExecutor(DeviceModelBase deviceModel, ProgressCallback progressCallback, string deviceDtmType)
        {
            this._deviceModel = deviceModel;
            this._progressCallback = progressCallback;
            this._deviceDtmType = deviceDtmType;

            this._mspOperations = new MspSpecificOperations(this._deviceModel);
            this._mpcLinearizationOperations = new MpcLinearizationOperations(this._deviceModel);
        }

        #endregion

        #region Properties

        private DeviceModelBase _deviceModel { get; set; }

        private ProgressCallback _progressCallback { get; set; }

        /// <summary>
        /// Tested with case-sensitive substring checks for "Mpt", "Msp" and "Mpc". "Mpt" is checked
        /// first, so a type containing both "Mpt" and "Msp" takes the Mpt path.
        /// </summary>
        private string _deviceDtmType { get; set; }

        #endregion

        #region Methods

        public void ReadSpecificCommands()
        {
            // Mpt devices use a separate helper that does its own reading and is given the
            // progress callback directly; a new instance is built on each call.
            if (this._deviceDtmType.Contains("Mpt"))
            {
                MptLinearizationOperations mptLinearizationOpeartions = new MptLinearizationOperations(this._deviceModel, this._progressCallback, this._deviceDtmType);
                mptLinearizationOpeartions.ReadLinearization();
            }
            else
            {
                // The transaction runs over the model's communication provider and DTM component
                // as an attended operation.
                TransactionJob transactionJob = new TransactionJob(this._deviceModel.CommunicationProvider, this._deviceModel.DtmComponent, DtmOperationExecutionType.Attended);

                // Execute transaction job to read all data for attended operation
                IAsyncResult asyncResult = transactionJob.BeginExecute(
                               this.GetReadRequestList(),
                               delegate (IAsyncResult ar)
                               {
                                   // No special handling
                               },
                               delegate (ProgressInfo progressinfo, object asyncState)
                               {
                                   // Report transaciton progress
                                   this.ReadDataJobProgress(progressinfo, asyncState, this._progressCallback);
                               },
                               null);

                // EndExecute blocks until the transaction completes and rethrows its failure here;
                // the exception is logged and rethrown, so callers can tell a failed read
                // from a successful one.
                try
                {
                    // Get Response
                    FdtList<TransactionResponse> responses = transactionJob.EndExecute(asyncResult);
                    // Both mappers receive the full combined reply list, so each must pick out
                    // only its own replies; the Msp mapper runs only when Msp requests were added.
                    if (this._deviceDtmType.Contains("Msp"))
                    {
                        this._mspOperations.MapResponses(responses);
                    }
                    this._mpcLinearizationOperations.MapResponses(responses);
                }
                catch (Exception e)
                {
                    this._deviceModel.DtmComponent.Logger.LogError(this, e, "An exception occured during specific operations reading");
                    throw;
                }
            }
        }

        /// <summary>
        /// Uses the same type selection as ReadSpecificCommands, but the replies are not mapped
        /// back, since only success or failure is reported.
        /// </summary>
        public void WriteSpecificCommands()
        {
            if (this._deviceDtmType.Contains("Mpt"))
            {
                MptLinearizationOperations mptLinearizationOperations = new MptLinearizationOperations(this._deviceModel, this._progressCallback, this._deviceDtmType);
                mptLinearizationOperations.WriteLinearization();
            }
            else
            {
                TransactionJob transactionJob = new TransactionJob(this._deviceModel.CommunicationProvider, this._deviceModel.DtmComponent, DtmOperationExecutionType.Attended);

                // Execute transaction job to write all data for attended operation
                IAsyncResult asyncResult = transactionJob.BeginExecute(
                               this.GetWriteRequestList(),
                               delegate (IAsyncResult ar)
                               {
                                   // No special handling
                               },
                               delegate (ProgressInfo progressinfo, object asyncState)
                               {
                                   // Report transaciton progress
                                   this.ReadDataJobProgress(progressinfo, asyncState, this._progressCallback, "Writing Device Variables Parameters");
                               },
                               null);

                // A write failure is logged and rethrown, so the caller learns that the device was
                // not updated.
                try
                {
                    // Get Response
                    transactionJob.EndExecute(asyncResult);                    
                }
                catch (Exception e)
                {
                    this._deviceModel.DtmComponent.Logger.LogError(this, e, "An exception occured during specific operations writing");
                    throw;
                }
            }
        }

        /// <summary>
        /// Msp requests are added before the Mpc linearization ones, so the combined list holds
        /// them in that order. For example, a type containing "Msp" gets both sets, one containing
        /// only "Mpc" gets just the linearization set, and one containing neither gives an empty
        /// list.
        /// </summary>
        private FdtList<TransactionRequest> GetReadRequestList()
        {
            FdtList<TransactionRequest> requests = new FdtList<TransactionRequest>();

            if (this._deviceDtmType.Contains("Msp"))
            {  
                this._mspOperations.GetReadRequests().ForEach(x => requests.Add(x));
            }           
            // Msp devices also need the Mpc linearization requests, so both substrings select this
            // block.
            if (this._deviceDtmType.Contains("Msp") || this._deviceDtmType.Contains("Mpc"))
            {
                this._mpcLinearizationOperations.GetReadRequests().ForEach(x => requests.Add(x));
            }          

            return requests;
        }

        /// <summary>
        /// Built the same way as the read list, but from each helper's write requests and in the
        /// same order.
        /// </summary>
        private FdtList<TransactionRequest> GetWriteRequestList()
        {
            FdtList<TransactionRequest> requests = new FdtList<TransactionRequest>();

            if (this._deviceDtmType.Contains("Msp"))
            {
                this._mspOperations.GetWriteRequests().ForEach(x => requests.Add(x));
            }
            if (this._deviceDtmType.Contains("Msp") || this._deviceDtmType.Contains("Mpc"))
            {
                this._mpcLinearizationOperations.GetWriteRequests().ForEach(x => requests.Add(x));
            }

            return requests;
        }

        /// <summary>
        /// The default message serves reading, and the write path passes its own text.
        /// </summary>
        private void ReadDataJobProgress(ProgressInfo progressinfo, object asyncState, ProgressCallback progressCallback, string message = "Reading Device Variables Parameters")
        {
            // Nothing is reported when the transaction gives no progress info or the caller
            // supplied no callback.
            if (progressinfo != null && progressCallback != null)
            {
                // Reading and writing each show their own message; only the percentage is carried
                // over from the transaction's progress.
                ProgressInfo progres = new ProgressInfo(progressinfo.PercentComplete) { Message = message };
                // asyncState is handed on unchanged together with the new progress object.
                progressCallback(progres, asyncState);
            }
        }

        #endregion
    }
}
