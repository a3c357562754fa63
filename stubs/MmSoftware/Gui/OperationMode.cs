// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui): how a DTM user interface works: on the offline data,
// on the device, with an Ok button, or guided page by page (each page applies its own changes).
namespace MmSoftware.DtmManager.Gui
{
    public enum OperationMode
    {
        Offline,
        Online,
        Ok,
        Guided
    }
}
