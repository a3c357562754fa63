/*
 * Thirteen status flags on the default int base using bits 0x1 to 0x1000; combined errors OR
 * together, so QuartzError | ResetError is 0x101.
 */
namespace CyraRel.MspSpecific.Dtm.Msp.Flags
{
    [System.Flags]
    public enum PtStatusFlags
    {
        QuartzError = 0x1,
        AvccDvccError = 0x2,
        AdsConfigError = 0x4,
        AdsTimeoutError = 0x8,
        Bufc0LimitError = 0x10,
        Bufc2LimitError = 0x20,
        PvOutOfLimitError = 0x40,
        SvOutOfLimitError = 0x80,
        ResetError = 0x100,
        VoltageOutOfLimit = 0x200,
        CpuTempOutOfLimit = 0x400,
        TimestampOutOfLimit = 0x800,
        DataCorrupted = 0x1000,
    }
}
