/*
 * Drives the online user interface's requests through a DtmUiMessaging created for function 6 on a
 * connected Mpc5 TestDtm, and checks the response each request returns. Every request goes through
 * Send, which hands it to OfflineUiMessageHandlerTests.Send with this class's messaging. Command
 * requests also report through a callback that appends to the callbacks list, and user-log checks
 * read the log back with a GetUserLogsRequest. Disconnecting the communication provider mid-test
 * makes later requests meet a device that does not answer. xUnit builds a new instance for each
 * test, so the DTM, the messaging and the callback list start fresh every time.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Threading;
using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
using CyraRel.HartDevice.Dtm.Shared.SilTest;
using CyraRel.HartUniversal.Dtm.Commands;
using CyraRel.SharedLib.Dtm;
using CyraRel.SharedLib.Dtm.DtmUiMessage;
using CyraRel.SharedLib.Dtm.Shared.DtmUiMessage;
using Fdt.Dtm;
using Fdt.Frame.AuditTrail;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.ParameterExposure;
using Xunit;

namespace CyraRel.HartDevice.Dtm.Tests
{
    /// <summary>
    /// The online user interface's requests, sent as function 6 sends them, answered through the stand-in
    /// transmitter.
    /// </summary>
    public class OnlineUiMessageHandlerTests
    {
        /// <summary>
        /// Mpc5 selects the device type: TestDtm initialises the component with it and gives its
        /// channel a transmitter carrying that type's identity.
        /// </summary>
        private readonly TestDtm dtm = new TestDtm("Mpc5");
        private readonly DtmUiMessaging messaging;
        /// <summary>
        /// One entry per callback call: the command number, the code and the data bytes. The tests
        /// below see code 0 for an answered command, and 64 and -1 in the failure cases.
        /// </summary>
        private readonly List<Tuple<int, int?, byte[]>> callbacks = new List<Tuple<int, int?, byte[]>>();

        public OnlineUiMessageHandlerTests()
        {
            // The messaging is created for function 6 before Connect, so each test starts with a
            // connected device behind this one messaging.
            this.messaging = this.dtm.Model.UserInterfaceAdapter.CreateUiMessaging(6);
            this.dtm.Connect();
        }

        [Fact]
        public void ACommandIsSentAndItsAnswerGoesToTheCallbackOnTheDispatcher()
        {
            // Command 1 is sent with the ZERO parameter and action token. Its single callback
            // carries code 0 and five data bytes, and the token is what the user log records. The
            // loop test sets no token and leaves the log empty.
            var response = (ExecuteCommandResponse)this.Send(this.Command(1, parameterIds: new List<string> { "ZERO" }, actionTokenName: "ZERO"));

            Assert.Equal(0, this.callbacks.Single().Item2);
            Assert.Equal(5, this.callbacks.Single().Item3.Length);
            Assert.Equal(0, response.ResponseInfo.Single().MassageId);
            Assert.Equal("ZERO", this.UserLogs().Single().ParamIdToken);
        }

        [Fact]
        public void ALoopRepeatsTheCommandUntilItsTimeOrAFailedAnswer()
        {
            Stopwatch watch = Stopwatch.StartNew();
            // A 300 ms loop keeps resending command 0 until the time is up, so this send cannot
            // return before 300 ms have passed.
            this.Send(this.Command(0, loop: 300));
            Assert.True(watch.ElapsedMilliseconds >= 300);

            watch.Restart();
            // Command 201 answers with code 64, which ends its 5000 ms loop early, well before the
            // time is up.
            var failed = (ExecuteCommandResponse)this.Send(this.Command(201, loop: 5000));
            Assert.True(watch.ElapsedMilliseconds < 5000);
            this.dtm.Model.CommunicationProvider.Disconnect();
            // With the device disconnected this loop stops at once too. The three sends together
            // produce exactly three callbacks, one per send, whether they loop or not.
            this.Send(this.Command(1, loop: 5000));

            Assert.Equal(new int?[] { 0, 64, -1 }, this.callbacks.Select(c => c.Item2));
            Assert.Equal(64, failed.ResponseInfo.Single().MassageId);
            Assert.Empty(this.UserLogs());
        }

        [Fact]
        public void ADeviceThatDoesNotAnswerIsACommunicationIssue()
        {
            // Disconnecting before the send leaves the command unanswered. The callback reports
            // that as code -1, and the response's MassageId maps to communication_issue for
            // command 1.
            this.dtm.Model.CommunicationProvider.Disconnect();
            var response = (ExecuteCommandResponse)this.Send(this.Command(1));

            Assert.Equal(-1, this.callbacks.Single().Item2);
            Assert.Equal("communication_issue", HartCommandExtensions.GetTokenForResponseCode(1, response.ResponseInfo.Single().MassageId));
        }

        [Fact]
        public void APageEditThatReachedTheDeviceIsAUserChange()
        {
            // The page edit goes to the device and comes back as the parameter's new control data,
            // asserted below as the float 250 rather than the string sent.
            var edited = (GetControlDataResponse)this.Send(new SetControlDataRequest(Guid.Empty) { ParameterId = "UpperRangeValue", Value = "250" });
            this.dtm.Model.CommunicationProvider.Disconnect();
            // After the disconnect this edit cannot reach the device, so it yields an
            // ErrorResponse and adds no user-log entry; only the first edit is logged.
            var failed = this.Send(new SetControlDataRequest(Guid.Empty) { ParameterId = "LowerRangeValue", Value = "2.5" });

            Assert.Equal(250f, edited.ParameterInfos.Values.Single().Value);
            Assert.IsType<ErrorResponse>(failed);
            Assert.Equal("UpperRangeValue 250", this.UserLogs().Select(l => l.ParamIdToken + " " + l.NewValue).Single());
        }

        [Fact]
        public void ParametersAreWrittenToTheDeviceLoggedAndReadBack()
        {
            var request = new WriteParametersRequest(Guid.Empty);
            request.ParameterChangeDesc.Add(new ParameterDescription("LowerRangeValue", "2.5"));
            var written = (WriteParametersResponse)this.Send(request);
            // Property 17 of the online parameter is set to 0f between the write and the read, and
            // the read below still returns 2.5.
            this.dtm.Model.OnlineDataset.ParameterAccess.GetParameter("LowerRangeValue").SetProperty(17, 0f);
            // NoSuchParameter is dropped from the answer, which holds a single info, and CommandId
            // 15 is echoed back in the response.
            var read = (ReadParametersResponse)this.Send(new ReadParametersRequest(Guid.Empty) { ParameterIds = { "LowerRangeValue", "NoSuchParameter" }, CommandId = 15 });

            Assert.Equal(2.5f, written.ParameterUiInfos.Single().Value);
            Assert.Equal(2.5f, read.ParameterUiInfos.Single().Value);
            Assert.Equal(15, read.CommandId);
            // The single log entry records old value 0 and new value 2.5, both as strings.
            Assert.Equal(new[] { "LowerRangeValue", "0", "2.5" }, this.UserLogs().Select(l => new[] { l.ParamIdToken, l.OldValue, l.NewValue }).Single());
        }

        [Fact]
        public void AValueNoCommandWritesKeepsItsOldValueAndThePageGetsAnError()
        {
            // CurrentUpperTrimPoint is one of the values no command writes (see the note on the
            // control-data test), so the edit is refused and the online value stays at 0f.
            var response = this.Send(new SetControlDataRequest(Guid.Empty) { ParameterId = "CurrentUpperTrimPoint", Value = "20.5" });

            Assert.IsType<ErrorResponse>(response);
            Assert.Equal(0f, this.dtm.Online("CurrentUpperTrimPoint"));
        }

        [Fact]
        public void ARangeActionIsCarriedOutAndTheFirstUploadReadsAValidDate()
        {
            var logs = new List<string>();
            // Every line the component's logger writes is collected, so the test can check
            // afterwards that none mentions the date.
            this.dtm.Component.Logger.Logged += logs.Add;
            // The upload runs through Begin/EndReadDataFromDevice before command 36 is sent.
            this.dtm.Upload();
            var range = (ExecuteCommandResponse)this.Send(this.Command(36));

            Assert.Equal(0, range.ResponseInfo.Single().MassageId);
            // The uploaded Date lands in the offline dataset as 1 January 1900, and no logged line
            // names Date.
            Assert.Equal(new DateTime(1900, 1, 1), this.dtm.Offline("Date"));
            Assert.DoesNotContain(logs, l => l.Contains("Date"));
        }

        /// <summary>No command writes the analog output's trim points nor the working temperatures.</summary>
        [Fact]
        public void ControlDataCarriesEditabilityAndEnumerationEntries()
        {
            // Reads from the online-device source an editable enumeration, a read-only value and
            // the two values no command writes.
            Dictionary<string, ParameterUiInfo> infos = this.ControlData(DataSource.OnlineDevice, "PVUnitsCode", "SoftwareRevision", "CurrentLowerTrimPoint", "MinWorkTemperature");

            Assert.True(infos["PVUnitsCode"].IsEditable);
            Assert.False(infos["CurrentLowerTrimPoint"].IsEditable || infos["MinWorkTemperature"].IsEditable);
            Assert.NotEmpty(infos["PVUnitsCode"].Entries);
            Assert.False(infos["SoftwareRevision"].IsEditable);
            // SoftwareRevision has no entry list at all: null, not an empty list.
            Assert.Null(infos["SoftwareRevision"].Entries);
        }

        [Fact]
        public void ThePolledSourcesGiveTheDevicesCurrentValues()
        {
            var request = new WriteParametersRequest(Guid.Empty);
            request.ParameterChangeDesc.Add(new ParameterDescription("LowerRangeValue", "2.5"));
            this.Send(request);
            // As in the write-and-read test, property 17 is set to 0f after 2.5 is written, and
            // both asserts below must still see 2.5.
            this.dtm.Model.OnlineDataset.ParameterAccess.GetParameter("LowerRangeValue").SetProperty(17, 0f);

            Assert.Equal(2.5f, this.ControlData(DataSource.DtmItem, "LowerRangeValue")["LowerRangeValue"].Value);
            Assert.Equal(2.5f, this.dtm.Online("LowerRangeValue"));
        }

        [Fact]
        public void TheRevisionsAreThoseOfTheConnectedDevice()
        {
            var revision = (InitDeviceRevisionResponse)this.Send(new InitDeviceRevisionRequest(Guid.Empty));
            var diagnostic = (InitDiagnosticDeviceResponse)this.Send(new InitDiagnosticDeviceRequest(Guid.Empty));
            // Disconnecting only after the first two requests lets them succeed. The diagnostic
            // request repeated at the end finds no device and reports Success false.
            this.dtm.Model.CommunicationProvider.Disconnect();

            Assert.Equal("2.2", revision.DeviceCpuSoftRevision.ToString());
            Assert.True(revision.DeviceCpuSoftRevision != null);
            Assert.Equal("2.1", revision.HartRevision.DeviceCpuHardRevision.ToString());
            Assert.True(diagnostic.Success);
            Assert.Equal("2.2", diagnostic.DeviceCpuRevision.ToString());
            // The diagnostic response hands out the model's own resource provider instance.
            Assert.Same(this.dtm.Model.ResourceProvider, diagnostic.ParameterResourceProvider);
            Assert.False(((InitDiagnosticDeviceResponse)this.Send(new InitDiagnosticDeviceRequest(Guid.Empty))).Success);
        }

        [Fact]
        public void TheGaugesSpanTheRangeAndTheWorkingTemperatures()
        {
            var ranges = (GetDynamicVarMinAndMaxResponse)this.Send(new GetDynamicVarMinAndMaxRequest(Guid.Empty));

            // The first gauge spans the lower and upper range values, the second the minimum and
            // maximum working temperatures, and the secondary variable id comes alongside them.
            Assert.Equal(new[] { "SecondaryVariable", "LowerRangeValue", "UpperRangeValue", "MinWorkTemperature", "MaxWorkTemperature" },
                         new[] { ranges.SecondaryVariableId, ranges.G1ParamMinId, ranges.G1ParamMaxId, ranges.G2ParamMinId, ranges.G2ParamMaxId });
            Assert.Equal(new[] { "PrimaryVariableAssignments", "SecondaryVariableAssignments" }, ranges.AdditionalParamsCollection);
        }

        [Fact]
        public void ChartPointsAreReadKeptExportedAndCleared()
        {
            string file = Path.GetTempFileName();
            // Each chart read returns three points; the first read numbers them 0 to 2.
            var points = (GetChartDataResponse)this.Send(new GetChartDataRequest(Guid.Empty));
            this.Send(new GetChartDataRequest(Guid.Empty));
            // Two reads of three points each leave six points in the history.
            var history = (GetChartDataResponse)this.Send(new GetHistoricalChartDataRequest(Guid.Empty));
            var export = (ExportChartDataResponse)this.Send(new ExportChartDataRequest(Guid.Empty) { FileName = file });
            this.Send(new SetEmptyChartDataRequest(Guid.Empty));

            Assert.Equal(new[] { 0, 1, 2 }, points.ChartData.Select(p => p.Id));
            Assert.Equal(6, history.ChartData.Count);
            Assert.True(export.Success);
            // The exported file has one line more than the six points held.
            Assert.Equal(7, File.ReadAllLines(file).Length);
            Assert.Empty(((GetChartDataResponse)this.Send(new GetHistoricalChartDataRequest(Guid.Empty))).ChartData);
            File.Delete(file);
        }

        [Fact]
        public void TheSilTestIsRegisteredUpdatedAndReported()
        {
            var silTests = new SilTests();
            // Registering the view model fills its DeviceType from the connected device, which
            // here is Mpc5.
            this.Send(new RegSilTestVmRequest(Guid.Empty) { SilTestVM = silTests });
            Assert.IsType<UpdateSilTestStatusResponse>(this.Send(new UpdateSilTestStatusRequest(Guid.Empty) { TestName = "AOLoopTest", TestStatus = true }));

            // The report is requested by the id GenerateSilReport, and its first section holds
            // four elements.
            var pdf = (GeneratePdfResponse)this.Send(new GeneratePdfRequest(Guid.Empty) { Id = "GenerateSilReport" });

            Assert.Equal("Mpc5", silTests.DeviceType);
            Assert.Equal(4, pdf.PdfDocument.Sections[0].Elements.Count);
        }

        /// <summary>Slide 2 of the MPT temperature test prepares again when it is shown again.</summary>
        [Fact]
        public void TheTemperatureTestBacksUpThePvUnitOnceAndRestoresIt()
        {
            // A separate Mpt10Sil DTM with its own function-6 messaging runs the temperature test.
            var mpt = new TestDtm("Mpt10Sil");
            DtmUiMessaging messaging = mpt.Model.UserInterfaceAdapter.CreateUiMessaging(6);
            mpt.Connect();
            bool? ready = null;
            int before = ReadPvUnit(messaging);
            // The callback records the ready flag the prepare reports, and it is passed the
            // current dispatcher.
            var prepare = new PrepBackupTempSilTestRequest(Guid.Empty) { Dispatcher = Dispatcher.CurrentDispatcher, CallbackAction = (isReady, message) => ready = isReady };
            OfflineUiMessageHandlerTests.Send(messaging, prepare);
            // The same prepare is sent a second time. If it backed up the PV unit again, it would
            // save 32, and the restore below would leave 32 in place instead of the earlier unit.
            OfflineUiMessageHandlerTests.Send(messaging, prepare);
            int duringTest = ReadPvUnit(messaging);
            OfflineUiMessageHandlerTests.Send(messaging, new RestoreBackupTempSilTestRequest(Guid.Empty));

            Assert.True(ready);
            // While the test runs, the PV unit is 32, a value different from the unit read before
            // it.
            Assert.Equal(32, duringTest);
            Assert.NotEqual(32, before);
            Assert.Equal(before, ReadPvUnit(messaging));
        }

        /// <summary>The export of the user log names WPF types (its error message box), so it is not run here.</summary>
        [Fact]
        public void PreferencesResourcesAndTheUserLogAreTheOfflineHandlers()
        {
            // A unique folder under the temp path, so the preferences file checked below can only
            // come from this test.
            string folder = Path.Combine(Path.GetTempPath(), "OnlineUiMessageHandlerTests" + Guid.NewGuid().ToString("N"));
            // DtmsTempPath is static and so shared by all tests; it is set back to empty and the
            // folder is deleted at the end.
            Preferences.DtmsTempPath = folder;
            var request = new WriteParametersRequest(Guid.Empty);
            request.ParameterChangeDesc.Add(new ParameterDescription("FixedCurrent", "4"));
            // Writing FixedCurrent puts one entry in the user log for the function-5 messaging to
            // read.
            this.Send(request);

            this.Send(new SavePreferencesRequest(Guid.Empty));
            var resources = (InitDeviceModelResourceResponse)this.Send(new InitDeviceModelResourceRequest(Guid.Empty));
            // A second messaging, for function 5 on the same DTM, reads the user log and sees the
            // entry the function-6 write produced.
            var offlineLogs = (GetUserLogsResponse)OfflineUiMessageHandlerTests.Send(this.dtm.Model.UserInterfaceAdapter.CreateUiMessaging(5), new GetUserLogsRequest(Guid.Empty));

            Assert.True(File.Exists(Path.Combine(folder, "UserPreferences.xml")));
            Assert.Same(this.dtm.Model.ResourceProvider, resources.ParameterResourceProvider);
            Assert.Equal("FixedCurrent", offlineLogs.NewRecords.Single().ParamIdToken);
            Preferences.DtmsTempPath = "";
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Builds a command request whose callback appends to callbacks and is passed the current
        /// dispatcher. With no parameter ids given, the list holds one empty string rather than
        /// being empty or null.
        /// </summary>
        private ExecuteCommandRequest Command(byte command, int loop = 0, List<string> parameterIds = null, string actionTokenName = null)
        {
            return new ExecuteCommandRequest(Guid.Empty)
            {
                CommandId = command,
                ExecuteInMilisecondsLoop = loop,
                ParameterIds = parameterIds ?? new List<string> { "" },
                ActionTokenName = actionTokenName,
                Dispatcher = Dispatcher.CurrentDispatcher,
                CallbackAction = (cmd, code, data) => this.callbacks.Add(Tuple.Create(cmd, code, data))
            };
        }

        private Dictionary<string, ParameterUiInfo> ControlData(DataSource dataSource, params string[] ids)
        {
            // The response's keys carry the parameter's ParameterId, and ToDictionary keys the
            // infos by it, so asking for one id twice would throw.
            return ((GetControlDataResponse)this.Send(OfflineUiMessageHandlerTests.Read(dataSource, ids))).ParameterInfos.ToDictionary(i => i.Key.ParameterId, i => i.Value);
        }

        private static int ReadPvUnit(DtmUiMessaging messaging)
        {
            // Reads PVUnitsCode through the messaging it is given, so it serves the Mpt DTM as
            // well as this class's own.
            var read = (ReadParametersResponse)OfflineUiMessageHandlerTests.Send(messaging, new ReadParametersRequest(Guid.Empty) { ParameterIds = { "PVUnitsCode" } });
            // The value is unboxed as int, which throws if the parameter holds any other type.
            return (int)read.ParameterUiInfos.Single().Value;
        }

        /// <summary>
        /// Reads this DTM's user log through the function-6 messaging.
        /// </summary>
        private List<ParamChangeLog> UserLogs() => ((GetUserLogsResponse)this.Send(new GetUserLogsRequest(Guid.Empty))).NewRecords;

        private DtmResponseMessage Send(DtmRequestMessage request) => OfflineUiMessageHandlerTests.Send(this.messaging, request);

        /// <summary>The SIL page's view model, without tests: a test's model names WPF types, which do not load here.</summary>
        private class SilTests : ISilTestViewModel
        {
            /// <summary>
            /// Kept empty; the tests check only DeviceType after registration.
            /// </summary>
            public ObservableCollection<ISilTestModel> Tests { get; } = new ObservableCollection<ISilTestModel>();

            public string DeviceType { get; set; }

            public string DeviceRange { get; set; }

            public string DeviceSerialNumber { get; set; }
        }
    }
}
