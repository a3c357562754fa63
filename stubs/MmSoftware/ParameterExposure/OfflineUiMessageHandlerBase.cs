// Stand-in for the DTM framework (MmSoftware.DtmManager.ParameterExposure): base of the handler of the offline user
// interface. Each registered page edits its own working copy of the offline dataset (kept under its PageId); a page
// not registered shares one working copy. It answers GetControlData (values, labels and units from the working copy, or from the online dataset
// for the other data sources), SetControlData (a value into the working copy), ApplyChanges (Guided: the page's
// working copy, otherwise all; applied changes are saved) and RegisterPage.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.FdtIntegration;
using MmSoftware.DtmManager.Gui;
using MmSoftware.DtmManager.Parameter;
using MmSoftware.DtmManager.Parameter.Interfaces.Base;
using MmSoftware.DtmManager.Parameter.ParameterAccess;
using MmSoftware.DtmManager.Parameter.Types;

namespace MmSoftware.DtmManager.ParameterExposure
{
    public abstract class OfflineUiMessageHandlerBase : UiMessageHandlerBase
    {
        private readonly Dictionary<string, IWorkingCopy> workingCopies = new Dictionary<string, IWorkingCopy>();

        protected OfflineUiMessageHandlerBase(DeviceModelBase deviceModel)
            : base(deviceModel)
        {
        }

        public OperationMode OperationMode { get; set; }

        /// <summary>The working copy of the page, or null when the page is not registered.</summary>
        public IWorkingCopy GetWorkingCopy(string pageId)
        {
            return pageId != null && this.workingCopies.TryGetValue(pageId, out var copy) ? copy : null;
        }

        public IEnumerable<IWorkingCopy> GetAllWorkingCopies()
        {
            return new List<IWorkingCopy>(this.workingCopies.Values);
        }

        protected override DtmResponseMessage ProcessRequest(DtmRequestMessage request, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
        {
            if (request is RegisterPageRequest register)
            {
                this.workingCopies[register.PageId] = this.DeviceModel.OfflineDataset.CreateWorkingCopy();
                return new DtmResponseMessage();
            }

            if (request is GetControlDataRequest controlData)
            {
                return this.GetControlData(controlData);
            }

            if (request is SetControlDataRequest setControlData)
            {
                return this.SetControlData(setControlData);
            }

            if (request is ApplyChangesRequest apply)
            {
                return this.ApplyChanges(apply);
            }

            return new ErrorResponse("The request " + request.GetType().Name + " is not handled.");
        }

        private DtmResponseMessage GetControlData(GetControlDataRequest request)
        {
            IParameterAccess access = request.DataSource == DataSource.Offline
                ? (this.GetWorkingCopy(request.PageId) ?? this.SharedWorkingCopy()).ParameterAccess
                : this.DeviceModel.OnlineDataset.ParameterAccess;
            var response = new GetControlDataResponse();
            foreach (ParameterLookingInfo looking in request.ParameterLookings)
            {
                if (access.GetParameter(looking.ParameterId) is IParameter parameter)
                {
                    response.ParameterInfos[looking] = this.UiInfo(parameter);
                }
            }

            return response;
        }

        /// <summary>Sets the value in the page's working copy and answers with the value as the copy now holds it, then
        /// with every other parameter of the copy whose value the edit's rules changed.</summary>
        private DtmResponseMessage SetControlData(SetControlDataRequest request)
        {
            IParameterAccess access = (this.GetWorkingCopy(request.PageId) ?? this.SharedWorkingCopy()).ParameterAccess;
            IParameter parameter = access.GetParameter(request.ParameterId);
            if (parameter == null || !((IBaseProperties)parameter).IsEditable)
            {
                return new ErrorResponse("The parameter " + request.ParameterId + " cannot be set.");
            }

            Dictionary<IParameter, object> before = access.AllParameters.ToDictionary(p => p, p => p.GetProperty((ushort)PropertyNames.VALUE));
            Type type = parameter.GetPropertyType((ushort)PropertyNames.VALUE);
            ((IValueProperties)parameter).SetValue(request.Value is string text && type != typeof(string)
                                                      ? TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text)
                                                      : request.Value);
            var looking = new GetControlDataRequest(request.InvokeId) { DataSource = DataSource.Offline, PageId = request.PageId };
            looking.ParameterLookings.Add(new ParameterLookingInfo(request.ParameterId));
            looking.ParameterLookings.AddRange(before.Where(b => b.Key != parameter && !Equals(b.Value, b.Key.GetProperty((ushort)PropertyNames.VALUE)))
                                                     .Select(b => new ParameterLookingInfo(b.Key.Id)));
            return this.GetControlData(looking);
        }

        private DtmResponseMessage ApplyChanges(ApplyChangesRequest request)
        {
            IEnumerable<IWorkingCopy> copies;
            if (this.OperationMode == OperationMode.Guided)
            {
                IWorkingCopy copy = this.GetWorkingCopy(request.PageId);
                if (copy == null)
                {
                    return new ErrorResponse(string.Format(CultureInfo.InvariantCulture, "A page with id {0} has not been registered.", request.PageId));
                }

                copies = new[] { copy };
            }
            else
            {
                copies = this.GetAllWorkingCopies();
            }

            foreach (IWorkingCopy copy in copies)
            {
                if (request.Apply)
                {
                    copy.ApplyChanges();
                }
                else
                {
                    copy.UndoChanges();
                }
            }

            if (request.Apply)
            {
                this.DeviceModel.SaveOfflineDatasetWithTransaction();
            }

            return new ApplyChangesResponse { Apply = request.Apply };
        }

        private IWorkingCopy SharedWorkingCopy()
        {
            if (!this.workingCopies.TryGetValue(string.Empty, out var copy))
            {
                copy = this.workingCopies[string.Empty] = this.DeviceModel.OfflineDataset.CreateWorkingCopy();
            }

            return copy;
        }
    }
}
