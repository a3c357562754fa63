/*
 * Twelve status flags on the default int base, bits 0x1 to 0x800; a value of 0x41 means EccAlarm
 * and Cmd200InvalidKey are both set.
 */
namespace CyraRel.MspSpecific.Dtm.Msp.Flags
{
    [System.Flags]
    public enum OtherStatusFlags
    {
        EccAlarm = 0x1,
        DvProcNoInitData = 0x2,
        DvProcTimestampOutOfLimit = 0x4,
        AcProcIsensAlarm = 0x8,
        AdProcTempAlarm = 0x10,
        MenuInvalidPinBlock = 0x20,
        Cmd200InvalidKey = 0x40,
        Cmd200InvalidKeyBlock = 0x80,
        StatManOutOfUserLimitDetect = 0x100,
        StatManNonPvOutOfNominalLimitDetect = 0x200,
        DvProcDvOutOfProcessingLimitDetect = 0x400,
        NcnRstAlarm = 0x800,
    }
}
