// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui): what the root view model of a user interface takes
// from its user interface function: the channel to the DTM's message handler of the function and the name of the
// device type the DTM runs for.
using MmSoftware.DtmManager.DtmUiMessages;

namespace MmSoftware.DtmManager.Gui
{
    public interface IUiFunctionState
    {
        DtmUiMessaging DtmUiMessaging { get; }

        string DeviceName { get; }
    }
}
