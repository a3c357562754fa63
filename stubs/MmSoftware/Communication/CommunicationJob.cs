// Stand-in for the DTM framework (MmSoftware.DtmManager.Communication): reads and writes parameters of a working
// copy through the bus mapping. Each HART command that carries a requested parameter is sent once, its request
// encoded from the working copy and its response decoded into it; at the end the working copy's changes go into
// the dataset, except the values to write that no command wrote or that the device refused: those parameters keep
// their old values. A command the device refuses marks its parameters with the response code (property ERROR_MSG of
// the online dataset's parameter) and as insecure, and so does a parameter that no command reads or writes.
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Fdt.Communication;
using Fdt.Communication.Hart;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using MmSoftware.DtmManager.Communication.BusMapping;
using MmSoftware.DtmManager.Communication.Hart;
using MmSoftware.DtmManager.FdtIntegration;
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.Parameter;
using MmSoftware.DtmManager.Parameter.Interfaces.Base;
using MmSoftware.DtmManager.Parameter.Types;

namespace MmSoftware.DtmManager.Communication
{
    public class CommunicationJob
    {
        private readonly DeviceModelBase deviceModel;
        private readonly IWorkingCopy workingCopy;
        private readonly DtmOperationExecutionType executionType;
        private readonly List<string> readIds = new List<string>();
        private readonly List<string> writeIds = new List<string>();
        private bool cancelled;

        public CommunicationJob(DeviceModelBase deviceModel, IWorkingCopy workingCopy, DtmOperationExecutionType executionType, ResourceToken title)
        {
            this.deviceModel = deviceModel;
            this.workingCopy = workingCopy;
            this.executionType = executionType;
            this.Title = title;
        }

        public ResourceToken Title { get; }

        public void AddReadRequest(ParameterReadRequest request)
        {
            this.readIds.Add(request.ParameterId);
        }

        public void AddWriteRequest(ParameterWriteRequest request)
        {
            this.writeIds.Add(request.ParameterId);
        }

        public IAsyncResult BeginExecute(AsyncCallback callback, ProgressCallback progressCallback, object asyncState)
        {
            var operation = new ManualDtmOperation(callback, asyncState);
            this.deviceModel.DtmComponent.DtmOperation.Run(this.executionType, operation, () =>
            {
                this.Execute(progressCallback, asyncState);
                operation.SetCompleted();
            });
            return operation;
        }

        /// <summary>Waits for the job; throws the exception it ended with.</summary>
        public void EndExecute(IAsyncResult asyncResult)
        {
            ((ManualDtmOperation)asyncResult).Wait();
        }

        /// <summary>The job stops before its next command.</summary>
        public void CancelExecute(IAsyncResult asyncResult)
        {
            this.cancelled = true;
        }

        private void Execute(ProgressCallback progressCallback, object asyncState)
        {
            BusMappingModel mapping = this.deviceModel.GetBusMapping(this.deviceModel.CommunicationProvider.ProtocolId);
            this.readIds.Where(id => mapping.GetReadCommand(id) == null).ToList().ForEach(id => this.MarkError(id, "No command reads the parameter."));
            this.writeIds.Where(id => mapping.GetWriteCommand(id) == null).ToList().ForEach(id => this.MarkError(id, "No command writes the parameter."));
            List<HartCommand> commands = this.readIds.Select(mapping.GetReadCommand)
                                             .Concat(this.writeIds.Select(mapping.GetWriteCommand))
                                             .Where(c => c != null).Distinct().ToList();
            for (int i = 0; i < commands.Count; i++)
            {
                if (this.cancelled)
                {
                    throw new OperationCanceledException();
                }

                this.Send(commands[i]);
                progressCallback?.Invoke(new ProgressInfo((i + 1) * 100 / commands.Count) { Message = this.deviceModel.ResourceProvider.TranslateToken(this.Title) }, asyncState);
            }

            foreach (string id in this.writeIds.Where(id => this.deviceModel.OnlineDataset?.ParameterAccess.GetParameter(id)?.GetProperty((ushort)PropertyNames.ERROR_MSG) != null))
            {
                ((ParameterWithBaseProperties)this.workingCopy.ParameterAccess.GetParameter(id)).IsDirty = false;
            }

            this.workingCopy.ApplyChanges();
        }

        private void Send(HartCommand command)
        {
            byte[] data = command.EncodeRequest(id => (this.workingCopy.ParameterAccess.GetParameter(id) as IValueProperties)?.GetValue());
            var request = new HartTransactionRequest(command.CommandNumber) { CommunicationData = data };
            var response = (HartTransactionResponse)this.deviceModel.CommunicationProvider.SendRequests(new FdtList<TransactionRequest>(request))[0];
            string error = response.ResponseCode == 0 ? null : "Response code " + response.ResponseCode;
            foreach (HartParameterCommandData field in command.RequestData.Concat(command.ResponseData).OfType<HartParameterCommandData>())
            {
                this.MarkError(field.ParameterId, error);
            }

            if (error == null)
            {
                var decoded = new List<string>();
                try
                {
                    command.DecodeResponse(response.CommunicationData, (id, value) =>
                    {
                        decoded.Add(id);
                        try
                        {
                            (this.workingCopy.ParameterAccess.GetParameter(id) as IValueProperties)?.SetValue(value);
                        }
                        catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException)
                        {
                            this.MarkError(id, "Value " + value + " does not fit");
                        }
                    });
                }
                catch (ArgumentException ex)
                {
                    // A field the device filled with no valid value (a date of day 0, for example); the fields
                    // after it stay undecoded.
                    foreach (HartParameterCommandData field in command.ResponseData.OfType<HartParameterCommandData>().Where(f => !decoded.Contains(f.ParameterId)))
                    {
                        this.MarkError(field.ParameterId, ex.Message);
                    }
                }
            }
        }

        /// <summary>Sets or clears the error of the online parameter; a parameter with an error is insecure.</summary>
        private void MarkError(string parameterId, string error)
        {
            IParameter parameter = this.deviceModel.OnlineDataset?.ParameterAccess.GetParameter(parameterId);
            if (parameter != null && (error != null || parameter.GetProperty((ushort)PropertyNames.ERROR_MSG) != null))
            {
                parameter.SetProperty((ushort)PropertyNames.ERROR_MSG, error);
            }

            if (parameter is IOnlineProperties online)
            {
                online.IsInsecure = error != null;
            }
        }
    }
}
