// Stand-in for the DTM framework (MmSoftware.DtmManager.ParameterExposure): the common part of the frame's data
// access to the DTM: the data items are the parameters of a dataset; a read answers each id with its value, a write
// sets each value through a working copy (text is converted to the parameter's own type).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Fdt;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Dtm.DataAccess;
using MmSoftware.DtmManager.FdtIntegration;
using MmSoftware.DtmManager.Parameter;
using MmSoftware.DtmManager.Parameter.Interfaces.Base;
using MmSoftware.DtmManager.Parameter.Types;

namespace MmSoftware.DtmManager.ParameterExposure
{
    public abstract class DataAccessBase
    {
        private readonly DtmOperationExecutionType executionType;

        protected DataAccessBase(DeviceModelBase deviceModel, DtmOperationExecutionType executionType)
        {
            this.DeviceModel = deviceModel;
            this.executionType = executionType;
        }

        public DeviceModelBase DeviceModel { get; }

        protected abstract ParameterModelCore Dataset { get; }

        public DataInfo GetDataInfo()
        {
            return this.Run<DataInfo>((operation, token) => this.GetDataInfo(operation, token, null));
        }

        public FdtList<ResponseInfo> Read(FdtList<ReadRequest> readRequests)
        {
            return this.Run<FdtList<ResponseInfo>>((operation, token) => this.Read(operation, token, readRequests, null));
        }

        public FdtList<ResponseInfo> Write(FdtList<WriteRequest> writeRequests)
        {
            return this.Run<FdtList<ResponseInfo>>((operation, token) => this.Write(operation, token, writeRequests, null));
        }

        protected virtual void GetDataInfo(ManualDtmOperation<DataInfo> operation, DtmOperationCancellationToken cancellationToken, ProgressCallback progress)
        {
            var info = new DataInfo();
            foreach (IParameter parameter in this.Dataset.ParameterAccess.AllParameters)
            {
                var properties = parameter as IBaseProperties;
                info.DataItems.Add(new DataItem
                {
                    Id = parameter.Id,
                    Label = this.DeviceModel.ResourceProvider.TranslateToken(properties?.Label),
                    Unit = this.DeviceModel.ResourceProvider.TranslateToken(properties?.Unit),
                    IsWritable = properties?.IsEditable ?? false
                });
            }

            operation.SetResult(info);
        }

        protected virtual void Read(ManualDtmOperation<FdtList<ResponseInfo>> operation, DtmOperationCancellationToken cancellationToken, FdtList<ReadRequest> readRequests, ProgressCallback<FdtList<ResponseInfo>> progressCallback)
        {
            operation.SetResult(new FdtList<ResponseInfo>(readRequests.Select(r => this.Answer(r.Id, this.Dataset.ParameterAccess.GetParameter(r.Id)))));
        }

        protected virtual void Write(ManualDtmOperation<FdtList<ResponseInfo>> operation, DtmOperationCancellationToken cancellationToken, FdtList<WriteRequest> writeRequests, ProgressCallback<FdtList<ResponseInfo>> progressCallback)
        {
            IWorkingCopy copy = this.Dataset.CreateWorkingCopy();
            var refused = new FdtList<ResponseInfo>();
            foreach (WriteRequest request in writeRequests)
            {
                IParameter parameter = copy.ParameterAccess.GetParameter(request.Id);
                if (parameter == null || !((IBaseProperties)parameter).IsEditable)
                {
                    refused.Add(new ResponseInfo { Id = request.Id, Message = parameter == null ? "Unknown data item." : "The data item cannot be written." });
                    continue;
                }

                try
                {
                    Type type = parameter.GetPropertyType((ushort)PropertyNames.VALUE);
                    ((IValueProperties)parameter).SetValue(request.Value is string text && type != typeof(string)
                                                              ? TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text)
                                                              : request.Value);
                }
                catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException || ex is NotSupportedException)
                {
                    refused.Add(new ResponseInfo { Id = request.Id, Message = ex.Message });
                }
            }

            this.Commit(copy, writeRequests.Where(r => refused.All(f => f.Id != r.Id)).Select(r => r.Id).ToList());
            operation.SetResult(new FdtList<ResponseInfo>(writeRequests.Select(r => refused.FirstOrDefault(f => f.Id == r.Id)
                                                                                      ?? this.Answer(r.Id, this.Dataset.ParameterAccess.GetParameter(r.Id)))));
        }

        /// <summary>Takes the written values of the working copy into the dataset.</summary>
        protected abstract void Commit(IWorkingCopy workingCopy, IList<string> parameterIds);

        protected ResponseInfo Answer(string id, IParameter parameter)
        {
            if (parameter == null)
            {
                return new ResponseInfo { Id = id, Message = "Unknown data item." };
            }

            string error = parameter.GetProperty((ushort)PropertyNames.ERROR_MSG) as string;
            return new ResponseInfo { Id = id, Value = parameter.GetProperty((ushort)PropertyNames.VALUE), Success = string.IsNullOrEmpty(error), Message = error };
        }

        private T Run<T>(Action<ManualDtmOperation<T>, DtmOperationCancellationToken> work)
        {
            var operation = new ManualDtmOperation<T>();
            this.DeviceModel.DtmComponent.DtmOperation.Run(this.executionType, operation, () => work(operation, new DtmOperationCancellationToken()));
            return operation.Result;
        }
    }
}
