/*
 * Bit flags on the default int base; thirteen members take bits 0x1 to 0x1000, so for example
 * CpuError | RamError is 0x18.
 */
namespace CyraRel.MspSpecific.Dtm.Msp.Flags
{
    [System.Flags]
    public enum DiagStatusFlags
    {
        VrefError = 0x1,
        ArefError = 0x2,
        TempError = 0x4,
        CpuError = 0x8,
        RamError = 0x10,
        RamDmaError = 0x20,
        FlashError = 0x40,
        OscError = 0x80,
        MathError = 0x100,
        FpuError = 0x200,
        EccError = 0x400,
        LoopCurrentError = 0x800,
        NcnRstError = 0x1000,
    }
}
