// Stand-in for the DTM framework (MmSoftware.DtmManager.ParameterExposure): base of the handler of the online user
// interface. It answers GetControlData with the values, labels and units of the online dataset (the offline one for
// DataSource.Offline), read anew from the device first for DataSource.Device; SetControlData by writing the value to
// the device; RegisterPage and ApplyChanges, which keep nothing online. Device access runs as a communication job; a
// job that fails, and a value outside the parameter's limits, that no command wrote or that the device refused, is
// answered with an ErrorResponse.
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using MmSoftware.DtmManager.Communication;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.FdtIntegration;
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.Parameter;
using MmSoftware.DtmManager.Parameter.Interfaces.Base;
using MmSoftware.DtmManager.Parameter.ParameterAccess;
using MmSoftware.DtmManager.Parameter.Types;

namespace MmSoftware.DtmManager.ParameterExposure
{
    public abstract class OnlineUiMessageHandlerBase : UiMessageHandlerBase
    {
        protected OnlineUiMessageHandlerBase(DeviceModelBase deviceModel)
            : base(deviceModel)
        {
        }

        protected override DtmResponseMessage ProcessRequest(DtmRequestMessage request, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
        {
            try
            {
                if (request is GetControlDataRequest controlData)
                {
                    if (controlData.DataSource == DataSource.Device)
                    {
                        this.RunJob((job, copy) => controlData.ParameterLookings.ForEach(l => job.AddReadRequest(new ParameterReadRequest { ParameterId = l.ParameterId })));
                    }

                    return this.GetControlData(controlData);
                }

                if (request is SetControlDataRequest setControlData)
                {
                    IParameter parameter = this.DeviceModel.OnlineDataset.ParameterAccess.GetParameter(setControlData.ParameterId);
                    if (parameter == null || !((IBaseProperties)parameter).IsEditable)
                    {
                        return new ErrorResponse("The parameter " + setControlData.ParameterId + " cannot be set.");
                    }

                    // Text comes as the user interface shows it, in the culture of its translations.
                    this.RunJob((job, copy) =>
                    {
                        IParameter copied = copy.ParameterAccess.GetParameter(setControlData.ParameterId);
                        ((IValueProperties)copied).SetValue(
                            setControlData.Value is string text ? Convert.ChangeType(text, parameter.GetPropertyType((ushort)PropertyNames.VALUE), ResourceProvider.Culture) : setControlData.Value);
                        if (((IBaseProperties)copied).IsValid)
                        {
                            job.AddWriteRequest(new ParameterWriteRequest { ParameterId = setControlData.ParameterId });
                        }
                    });
                    object refusal = parameter.GetProperty((ushort)PropertyNames.VALIDATE) ?? parameter.GetProperty((ushort)PropertyNames.ERROR_MSG);
                    if (refusal != null)
                    {
                        return new ErrorResponse(refusal.ToString());
                    }

                    var looking = new GetControlDataRequest(setControlData.InvokeId) { DataSource = DataSource.OnlineDevice };
                    looking.ParameterLookings.Add(new ParameterLookingInfo(setControlData.ParameterId));
                    return this.GetControlData(looking);
                }
            }
            catch (Exception ex)
            {
                return new ErrorResponse(ex.Message);
            }

            if (request is RegisterPageRequest)
            {
                return new DtmResponseMessage();
            }

            if (request is ApplyChangesRequest apply)
            {
                return new ApplyChangesResponse { Apply = apply.Apply };
            }

            return new ErrorResponse("The request " + request.GetType().Name + " is not handled.");
        }

        /// <summary>As the offline handler answers them, with visibility; a read-only online parameter, or one that no
        /// command writes, is not editable.</summary>
        private GetControlDataResponse GetControlData(GetControlDataRequest request)
        {
            IParameterAccess access = request.DataSource == DataSource.Offline ? this.DeviceModel.OfflineDataset.ParameterAccess : this.DeviceModel.OnlineDataset.ParameterAccess;
            var response = new GetControlDataResponse();
            foreach (ParameterLookingInfo looking in request.ParameterLookings)
            {
                if (access.GetParameter(looking.ParameterId) is IParameter parameter)
                {
                    ParameterUiInfo info = this.UiInfo(parameter);
                    info.Visible = (parameter as ParameterWithBaseProperties)?.Visible != false;
                    info.IsEditable &= !((ParameterWithBaseProperties)parameter).IsReadOnly
                                       && this.DeviceModel.GetBusMapping(this.DeviceModel.CommunicationProvider.ProtocolId)?.GetWriteCommand(looking.ParameterId) != null;
                    response.ParameterInfos[looking] = info;
                }
            }

            return response;
        }

        /// <summary>Runs a communication job over a new working copy of the online dataset.</summary>
        private void RunJob(Action<CommunicationJob, IWorkingCopy> addRequests)
        {
            IWorkingCopy copy = this.DeviceModel.OnlineDataset.CreateWorkingCopy();
            var job = new CommunicationJob(this.DeviceModel, copy, DtmOperationExecutionType.Synchronous, new ResourceToken("Online parameters"));
            addRequests(job, copy);
            job.EndExecute(job.BeginExecute(null, null, null));
        }
    }
}
