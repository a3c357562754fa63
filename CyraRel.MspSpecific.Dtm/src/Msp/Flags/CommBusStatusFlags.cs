/*
 * Bit flags held in a 16-bit unsigned value; fifteen single-bit members cover 0x1 to 0x4000,
 * leaving the top bit 0x8000 unnamed. Flags combine by OR, so Restart | Error gives 0xC.
 */
namespace CyraRel.MspSpecific.Dtm.Msp.Flags
{
    [System.Flags]
    public enum CommBusStatusFlags : ushort
    {
        CommBreakPt1 = 0x1,
        CommBreakPt2 = 0x2,
        Restart = 0x4,
        Error = 0x8,
        MbGapError = 0x10,
        MbParityError = 0x20,
        MbFrameError = 0x40,
        MbOverrunError = 0x80,
        MbWrongByteCountError = 0x100,
        MbCrcError = 0x200,
        MbCommandError = 0x400,
        MbImproperRxMsgSize = 0x800,
        MbInvalidAddressError = 0x1000,
        InvalidPt1Id = 0x2000,
        InvalidPt2Id = 0x4000,
    }
}
