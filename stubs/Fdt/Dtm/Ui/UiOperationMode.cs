// Stand-in for the FDT common components (Fdt.Dtm.Ui): how the frame shows a user interface of the DTM.
namespace Fdt.Dtm.Ui
{
    public enum UiOperationMode
    {
        Online,
        OfflineDeviceData,
        Modal,
        Modeless
    }
}
