// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): when a control hands an edited value on:
// on leaving the control, to the data set (read-write), or straight to the device.
namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public enum SynchronizationStrategy
    {
        OnLostFocus,
        READ_WRITE,
        WriteToDevice
    }
}
