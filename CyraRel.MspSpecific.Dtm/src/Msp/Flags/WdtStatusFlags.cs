/*
 * Five flags in a 16-bit unsigned value, bits 0x1 to 0x10.
 */
namespace CyraRel.MspSpecific.Dtm.Msp.Flags
{
    [System.Flags]
    public enum WdtStatusFlags : ushort
    {
        CommBusRuntimeAlarmError = 0x1,
        CommBusRuntimeCriticalError = 0x2,
        DvProcRuntimeCritialError = 0x4,
        LcdHardwareError = 0x8,
        LcdRuntimeError = 0x10,
    }
}
