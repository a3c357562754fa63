/*
 * Eight single-bit options filling a whole byte, from AlarmTempHub at 0x1 to NamurMode at 0x80.
 */
namespace CyraRel.MspSpecific.Dtm.Msp.Flags
{
    [System.Flags]
    public enum MspSpecificOutputConfig : byte
    {
        AlarmTempHub = 0x1,
        AlarmTempPt1 = 0x2,
        AlarmTempPt2 = 0x4,
        AlarmPressPt1 = 0x8,
        AlarmPressPt2 = 0x10,
        AlarmOutOfProcessing = 0x20,
        ReservedBit = 0x40,
        NamurMode = 0x80,
    }
}
