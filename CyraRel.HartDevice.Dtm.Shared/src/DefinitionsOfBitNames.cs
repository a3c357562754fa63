/*
 * Names single-bit masks for a 16-bit word, one constant per bit position, each equal to 1 << n.
 */
namespace CyraRel.HartDevice.Dtm.Shared
{
    public static class DefinitionsOfBitNames
    {
        public const ushort BIT0 = 0x01;
        public const ushort BIT1 = 0x02;
        public const ushort BIT2 = 0x04;
        public const ushort BIT3 = 0x08;
        public const ushort BIT4 = 0x10;
        public const ushort BIT5 = 0x20;
        public const ushort BIT6 = 0x40;
        public const ushort BIT7 = 0x80;
        public const ushort BIT8 = 0x100;
        public const ushort BIT9 = 0x200;
        /// <summary>
        /// Hex digits A to F continue the numbering, so BITA is bit 10 (0x400) and BITF is bit 15
        /// (0x8000).
        /// </summary>
        public const ushort BITA = 0x400;
        public const ushort BITB = 0x800;
        public const ushort BITC = 0x1000;
        public const ushort BITD = 0x2000;
        public const ushort BITE = 0x4000;
        public const ushort BITF = 0x8000;
    }
}
