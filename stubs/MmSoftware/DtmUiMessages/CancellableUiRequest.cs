// Stand-in for the DTM framework (MmSoftware.DtmManager.DtmUiMessages): how a control data request may be
// cancelled: started by a timer, or part of a user procedure.
namespace MmSoftware.DtmManager.DtmUiMessages
{
    public enum CancellableUiRequest
    {
        AutoTriggered,
        Procedure
    }
}
