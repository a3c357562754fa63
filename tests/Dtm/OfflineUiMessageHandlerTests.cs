/*
 * Exercises the DTM's offline user interface through DtmUiMessaging for function 5. Send posts one
 * request and returns the last response, and Read builds a control-data request for the given
 * parameter ids. Edits sent with SetControlDataRequest stay with the handler until an
 * ApplyChangesRequest with Apply true writes them to the offline dataset, saves them and logs
 * them; Apply false drops them. UiConnector binds function 5 to the local UiFunction so the
 * adapter can open and close it. The view-model test drives culture parsing and change
 * announcements through that same messaging.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.FdtIntegration;
using MmSoftware.DtmManager.Gui;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.Parameter.Interfaces.Base;
using MmSoftware.DtmManager.ParameterExposure;
using Xunit;

namespace CyraRel.HartDevice.Dtm.Tests
{
    /// <summary>
    /// The offline user interface's handler as the DTM registers it for function 5: apply once, undo, and the input
    /// table's rows and units; the user interface function as the adapter opens and closes it, and its controls' edits.
    /// </summary>
    public class OfflineUiMessageHandlerTests
    {
        [Fact]
        public void ApplyIsProcessedOnceAndSaved()
        {
            var dtm = new TestDtm("Mpc5");
            DtmUiMessaging messaging = dtm.Model.UserInterfaceAdapter.CreateUiMessaging(5);
            int saved = 0;
            // The counter counts DatasetSaved events, so it shows exactly one save per apply.
            dtm.Component.DatasetSaved += () => saved++;
            Send(messaging, new RegisterPageRequest(Guid.Empty) { PageId = "page" });

            // The edit is answered with its own new value, but the offline dataset stays empty
            // until Apply.
            var response = (GetControlDataResponse)Send(messaging, new SetControlDataRequest(Guid.Empty) { ParameterId = "Message", Value = "EDITED" });
            Assert.Equal("", dtm.Offline("Message"));
            DtmResponseMessage applied = Send(messaging, new ApplyChangesRequest(Guid.Empty) { Apply = true });

            Assert.Equal("EDITED", Assert.Single(response.ParameterInfos).Value.Value);
            Assert.IsType<ApplyChangesResponse>(applied);
            Assert.Equal("EDITED", dtm.Offline("Message"));
            Assert.Equal(1, saved);
            // The user log gains one record, which holds the applied value.
            var logs = (CyraRel.SharedLib.Dtm.DtmUiMessage.GetUserLogsResponse)Send(messaging, new CyraRel.SharedLib.Dtm.DtmUiMessage.GetUserLogsRequest(Guid.Empty));
            Assert.Equal("EDITED", Assert.Single(logs.NewRecords).NewValue);
        }

        [Fact]
        public void ARecordCountOf60UnlocksAllRows()
        {
            var dtm = new TestDtm("Mpt5");
            DtmUiMessaging messaging = dtm.Model.UserInterfaceAdapter.CreateUiMessaging(5);

            // A count of 3 leaves row 59 locked; a count of 60 unlocks rows 0 to 59, so row 59
            // becomes editable.
            Send(messaging, new UpdateLinearParametersRequest(Guid.Empty) { ParameterId = "InputTableNumbOfRecords", Value = "3" });
            Assert.False(dtm.Editable("InputLinearX_59"));
            Send(messaging, new UpdateLinearParametersRequest(Guid.Empty) { ParameterId = "InputTableNumbOfRecords", Value = "60" });

            Assert.True(dtm.Editable("InputLinearX_59"));
            // Messaging created directly through CreateUiMessaging does not count as an executed
            // UI function.
            Assert.False(dtm.Model.UserInterfaceAdapter.HasUiFunctionExecuted(5));
        }

        [Fact]
        public void AnOpenedUserInterfaceIsConnectedAndReleasedOnClose()
        {
            var dtm = new TestDtm("Mpt9Sil");
            var adapter = new UiConnector(dtm.Model);

            // ExecuteUiFunction creates the bound UiFunction and marks function 5 as executed
            // until CloseFunction is called.
            var function = (UiFunction)adapter.ExecuteUiFunction(5);
            Assert.True(adapter.HasUiFunctionExecuted(5));
            function.CloseFunction(new ManualDtmOperation(), null);

            Assert.Equal("Mpt9 SAFETY", function.DeviceName);
            // The function's messaging still answers a log request after the function is closed.
            Assert.IsType<CyraRel.SharedLib.Dtm.DtmUiMessage.GetUserLogsResponse>(Send(function.DtmUiMessaging, new CyraRel.SharedLib.Dtm.DtmUiMessage.GetUserLogsRequest(Guid.Empty)));
            Assert.False(adapter.HasUiFunctionExecuted(5));
        }

        [Fact]
        public void AnEditIsSentInTheControlsCultureBeforeItIsAnnounced()
        {
            var dtm = new TestDtm("Mpc5");
            var root = new DtmUiViewModel();
            root.Initialize((UiFunction)new UiConnector(dtm.Model).ExecuteUiFunction(5));
            var page = new PageViewModel();
            page.Initialize(root);
            // The de-DE culture reads 2,5 as 2.5. The text keeps its comma while the offline value
            // becomes the float.
            var damping = new TextBoxControlViewModel("DampingValue") { CurrentCulture = new CultureInfo("de-DE") };
            var unit = new ComboBoxControlViewModel("PVUnitsCode");
            page.ControlData.Add(damping);
            page.ControlData.Add(unit);
            page.RefreshControlData(DataSource.Offline);
            var announced = new List<Tuple<object, bool>>();
            // Each handler reads the handler's offline value at the moment the change is
            // announced. The tuple therefore records whether the value had already arrived and
            // whether the control was marked modified.
            damping.PropertyChanged += (sender, e) => { if (e.PropertyName == "Value") announced.Add(Tuple.Create(Offline(root, "DampingValue"), damping.Modified)); };
            unit.PropertyChanged += (sender, e) => { if (e.PropertyName == "SelectedValue") announced.Add(Tuple.Create(Offline(root, "PVUnitsCode"), unit.Modified)); };

            damping.Value = "2,5";
            unit.SelectedValue = unit.Items[1];

            Assert.Equal("2,5", damping.Value);
            // Both announcements already see the new value in the handler, with Modified true.
            Assert.Equal(new[] { Tuple.Create((object)2.5f, true), Tuple.Create((object)unit.Items[1].Value, true) }, announced);
        }

        [Fact]
        public void AnUndoneChangeIsNotAppliedLaterNorLogged()
        {
            var dtm = new TestDtm("Mpc5");
            DtmUiMessaging messaging = dtm.Model.UserInterfaceAdapter.CreateUiMessaging(5);
            Send(messaging, new RegisterPageRequest(Guid.Empty) { PageId = "page" });
            Send(messaging, new SetControlDataRequest(Guid.Empty) { ParameterId = "Message", Value = "EDITED" });

            // Apply false is answered with Apply false and discards the pending edit. The later
            // Apply true then has nothing to write, and nothing is logged.
            Assert.False(((ApplyChangesResponse)Send(messaging, new ApplyChangesRequest(Guid.Empty) { Apply = false })).Apply);
            Send(messaging, new ApplyChangesRequest(Guid.Empty) { Apply = true });

            Assert.Equal("", dtm.Offline("Message"));
            Assert.Empty(((CyraRel.SharedLib.Dtm.DtmUiMessage.GetUserLogsResponse)Send(messaging, new CyraRel.SharedLib.Dtm.DtmUiMessage.GetUserLogsRequest(Guid.Empty))).NewRecords);
        }

        [Fact]
        public void ARegisteredPageSeesUnlockedRowsAndNewUnitsAndKeepsItsEdits()
        {
            var dtm = new TestDtm("Mpt5");
            DtmUiMessaging messaging = dtm.Model.UserInterfaceAdapter.CreateUiMessaging(5);
            // Row count and input type are set before the page registers and changed again
            // afterwards. The edit shows the page sees the later state: row 59 is editable and its
            // unit is mV.
            Send(messaging, new UpdateLinearParametersRequest(Guid.Empty) { ParameterId = "InputTableNumbOfRecords", Value = "3" });
            Send(messaging, new UpdateLinearParametersRequest(Guid.Empty) { OnlyUnitUpdate = true, InputType = 0 });
            Send(messaging, new RegisterPageRequest(Guid.Empty) { PageId = "InputLinearization" });
            Send(messaging, new UpdateLinearParametersRequest(Guid.Empty) { ParameterId = "InputTableNumbOfRecords", Value = "60" });
            Send(messaging, new UpdateLinearParametersRequest(Guid.Empty) { OnlyUnitUpdate = true, InputType = 1 });

            var edited = (GetControlDataResponse)Send(messaging, new SetControlDataRequest(Guid.Empty) { PageId = "InputLinearization", ParameterId = "InputLinearX_59", Value = "1.5" });

            ParameterUiInfo info = Assert.Single(edited.ParameterInfos).Value;
            Assert.Equal(new object[] { 1.5f, true, "mV" }, new[] { info.Value, info.IsEditable, info.Unit });
            // The edit has not been applied, so the offline row 59 still reads 0.
            Assert.Equal(0f, Assert.Single(((GetControlDataResponse)Send(messaging, Read(DataSource.Offline, "InputLinearX_59"))).ParameterInfos).Value.Value);
        }

        /// <summary>A range of the other input makes the rule pick that input; the page hears of both.</summary>
        [Fact]
        public void AnEditIsAnsweredWithWhatItsRulesChanged()
        {
            var dtm = new TestDtm("Mpt5");
            DtmUiMessaging messaging = dtm.Model.UserInterfaceAdapter.CreateUiMessaging(5);
            Send(messaging, new RegisterPageRequest(Guid.Empty) { PageId = "InputType" });

            // An InputRanges value of -128 makes the handler's rules set InputNames to 0. Both
            // come back in the edit's answer, InputRanges first.
            var edited = (GetControlDataResponse)Send(messaging, new SetControlDataRequest(Guid.Empty) { PageId = "InputType", ParameterId = "InputRanges", Value = -128 });

            Assert.Equal(new[] { "InputRanges", "InputNames" }, edited.ParameterInfos.Keys.Select(k => k.ParameterId));
            Assert.Equal(0, edited.ParameterInfos.Values.Last().Value);
        }

        [Fact]
        public void TheInputTypeRelabelsTheInputTable()
        {
            var dtm = new TestDtm("Mpt5");
            DtmUiMessaging messaging = dtm.Model.UserInterfaceAdapter.CreateUiMessaging(5);

            // OnlyUnitUpdate sets the unit of the input table's X rows: mV for input type 1 and Ω
            // for input type 0, checked on the first and last rows.
            Send(messaging, new UpdateLinearParametersRequest(Guid.Empty) { OnlyUnitUpdate = true, InputType = 1 });
            Assert.Equal("mV", ((IBaseProperties)dtm.Model.OfflineDataset.ParameterAccess.GetParameter("InputLinearX_0")).Unit.ConstantValue);
            Send(messaging, new UpdateLinearParametersRequest(Guid.Empty) { OnlyUnitUpdate = true, InputType = 0 });
            Assert.Equal("Ω", ((IBaseProperties)dtm.Model.OfflineDataset.ParameterAccess.GetParameter("InputLinearX_59")).Unit.ConstantValue);
        }

        internal static DtmResponseMessage Send(DtmUiMessaging messaging, DtmRequestMessage request)
        {
            DtmResponseMessage answer = null;
            // The callback keeps the last response it is given. Send returns null if no response
            // arrived before SendRequestMessages returned.
            messaging.SendRequestMessages(new FdtList<DtmRequestMessage>(request), responses => { foreach (var r in responses) answer = r; });
            return answer;
        }

        internal static GetControlDataRequest Read(DataSource dataSource, params string[] ids)
        {
            var request = new GetControlDataRequest(Guid.Empty) { DataSource = dataSource };
            // One ParameterLookingInfo per id, in the order given.
            request.ParameterLookings.AddRange(ids.Select(id => new ParameterLookingInfo(id)));
            return request;
        }

        /// <summary>The value the offline handler holds for the user interface's requests.</summary>
        private static object Offline(DtmUiViewModel root, string id)
        {
            // Single throws unless exactly one parameter info comes back.
            return ((GetControlDataResponse)Send(root.GetDtmUiMessaging(), Read(DataSource.Offline, id))).ParameterInfos.Single().Value.Value;
        }

        /// <summary>The DTM's user interface connector with function 5 bound to a class that loads here (those of the
        /// GUI assembly name WPF types).</summary>
        private sealed class UiConnector : UserInterfaceConnector
        {
            public UiConnector(DeviceModelBase deviceModel)
                : base(deviceModel)
            {
                // Function 5 is bound by assembly-qualified name, so the connector creates the
                // nested UiFunction.
                this.BindUiFunction(5, typeof(UiFunction).AssemblyQualifiedName, null);
            }
        }

        /// <summary>
        /// Creates no control, runs in offline device data mode, and completes its initialize and
        /// close operations at once, which leaves its messaging as the only working part.
        /// </summary>
        private sealed class UiFunction : UiFunctionBase
        {
            protected override object CreateControl() => null;

            protected override Fdt.Dtm.Ui.UiOperationMode GetOperationMode() => Fdt.Dtm.Ui.UiOperationMode.OfflineDeviceData;

            protected override void OnControlLoaded()
            {
            }

            /// <summary>
            /// SetCompleted ends the operation immediately, since there is no control to load.
            /// </summary>
            protected override void Initialize(ManualDtmOperation operation, ProgressCallback progress) => operation.SetCompleted();

            protected override void HandleApply()
            {
            }

            protected override void HandleClose()
            {
            }

            protected override void HandleHelp()
            {
            }

            protected override void HandleCustomAction(int actionId)
            {
            }

            protected override void Close(ManualDtmOperation operation, ProgressCallback progress) => operation.SetCompleted();
        }
    }
}
