// Stand-in for the DTM framework (MmSoftware.DtmManager.DtmUiMessages): how a control data request may be
// cancelled: started by a timer (the user interface may drop it), or part of a user procedure. The pages name
// these two kinds in several ways; each name is one of the two.
namespace MmSoftware.DtmManager.DtmUiMessages
{
    public sealed class CancellableUiRequest
    {
        public static readonly CancellableUiRequest AutoTriggered = new CancellableUiRequest();
        public static readonly CancellableUiRequest Procedure = new CancellableUiRequest();
        public static readonly CancellableUiRequest HiPriorityCancel = AutoTriggered;
        public static readonly CancellableUiRequest RequestCanBeCancelled = AutoTriggered;
        public static readonly CancellableUiRequest DoPleaseAllocationNotAvailableDomainAccessError = AutoTriggered;
        public static readonly CancellableUiRequest Device = AutoTriggered;
        public static readonly CancellableUiRequest YES = AutoTriggered;
        public static readonly CancellableUiRequest OnlineData = AutoTriggered;
        public static readonly CancellableUiRequest NotCancellable = Procedure;

        private CancellableUiRequest()
        {
        }

        public static class Type
        {
            public static readonly CancellableUiRequest Enabled = AutoTriggered;
        }
    }
}
