using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

using System.Windows;
using System.Windows.Threading;

using Fdt;
using Fdt.Communication;
using Fdt.Communication.Hart;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Frame.AuditTrail;

using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Tables;

using MmSoftware.DtmManager.Communication;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.FdtIntegration;
using MmSoftware.DtmManager.Parameter.Types;
using MmSoftware.DtmManager.ParameterExposure;

using CyraRel.HartDevice.Dtm.Shared;
using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
using CyraRel.HartDevice.Dtm.Shared.SilTest;
using CyraRel.HartUniversal.Dtm;
using CyraRel.SharedLib.Dtm;
using CyraRel.SharedLib.Dtm.DtmUiMessage;
using CyraRel.SharedLib.Dtm.Shared.DtmUiMessage;

namespace CyraRel.HartDevice.Dtm.ParameterExposure
{
    ///<summary>
    /// Handles the requests of the online user interface through the device: commands, parameter reads and writes,
    /// chart data and the SIL proof test. Preferences, the device model's resources and the user change log are the
    /// same as for the offline user interface, so those requests go to its handler.
    ///</summary>
    public class OnlineUiMessageHandler : OnlineUiMessageHandlerBase
    {
        /// <summary>
        /// The chart series of each variable: PV, SV, and the loop current as the third.
        /// </summary>
        private static readonly Dictionary<string, PvMapping> ChartSeries = new Dictionary<string, PvMapping>
        {
            { ParameterIds.PrimaryVariableId, PvMapping.PrimaryVariable },
            { ParameterIds.SecondaryVariableId, PvMapping.SecondaryVariable },
            { ParameterIds.PrimaryVariableLoopCurrentId, PvMapping.ThirdVariable }
        };

        private OfflineUiMessageHandler _offlineHandler;
        /// <summary>
        /// Every chart point read since the DTM started, oldest first.
        /// </summary>
        private List<MeasureModel> _chartData = new List<MeasureModel>();
        private ISilTestViewModel _silTestViewModel;
        /// <summary>
        /// The values the temperature test changed, kept to be written back after it.
        /// </summary>
        private Dictionary<string, ParameterUiInfo> _temperatureTestBackup = new Dictionary<string, ParameterUiInfo>();

        public OnlineUiMessageHandler(DeviceModelBase deviceModel, OfflineUiMessageHandler offlineHandler)
            : base(deviceModel)
        {
            _offlineHandler = offlineHandler;
        }

