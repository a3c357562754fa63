/*
 * Eight status flags filling the low byte, 0x1 to 0x80, on the default int base; higher bits are
 * unnamed.
 */
namespace CyraRel.MspSpecific.Dtm.Msp.Flags
{
    [System.Flags]
    public enum NvmStatusFlags
    {
        CrcErrBasic = 0x1,
        CrcErrBackup = 0x2,
        CrcErrDefault = 0x4,
        NvmDataCorrupted = 0x8,
        RevertBasicError = 0x10,
        RevertBackupError = 0x20,
        RamBufferCorrupted = 0x40,
        RevertDefaultFromBasic = 0x80,
    }
}
