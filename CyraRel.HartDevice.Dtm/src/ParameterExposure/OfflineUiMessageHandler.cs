/*
 * Answers user-interface requests for the offline parameter view, routing each recognised request
 * type to a handler and passing the rest to OfflineUiMessageHandlerBase. Beside the base it keeps
 * a log of user parameter changes: apply requests append one entry per changed parameter,
 * AddUserLogs appends entries from elsewhere, the UI fetches new entries by count and can export
 * the whole log to a text file. Other handlers copy units from the online to the offline dataset,
 * set which rows of the LinearX/LinearY parameter table are editable, save preferences and hand
 * out the device model's resource provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;

using Fdt;
using Fdt.Dtm;

using MmSoftware.DtmManager.Parameter.Types;
using MmSoftware.DtmManager.ParameterExposure;
using MmSoftware.DtmManager.FdtIntegration;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Globalization;

using CyraRel.SharedLib.Dtm;
using CyraRel.SharedLib.Dtm.DtmUiMessage;
using CyraRel.SharedLib.Dtm.Shared.DtmUiMessage;
using CyraRel.HartDevice.Dtm;
using System.Globalization;
using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
using MmSoftware.DtmManager.Parameter.ParameterAccess;

namespace CyraRel.HartDevice.Dtm.ParameterExposure
{
    ///<summary>
    /// Generated class for handling ui requests.
    ///</summary>
    public class OfflineUiMessageHandler : OfflineUiMessageHandlerBase
    {
        /// <summary>
        /// Same object the base receives; kept here to reach the online and offline datasets and
        /// the frame's message box.
        /// </summary>
        private DeviceModelBase _deviceModel;
        /// <summary>
        /// User change log in the order entries were added; entries are only appended, never
        /// removed, so a record count sent by the UI stays a valid start index into it.
        /// </summary>
        private List<ParamChangeLog> _paramChangeLogsArray = new List<ParamChangeLog>();

        public OfflineUiMessageHandler(DeviceModelBase deviceModel)
            : base(deviceModel)
        {
            _deviceModel = deviceModel;
        }
        
        /// <summary>
        /// Control data requests are passed on to the base class after local handling, and apply
        /// requests reach it from within their handler; the other recognised requests are answered
        /// here and never reach the base.
        /// </summary>
        protected override DtmResponseMessage ProcessRequest(DtmRequestMessage request, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
        {
            if (request is GetControlDataRequest )
            {
                this.HandleFixUnit(request);
            }
            else if (request is SavePreferencesRequest)
            {
                return this.HandleSavePreferencesRequest((SavePreferencesRequest)request);
            }
            else if (request is InitDeviceModelResourceRequest)
            {
                return this.HandleInitDeviceModelResourceRequest((InitDeviceModelResourceRequest)request);
            }
            else if (request is UpdateLinearParametersRequest)
            {
                return this.HandleUpdateLinearParametersRequest((UpdateLinearParametersRequest)request);
            }
            else if (request is ApplyChangesRequest)
            {
                // Apply calls the base itself, so its answer is returned here and the base does not
                // process the request a second time.
                return this.HandleCatchApplyChangesRequest((ApplyChangesRequest)request, progressCallback);
            }
            else if (request is GetUserLogsRequest)
            {
                return this.HandleGetUserLogsRequest((GetUserLogsRequest)request);
            }
            else if (request is ExportUserChangesRequest)
            {
                return this.HandleExportUserChangesRequestRequest(request as ExportUserChangesRequest);
            }
            return base.ProcessRequest(request, progressCallback);
        }
        private DtmResponseMessage HandleGetUserLogsRequest(GetUserLogsRequest req)
        {
            GetUserLogsResponse respons = new GetUserLogsResponse();
            // Returns only the entries the UI does not hold yet: with 5 stored logs and
            // CurrentNumberOfRecords 3, GetRange(3, 2) yields entries 3 and 4. The count must lie
            // between 0 and the stored total, otherwise GetRange throws.
            respons.NewRecords =  _paramChangeLogsArray.GetRange(req.CurrentNumberOfRecords, _paramChangeLogsArray.Count - req.CurrentNumberOfRecords); 
            return respons; 
            
        }
        /// <summary>
        /// Adds changes made elsewhere (the online user interface writes to the device) to the user change log.
        /// </summary>
        internal void AddUserLogs(IEnumerable<ParamChangeLog> logs)
        {
            _paramChangeLogsArray.AddRange(logs);
        }
        private DtmResponseMessage HandleUpdateLinearParametersRequest(UpdateLinearParametersRequest updateRequest)
        {
            string type = "";
            if (updateRequest.OnlyUnitUpdate)
            {
                // Unit-only updates relabel the input table: InputType 1 picks the token built
                // from "mV", any other value the one built from "Ω", and it is set on
                // InputLinearX_0 to InputLinearX_59; Y parameters and editability stay as they
                // are.
                ResourceToken unitFromToken = updateRequest.InputType == 1 ? CyraRel.HartUniversal.Dtm.ExtensionBase.C("mV") : CyraRel.HartUniversal.Dtm.ExtensionBase.C("Ω");
                type = "Input" ;
                for(int i =0;i<60;i++)
                    (_deviceModel.OfflineDataset.ParameterAccess.GetParameter(String.Format("{0}LinearX_{1}", type,i)) as  FloatOfflineParameter).Unit = unitFromToken;  
                return new UpdateLinearParametersResponse() ;
            }   
            // Only the input record-count parameter gives the prefix "Input"; for any other id the
            // prefix stays empty, so the names looked up below are LinearX_i and LinearY_i.
            if (updateRequest.ParameterId == CyraRel.MptSpecific.Dtm.ParameterIds.InputTableNumbOfRecordsId)
            {
                type = "Input";

            }
           

            foreach (var param in _deviceModel.OfflineDataset.ParameterAccess.AllParameters)
            {
                int enter = 0;
                try
                {
                     // A value that cannot be converted to a 16-bit integer ends the request at
                     // once with an empty response and no change to editability.
                     enter =  Convert.ToInt16(updateRequest.Value);
                }
                catch
                {
                    return new UpdateLinearParametersResponse();
                }
                // Counts from 0 to 60, the table's size, are accepted; above 60 nothing changes.
                if (enter <= 60 && enter>=0)
                {
                    // Rows below the count become editable and the rest are locked: a count of 12
                    // unlocks X/Y 0 to 11 and locks 12 to 59, while 0 locks all 60 rows.
                    for (int i = 0; i < 60; i++)
                    {
                        var LinearX_iParam = (_deviceModel.OfflineDataset.ParameterAccess.GetParameter(String.Format("{0}LinearX_{1}",type,i)) as FloatOfflineParameter);
                        var LinearY_iParam = (_deviceModel.OfflineDataset.ParameterAccess.GetParameter(String.Format("{0}LinearY_{1}",type,i)) as FloatOfflineParameter);

                        if (i < enter)
                        {
                            LinearX_iParam.IsEditable = true;
                            LinearY_iParam.IsEditable = true;
                        }
                        else
                        {
                            LinearX_iParam.IsEditable = false;
                            LinearY_iParam.IsEditable = false;
                        }
                    }
                }
            }
            return new UpdateLinearParametersResponse();
        }

        private DtmResponseMessage HandleExportUserChangesRequestRequest(ExportUserChangesRequest request)
        {

            string content = "";
            string delimiter = ";";
            // Each log becomes one line of time;parameter token;old value;new value; with a
            // trailing semicolon, in log order, and the time formatted with the current culture;
            // an empty log writes an empty file.
            foreach (var log in _paramChangeLogsArray)
            {
                string row = "";
                row += (log.Time.ToString() + delimiter);
                row += (log.ParamIdToken + delimiter);
                row += (log.OldValue + delimiter);
                row += (log.NewValue + delimiter);
                content +=  (row + Environment.NewLine);
            }
            try
            {
                // WriteAllText creates or overwrites the named file; on failure the user sees a
                // message box and the same response as on success is returned.
                System.IO.File.WriteAllText(request.FileName, content);
            }
            catch (Exception ex)
            {
                _deviceModel.DtmComponent.FrameApplication.FrameUi.ShowMessageBox("An error occurred while saving document. Details:\n\r" + ex.Message, "Error",
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            return new ExportUserChangesResponse();
           
        }

        private DtmResponseMessage HandleInitDeviceModelResourceRequest(InitDeviceModelResourceRequest initRequest)
        {
            InitDeviceModelResourceResponse response = new InitDeviceModelResourceResponse();
            // Lets the UI resolve resource tokens with the same provider the device model uses.
            response.ParameterResourceProvider = this.DeviceModel.ResourceProvider;
            return response;
        }
        
        private SavePreferencesResponse HandleSavePreferencesRequest(SavePreferencesRequest request)
        {
            // The request carries nothing used here; preferences are saved by a fresh
            // XmlOperations instance.
            new CyraRel.SharedLib.Dtm.XmlOperations().SavePreferences();
            return new SavePreferencesResponse();
        }
        public DtmResponseMessage HandleCatchApplyChangesRequest(ApplyChangesRequest applyChangesRequest,
                   ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
        {            
            MmSoftware.DtmManager.Gui.OperationMode operationMode = this.OperationMode;
            List<MmSoftware.DtmManager.Parameter.IWorkingCopy> workingCopies = new List<MmSoftware.DtmManager.Parameter.IWorkingCopy>();
            List<ParamChangeLog> logs = new List<ParamChangeLog>();
            // In guided mode only the working copy of the request's page is handled, and an
            // unknown page ends the request with an error before anything is undone, logged or
            // passed to the base; other modes handle every registered working copy.
            if (operationMode == MmSoftware.DtmManager.Gui.OperationMode.Guided)
            {
                MmSoftware.DtmManager.Parameter.IWorkingCopy workingCopy = this.GetWorkingCopy(applyChangesRequest.PageId);
                if (workingCopy == null)
                {
                    return new ErrorResponse(
                              string.Format(CultureInfo.InvariantCulture,
                                            "A page with id {0} has not been registered.",
                                            applyChangesRequest.PageId));
                }

                workingCopies.Add(workingCopy);
            }
            else
            {
                workingCopies.AddRange(this.GetAllWorkingCopies());
            }
            foreach (MmSoftware.DtmManager.Parameter.IWorkingCopy workingCopy in workingCopies)
            {
                if (applyChangesRequest.Apply)
                {
                    List<string> ids = new List<string>();
                    foreach (MmSoftware.DtmManager.Parameter.Types.IParameter parameter in workingCopy.ParameterAccess.AllParameters)
                    {
                        // Only dirty parameters are logged; one without a VALUE property is logged
                        // with its old and new values left unset.
                        if (parameter.IsDirty)
                        {
                            ParamChangeLog pLog = new ParamChangeLog(parameter);
                            ids.Add(parameter.Id);
                            if(parameter.HasProperty((ushort)PropertyNames.VALUE))
                            {
                                // The old value is read from the offline dataset before the
                                // request reaches the base at the end of this method.
                                var OfflineParam = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(parameter.Id);
                                if (parameter is EnumerationOfflineParameter)
                                {
                                    EnumerationOfflineParameter enumParam = parameter as EnumerationOfflineParameter;
                                    // Enumerations log translated captions rather than raw
                                    // numbers: the entry whose Value equals the working copy's
                                    // value gives the new text, and the entry matching the offline
                                    // value gives the old one.
                                    var entries = ((EnumerationTypeParameter)enumParam).Entries.Cast<EnumerationEntry>().ToList();
                                    pLog.NewValue = base.DeviceModel.ResourceProvider.TranslateToken
                                        (entries.FirstOrDefault(item => item.Value == enumParam.Value).Caption);

                                    pLog.OldValue = base.DeviceModel.ResourceProvider.TranslateToken
                                    (entries.FirstOrDefault(item => item.Value == OfflineParam.GetProperty<int>((ushort)PropertyNames.VALUE)).Caption);
                                }
                                else
                                {
                                    pLog.NewValue = parameter.GetProperty<string>((ushort)PropertyNames.VALUE);
                                    pLog.OldValue = OfflineParam.GetProperty<string>((ushort)PropertyNames.VALUE);
                                }

                            }
                            logs.Add(pLog);
                            
                        }
                    }
                }
                else
                {
                    // Cancelling discards the working copy's edits and logs nothing for it.
                    workingCopy.UndoChanges();
                }
            }
            // The base's own answer is discarded; the caller gets an ApplyChangesResponse echoing
            // the Apply flag.
            base.ProcessRequest(applyChangesRequest, progressCallback);  
            // Logs are kept only after the base returns, so if it throws, none of this request's
            // entries are stored.
            this._paramChangeLogsArray.AddRange(logs);
            return new ApplyChangesResponse { Apply = applyChangesRequest.Apply };
        }
        private void HandleFixUnit(DtmRequestMessage request)
        {
            // Any exception stops the copy at that parameter, keeps units already copied and is
            // swallowed, so the control data request still reaches the base afterwards.
            try
            {
                var controlRequest = request as GetControlDataRequest;
                // Only offline requests are touched; for each requested id not containing
                // "Linear", the online unit is copied over the offline one when the online
                // parameter has base properties.
                if (controlRequest.DataSource == DataSource.Offline)
                {

                    foreach (var info in controlRequest.ParameterLookings)
                    {
                        if (!info.ParameterId.Contains("Linear"))
                        {
                            var onlParam = _deviceModel.OnlineDataset.ParameterAccess.GetParameter(info.ParameterId);
                            var offlParam = _deviceModel.OfflineDataset.ParameterAccess.GetParameter(info.ParameterId);
                            if (onlParam is ParameterWithBaseProperties)
                            {
                                (offlParam as ParameterWithBaseProperties).Unit = (onlParam as ParameterWithBaseProperties).Unit;
                            }
                        }
                    }
                }
            }
            catch
            { }
        }
    }
}