        /// <summary>
        /// The recognised requests are answered here; control data, page and apply requests go to the base class.
        /// </summary>
        protected override DtmResponseMessage ProcessRequest(DtmRequestMessage request, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
        {
            if (request is SavePreferencesRequest || request is InitDeviceModelResourceRequest || request is GetUserLogsRequest || request is ExportUserChangesRequest)
            {
                return _offlineHandler.HandleRequest(request);
            }
            else if (request is ExecuteCommandRequest)
            {
                return this.HandleExecuteCommandRequest((ExecuteCommandRequest)request);
            }
            else if (request is ReadParametersRequest)
            {
                return this.HandleReadParametersRequest((ReadParametersRequest)request);
            }
            else if (request is WriteParametersRequest)
            {
                return this.HandleWriteParametersRequest((WriteParametersRequest)request);
            }
            else if (request is InitDiagnosticDeviceRequest)
            {
                return this.HandleInitDiagnosticDeviceRequest();
            }
            else if (request is InitDeviceRevisionRequest)
            {
                HartRevision revision = (this.DeviceModel as DeviceModel).HartRevision;
                return new InitDeviceRevisionResponse { HartRevision = revision, DeviceCpuSoftRevision = revision?.DeviceCpuSoftRevision, DeviceCpuHardRevision = revision?.DeviceCpuHardRevision };
            }
            else if (request is GetDynamicVarMinAndMaxRequest)
            {
                return this.HandleGetDynamicVarMinAndMaxRequest();
            }
            else if (request is GetChartDataRequest)
            {
                return this.HandleGetChartDataRequest();
            }
            else if (request is GetHistoricalChartDataRequest)
            {
                return new GetChartDataResponse { ChartData = new List<MeasureModel>(_chartData) };
            }
            else if (request is SetEmptyChartDataRequest)
            {
                _chartData.Clear();
                return new DtmResponseMessage();
            }
            else if (request is ExportChartDataRequest)
            {
                return this.HandleExportChartDataRequest((ExportChartDataRequest)request);
            }
            else if (request is RegSilTestVmRequest)
            {
                _silTestViewModel = (ISilTestViewModel)((RegSilTestVmRequest)request).SilTestVM;
                return new RegSilTestVmResponse();
            }
            else if (request is UpdateSilTestStatusRequest)
            {
                return this.HandleUpdateSilTestStatusRequest((UpdateSilTestStatusRequest)request);
            }
            else if (request is PrepBackupTempSilTestRequest)
            {
                return this.HandlePrepBackupTempSilTestRequest((PrepBackupTempSilTestRequest)request);
            }
            else if (request is RestoreBackupTempSilTestRequest)
            {
                foreach (var kept in _temperatureTestBackup)
                {
                    this.SetValue(kept.Key, kept.Value.Value);
                }
                _temperatureTestBackup.Clear();
                return new RestoreBackupTempSilTestResponse();
            }
            else if (request is GeneratePdfRequest)
            {
                return this.HandleGeneratePdfRequest((GeneratePdfRequest)request);
            }
            else if (request is SetControlDataRequest)
            {
                return this.HandleSetControlDataRequest((SetControlDataRequest)request, progressCallback);
            }
            return base.ProcessRequest(request, progressCallback);
        }

        /// <summary>
        /// Sends the command; with ExecuteInMilisecondsLoop it is sent again until that time has passed, for as long
        /// as the device answers it with code 0. The last answer counts: its code (-1, "communication_issue", when the
        /// device did not answer) and data go to the callback. The parameters are read afterwards; {""} names none.
        /// </summary>
        private DtmResponseMessage HandleExecuteCommandRequest(ExecuteCommandRequest request)
        {
            CmdResponseInfo info = new CmdResponseInfo { CommandId = request.CommandId };
            byte[] data = null;
            Stopwatch loop = Stopwatch.StartNew();
            do
            {
                info.MassageId = -1;
                try
                {
                    TransactionJob transactionJob = new TransactionJob(this.DeviceModel.CommunicationProvider, this.DeviceModel.DtmComponent, DtmOperationExecutionType.Synchronous);
                    HartTransactionRequest transaction = new HartTransactionRequest(request.CommandId) { CommunicationData = request.CommunicationData ?? new byte[0] };
                    HartTransactionResponse response = (HartTransactionResponse)transactionJob.EndExecute(transactionJob.BeginExecute(new FdtList<TransactionRequest>(transaction), null, null, null))[0];
                    info.MassageId = response.ResponseCode;
                    info.DeviceStatusId = response.DeviceStatus;
                    data = response.CommunicationData;
                }
                catch (Exception ex)
                {
                    info.AdditionalInfo = ex.Message;
                }
            }
            while (info.MassageId == 0 && loop.ElapsedMilliseconds < request.ExecuteInMilisecondsLoop);

            this.GetValues(DataSource.Device, request.ParameterIds.Where(id => id != ""));
            // A named action (the range zero or span) that the device carried out is a user change.
            if (request.ActionTokenName != null && info.MassageId == 0)
            {
                _offlineHandler.AddUserLogs(new[] { new ParamChangeLog { ParamIdToken = request.ActionTokenName, NewValue = request.NewValue, Time = DateTime.Now } });
            }

            int? code = info.MassageId;
            InvokeCallback(request.Dispatcher, () => request.CallbackAction(request.CommandId, code, data));
            ExecuteCommandResponse commandResponse = new ExecuteCommandResponse();
            commandResponse.ResponseInfo.Add(info);
            return commandResponse;
        }

        /// <summary>
        /// Reads the parameters from the device; unknown ids are left out of the answer.
        /// </summary>
        private DtmResponseMessage HandleReadParametersRequest(ReadParametersRequest request)
        {
            Dictionary<string, ParameterUiInfo> values = this.GetValues(DataSource.Device, request.ParameterIds);
            if (values == null)
            {
                return new ErrorResponse("The device could not be read.");
            }
            ReadParametersResponse response = new ReadParametersResponse { CommandId = request.CommandId };
            values.Values.ToList().ForEach(response.ParameterUiInfos.Add);
            return response;
        }

        /// <summary>
        /// A value edited on a page is written to the device through the base class; a write that reached the device
        /// is logged as a user change.
        /// </summary>
        private DtmResponseMessage HandleSetControlDataRequest(SetControlDataRequest request, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
        {
            IParameter parameter = this.DeviceModel.OnlineDataset.ParameterAccess.GetParameter(request.ParameterId);
            object oldValue = (parameter as IValueProperties)?.GetValue();
            DtmResponseMessage response = base.ProcessRequest(request, progressCallback);
            if (response is GetControlDataResponse written)
            {
                _offlineHandler.AddUserLogs(new[] { new ParamChangeLog(parameter) { OldValue = Convert.ToString(oldValue), NewValue = Convert.ToString(written.ParameterInfos.Values.Single().Value) } });
            }
            return response;
        }

        /// <summary>
        /// Writes each value to the device and logs it as a user change, as a page edit is; a parameter that cannot be
        /// written is left out of the answer.
        /// </summary>
        private DtmResponseMessage HandleWriteParametersRequest(WriteParametersRequest request)
        {
            WriteParametersResponse response = new WriteParametersResponse();
            foreach (ParameterDescription description in request.ParameterChangeDesc)
            {
                SetControlDataRequest write = new SetControlDataRequest(Guid.Empty) { ParameterId = description.ParameterId, Value = description.Value };
                if (this.HandleSetControlDataRequest(write, null) is GetControlDataResponse written)
                {
                    response.ParameterUiInfos.Add(written.ParameterInfos.Values.Single());
                }
            }
            return response;
        }

        /// <summary>
        /// The device's revisions are known once the DTM has connected to it; they name the status bits.
        /// </summary>
        private DtmResponseMessage HandleInitDiagnosticDeviceRequest()
        {
            HartRevision revision = (this.DeviceModel as DeviceModel).HartRevision;
            bool success = this.DeviceModel.CommunicationProvider.IsDtmOnline() && revision != null;
            if (success)
            {
                this.NameStatusBits(revision);
            }
            return new InitDiagnosticDeviceResponse
            {
                Success = success,
                Status = success ? "Revision loaded from the device." : "The device is not connected.",
                ParameterResourceProvider = this.DeviceModel.ResourceProvider,
                DeviceCpuRevision = revision?.DeviceCpuSoftRevision
            };
        }

        /// <summary>
        /// Names the status bits Fld_dev_stat{byte}_{bit} with the flags of the family's IDeviceRevision for the
        /// device's revisions: a named bit is shown with the flag's name as its unit, the others are hidden. MSP names
        /// every byte itself; MPC and MPT name the sensor-module word of bytes 2 (high half) and 3 (low half), the
        /// word whose top five bits the SSmodInversion rules of the online set-up invert where the revision says so.
        /// </summary>
        private void NameStatusBits(HartRevision revision)
        {
            string electronicType = Configuration.DeviceCasing.GetDtmElectrnicType(this.DeviceModel.DtmComponent.RuntimeInformation.GetDeviceType(this.DeviceModel.DtmComponent.RuntimeInformation.ActiveDeviceType).Identity.Name);
            IDeviceRevision deviceRevision = electronicType == "Msp1" ? new CyraRel.MspSpecific.Dtm.Msp.Flags.DeviceRevision()
                : electronicType == "Mpc3" ? new CyraRel.MpcSpecific.Dtm.Mpc3.StatusFlags.DeviceRevision()
                : electronicType == "Mpc5" ? new CyraRel.MpcSpecific.Dtm.Mpc5.StatusFlags.DeviceRevision()
                : (IDeviceRevision)new CyraRel.MptSpecific.Dtm.Mpt.StatusFlags.DeviceRevision();
            deviceRevision.Initialize(revision.DeviceSoftRevision, revision.DeviceHardRevision, revision.DeviceTypeCode, revision.DeviceCpuSoftRevision);
            ((BoolOnlineParameter)this.DeviceModel.OnlineDataset.ParameterAccess.GetParameter("SSmodInversion")).Value = deviceRevision.IsBitInversion;
            Type sensorModuleFlags = deviceRevision.GetSSmodFlagsEnumArray();
            for (int i = 0; i < 25; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    string flag = electronicType == "Msp1" ? deviceRevision.GetStatusFlag(i, j)
                        : i == 2 || i == 3 ? Enum.GetName(sensorModuleFlags, i == 2 ? 1 << (8 + j) : 1 << j) : null;
                    BoolOnlineParameter bit = (BoolOnlineParameter)this.DeviceModel.OnlineDataset.ParameterAccess.GetParameter(string.Format("Fld_dev_stat{0}_{1}", i, j));
                    bit.Visible = flag != null;
                    bit.Unit = ExtensionBase.C(flag ?? string.Empty);
                }
            }
        }

        /// <summary>
        /// The PV gauge spans the range values, the SV gauge the working temperatures; the variable assignments, where
        /// the device has them, decide what PV and SV are.
        /// </summary>
        private DtmResponseMessage HandleGetDynamicVarMinAndMaxRequest()
        {
            GetDynamicVarMinAndMaxResponse response = new GetDynamicVarMinAndMaxResponse
            {
                SecondaryVariableId = ParameterIds.SecondaryVariableId,
                G1ParamMinId = ParameterIds.LowerRangeValueId,
                G1ParamMaxId = ParameterIds.UpperRangeValueId,
                G2ParamMinId = CyraRel.MpcSpecific.Dtm.ParameterIds.MinWorkTemperatureId,
                G2ParamMaxId = CyraRel.MpcSpecific.Dtm.ParameterIds.MaxWorkTemperatureId
            };
            response.AdditionalParamsCollection.AddRange(new[] { CyraRel.MpcSpecific.Dtm.ParameterIds.PrimaryVariableAssignmentsId, CyraRel.MpcSpecific.Dtm.ParameterIds.SecondaryVariableAssignmentsId }
                .Where(id => this.DeviceModel.OnlineDataset.ParameterAccess.GetParameter(id) != null));
            return response;
        }

        /// <summary>
        /// Reads PV, SV and the loop current from the device as new chart points, kept for the history.
        /// </summary>
        private DtmResponseMessage HandleGetChartDataRequest()
        {
            Dictionary<string, ParameterUiInfo> values = this.GetValues(DataSource.Device, ChartSeries.Keys);
            if (values == null)
            {
                return new ErrorResponse("The device could not be read.");
            }
            DateTime now = DateTime.Now;
            List<MeasureModel> points = values.Select(value => new MeasureModel { Id = (int)ChartSeries[value.Key], DateTime = now, Value = Convert.ToDouble(value.Value.Value) }).ToList();
            _chartData.AddRange(points);
            return new GetChartDataResponse { ChartData = points };
        }

        /// <summary>
        /// Writes the chart history as "Time;Variable;Value" lines; a failed write is told in the answer.
        /// </summary>
        private DtmResponseMessage HandleExportChartDataRequest(ExportChartDataRequest request)
        {
            try
            {
                File.WriteAllLines(request.FileName, new[] { "Time;Variable;Value" }.Concat(_chartData.Select(point => string.Join(";", point.DateTime, (PvMapping)point.Id, point.Value))));
                return new ExportChartDataResponse { Success = true };
            }
            catch (Exception ex)
            {
                return new ExportChartDataResponse { Status = ex.Message };
            }
        }

        /// <summary>
        /// The result of a test of the registered SIL test view model; a test run again replaces its result.
        /// </summary>
        private DtmResponseMessage HandleUpdateSilTestStatusRequest(UpdateSilTestStatusRequest request)
        {
            ISilTestModel test = _silTestViewModel?.Tests.FirstOrDefault(t => t.TestName == request.TestName);
            if (test != null)
            {
                test.ResultTables = new List<ISilTestResultModel> { (ISilTestResultModel)request.ResultTable };
                test.TestStatus = request.TestStatus;
            }
            return new UpdateSilTestStatusResponse();
        }

        /// <summary>
        /// The temperature test reads the dynamic variables in °C: the PV unit is read and kept, then set to °C
        /// (unit code 32) until RestoreBackupTempSilTestRequest writes it back. A backup is kept until it is restored, so
        /// preparing again keeps the first one.
        /// </summary>
        private DtmResponseMessage HandlePrepBackupTempSilTestRequest(PrepBackupTempSilTestRequest request)
        {
            Dictionary<string, ParameterUiInfo> values = this.GetValues(DataSource.Device, new[] { ParameterIds.PVUnitsCodeId });
            bool isReady = values != null && this.SetValue(ParameterIds.PVUnitsCodeId, 32) != null;
            if (isReady && _temperatureTestBackup.Count == 0)
            {
                _temperatureTestBackup = values;
            }
            InvokeCallback(request.Dispatcher, () => request.CallbackAction(isReady, isReady ? "" : "The device configuration could not be changed."));
            return new PrepBackupTempSilTestResponse();
        }

        /// <summary>
        /// The report of the registered SIL tests: the device, then each test's result tables (a test without
        /// results shows its default result, with its own result once it is completed). The report's own entry, named
        /// by the request, is done with it.
        /// </summary>
        private DtmResponseMessage HandleGeneratePdfRequest(GeneratePdfRequest request)
        {
            Dictionary<string, ParameterUiInfo> device = this.GetValues(DataSource.OnlineDevice, new[] { ParameterIds.LowerRangeValueId, ParameterIds.UpperRangeValueId, ParameterIds.DeviceIdNumberId });
            _silTestViewModel.DeviceType = this.DeviceModel.DtmComponent.RuntimeInformation.GetDeviceType(this.DeviceModel.DtmComponent.RuntimeInformation.ActiveDeviceType).Identity.Name;
            _silTestViewModel.DeviceRange = string.Format("{0} ... {1} {2}", device[ParameterIds.LowerRangeValueId].Value, device[ParameterIds.UpperRangeValueId].Value, device[ParameterIds.UpperRangeValueId].Unit);
            _silTestViewModel.DeviceSerialNumber = Convert.ToString(device[ParameterIds.DeviceIdNumberId].Value);

            Document document = new Document();
            Section section = document.AddSection();
            section.AddParagraph("SIL proof test report").Format.Font.Size = 16;
            section.AddParagraph("Device type: " + _silTestViewModel.DeviceType);
            section.AddParagraph("Range: " + _silTestViewModel.DeviceRange);
            section.AddParagraph("Serial number: " + _silTestViewModel.DeviceSerialNumber);
            foreach (ISilTestModel test in _silTestViewModel.Tests)
            {
                if (test.TestName == request.Id)
                {
                    EndReportProgress(test);
                    continue;
                }
                foreach (ISilTestResultModel result in test.ResultTables.Count > 0 ? test.ResultTables : new List<ISilTestResultModel> { test.DefaultEmptyResult })
                {
                    string status = test.ResultTables.Count == 0 && test.TestCompleted
                        ? this.DeviceModel.ResourceProvider.TranslateToken(new MmSoftware.DtmManager.Globalization.ResourceToken("", test.TestStatus ? "Positive" : "Negative"))
                        : result.ResultStatus;
                    Paragraph title = section.AddParagraph(result.TestName + ": " + status);
                    title.Format.Font.Bold = true;
                    title.Format.SpaceBefore = "0.5cm";
                    if (result.CommentTable.CommentHeader != null)
                    {
                        section.AddParagraph(result.CommentTable.CommentHeader);
                    }
                    Table table = section.AddTable();
                    table.Borders.Width = 0.5;
                    table.AddColumn("8cm");
                    table.AddColumn("8cm");
                    foreach (IResultRow row in result.CommentTable.Rows)
                    {
                        Row tableRow = table.AddRow();
                        tableRow.Cells[0].AddParagraph(row.ColumnLeft);
                        tableRow.Cells[1].AddParagraph(row.ColumnRight);
                    }
                }
            }
            return new GeneratePdfResponse { PdfDocument = document };
        }

        /// <summary>
        /// The report's entry stops showing progress and is done.
        /// </summary>
        private static void EndReportProgress(ISilTestModel test)
        {
            test.InProgress = Visibility.Collapsed;
            test.TestStatus = true;
        }

        /// <summary>
        /// The values of the known parameters by id, read through the base class; null when the device could not be
        /// read.
        /// </summary>
        private Dictionary<string, ParameterUiInfo> GetValues(DataSource dataSource, IEnumerable<string> parameterIds)
        {
            GetControlDataRequest request = new GetControlDataRequest(Guid.Empty) { DataSource = dataSource };
            request.ParameterLookings.AddRange(parameterIds.Select(id => new ParameterLookingInfo(id)));
            return (base.ProcessRequest(request, null) as GetControlDataResponse)?.ParameterInfos.ToDictionary(info => info.Key.ParameterId, info => info.Value);
        }

        /// <summary>
        /// Writes the value to the device through the base class; the parameter as it is then, or null when it cannot
        /// be written.
        /// </summary>
        private ParameterUiInfo SetValue(string parameterId, object value)
        {
            SetControlDataRequest request = new SetControlDataRequest(Guid.Empty) { ParameterId = parameterId, Value = value };
            return (base.ProcessRequest(request, null) as GetControlDataResponse)?.ParameterInfos.Values.Single();
        }

        /// <summary>
        /// Runs the callback on the dispatcher's thread; on that thread itself, or without a dispatcher, at once.
        /// </summary>
        private static void InvokeCallback(Dispatcher dispatcher, Action callback)
        {
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                callback();
            }
            else
            {
                dispatcher.Invoke(DispatcherPriority.Normal, callback);
            }
        }
    }
}
