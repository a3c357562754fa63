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
    /// The offline user interface's handler as the DTM registers it for function 5: apply once, and a table of 60 rows.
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

            var request = new GetControlDataRequest(Guid.Empty) { DataSource = MmSoftware.DtmManager.ParameterExposure.DataSource.Offline };
            request.ParameterLookings.Add(new ParameterLookingInfo("Message"));
            var response = (GetControlDataResponse)Send(messaging, request);
            DtmResponseMessage applied = Send(messaging, new ApplyChangesRequest(Guid.Empty) { Apply = true });

            Assert.Single(response.ParameterInfos);
            Assert.IsType<ApplyChangesResponse>(applied);
            Assert.Equal(1, saved);
        }

        [Fact]
        public void ARecordCountOf60UnlocksAllRows()
        {
            var dtm = new TestDtm("Mpt5");
            DtmUiMessaging messaging = dtm.Model.UserInterfaceAdapter.CreateUiMessaging(5);

            Send(messaging, new UpdateLinearParametersRequest(Guid.Empty) { ParameterId = "InputTableNumbOfRecords", Value = "3" });
            Assert.False(((IBaseProperties)dtm.Model.OfflineDataset.ParameterAccess.GetParameter("InputLinearX_59")).IsEditable);
            Send(messaging, new UpdateLinearParametersRequest(Guid.Empty) { ParameterId = "InputTableNumbOfRecords", Value = "60" });

            Assert.True(((IBaseProperties)dtm.Model.OfflineDataset.ParameterAccess.GetParameter("InputLinearX_59")).IsEditable);
            Assert.False(dtm.Model.UserInterfaceAdapter.HasUiFunctionExecuted(5));
        }

        private static DtmResponseMessage Send(DtmUiMessaging messaging, DtmRequestMessage request)
        {
            DtmResponseMessage answer = null;
            messaging.SendRequestMessages(new FdtList<DtmRequestMessage>(request), responses => { foreach (var r in responses) answer = r; });
            return answer;
        }
    }
}
