/*
 * Ten startup flags in a 16-bit unsigned value, bits 0x1 to 0x200; the six bits above them are
 * unnamed.
 */
namespace CyraRel.MspSpecific.Dtm.Msp.Flags
{
    [System.Flags]
    public enum StartupStatusFlags : ushort
    {
        AppCrcError = 0x1,
        NvmCrcErrBasic = 0x2,
        NvmCrcErrBackup = 0x4,
        NvmCrcErrDefault = 0x8,
        NvmRevertBackupFromBasic = 0x10,
        NvmRevertBasicFromBackup = 0x20,
        NvmRevertFromDefault = 0x40,
        NvmRevertBackupError = 0x80,
        NvmRevertBasicError = 0x100,
        NvmDataCorrupted = 0x200,
    }
}
