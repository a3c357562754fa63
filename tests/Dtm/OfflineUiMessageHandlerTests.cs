using System;
using CyraRel.HartDevice.Dtm.Shared.DtmUiMessage;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Parameter.Interfaces.Base;
using Xunit;

namespace CyraRel.HartDevice.Dtm.Tests
{
    /// <summary>
    /// The offline user interface's handler as the DTM registers it for function 5: apply once, undo, and the input
    /// table's rows and units.
    /// </summary>
    public class OfflineUiMessageHandlerTests
    {
        [Fact]
        public void ApplyIsProcessedOnceAndSaved()
        {
            var dtm = new TestDtm("Mpc5");
            DtmUiMessaging messaging = dtm.Model.UserInterfaceAdapter.CreateUiMessaging(5);
            int saved = 0;
            dtm.Component.DatasetSaved += () => saved++;
            Send(messaging, new RegisterPageRequest(Guid.Empty) { PageId = "page" });

            var response = (GetControlDataResponse)Send(messaging, new SetControlDataRequest(Guid.Empty) { ParameterId = "Message", Value = "EDITED" });
            Assert.Equal("", dtm.Offline("Message"));
            DtmResponseMessage applied = Send(messaging, new ApplyChangesRequest(Guid.Empty) { Apply = true });

            Assert.Equal("EDITED", Assert.Single(response.ParameterInfos).Value.Value);
            Assert.IsType<ApplyChangesResponse>(applied);
            Assert.Equal("EDITED", dtm.Offline("Message"));
            Assert.Equal(1, saved);
            var logs = (CyraRel.SharedLib.Dtm.DtmUiMessage.GetUserLogsResponse)Send(messaging, new CyraRel.SharedLib.Dtm.DtmUiMessage.GetUserLogsRequest(Guid.Empty));
            Assert.Equal("EDITED", Assert.Single(logs.NewRecords).NewValue);
        }

        [Fact]
        public void ARecordCountOf60UnlocksAllRows()
        {
            var dtm = new TestDtm("Mpt5");
            DtmUiMessaging messaging = dtm.Model.UserInterfaceAdapter.CreateUiMessaging(5);

            Send(messaging, new UpdateLinearParametersRequest(Guid.Empty) { ParameterId = "InputTableNumbOfRecords", Value = "3" });
            Assert.False(dtm.Editable("InputLinearX_59"));
            Send(messaging, new UpdateLinearParametersRequest(Guid.Empty) { ParameterId = "InputTableNumbOfRecords", Value = "60" });

            Assert.True(dtm.Editable("InputLinearX_59"));
            Assert.False(dtm.Model.UserInterfaceAdapter.HasUiFunctionExecuted(5));
        }

        [Fact]
        public void AnUndoneChangeIsNotAppliedLaterNorLogged()
        {
            var dtm = new TestDtm("Mpc5");
            DtmUiMessaging messaging = dtm.Model.UserInterfaceAdapter.CreateUiMessaging(5);
            Send(messaging, new RegisterPageRequest(Guid.Empty) { PageId = "page" });
            Send(messaging, new SetControlDataRequest(Guid.Empty) { ParameterId = "Message", Value = "EDITED" });

            Assert.False(((ApplyChangesResponse)Send(messaging, new ApplyChangesRequest(Guid.Empty) { Apply = false })).Apply);
            Send(messaging, new ApplyChangesRequest(Guid.Empty) { Apply = true });

            Assert.Equal("", dtm.Offline("Message"));
            Assert.Empty(((CyraRel.SharedLib.Dtm.DtmUiMessage.GetUserLogsResponse)Send(messaging, new CyraRel.SharedLib.Dtm.DtmUiMessage.GetUserLogsRequest(Guid.Empty))).NewRecords);
        }

        [Fact]
        public void TheInputTypeRelabelsTheInputTable()
        {
            var dtm = new TestDtm("Mpt5");
            DtmUiMessaging messaging = dtm.Model.UserInterfaceAdapter.CreateUiMessaging(5);

            Send(messaging, new UpdateLinearParametersRequest(Guid.Empty) { OnlyUnitUpdate = true, InputType = 1 });
            Assert.Equal("mV", ((IBaseProperties)dtm.Model.OfflineDataset.ParameterAccess.GetParameter("InputLinearX_0")).Unit.ConstantValue);
            Send(messaging, new UpdateLinearParametersRequest(Guid.Empty) { OnlyUnitUpdate = true, InputType = 0 });
            Assert.Equal("Ω", ((IBaseProperties)dtm.Model.OfflineDataset.ParameterAccess.GetParameter("InputLinearX_59")).Unit.ConstantValue);
        }

        internal static DtmResponseMessage Send(DtmUiMessaging messaging, DtmRequestMessage request)
        {
            DtmResponseMessage answer = null;
            messaging.SendRequestMessages(new FdtList<DtmRequestMessage>(request), responses => { foreach (var r in responses) answer = r; });
            return answer;
        }
    }
}
