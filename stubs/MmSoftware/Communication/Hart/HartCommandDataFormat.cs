// Stand-in for the DTM framework (MmSoftware.DtmManager.Communication.Hart): how a command field is coded.
// Spellings of one meaning are aliases of one member.
namespace MmSoftware.DtmManager.Communication.Hart
{
    public enum HartCommandDataFormat
    {
        /// <summary>IEEE-754 single precision, most significant byte first.</summary>
        Float = 0,
        FLOAT = Float,
        FloatingPoint = Float,

        /// <summary>Enumeration code; an 8-bit code of 128 or more is read as its signed value.</summary>
        Enum = 1,
        ENUM = Enum,
        Enumeration = Enum,
        Enumerated = Enum,
        MultiStateEnumeration = Enum,

        /// <summary>Signed byte codes of the MPT commands (0x80 is -128).</summary>
        Int8 = Enum,

        /// <summary>Codes and flags of the MSP commands: an 8-bit code of 128 or more is signed (0xF0 is -16).</summary>
        CharacterString = Enum,

        /// <summary>Unsigned integer, most significant bit first.</summary>
        Unsigned = 2,
        UnsignedInt = Unsigned,
        U8 = Unsigned,
        UINT8 = Unsigned,
        UNSIGNED8 = Unsigned,
        Byte = Unsigned,
        Int64 = Unsigned,
        MinMaxValueUnsignedIntegerEnterable = Unsigned,

        /// <summary>A group of bits read as one unsigned value.</summary>
        BitEnumerated = 3,
        BIT_ENUM = BitEnumerated,
        U8b = BitEnumerated,

        /// <summary>Text, one byte a character (ISO Latin-1).</summary>
        Ascii = 4,
        ASCII = Ascii,
        String = Ascii,
        ExtendedAsciiText = Ascii,

        /// <summary>HART date: day, month, year - 1900.</summary>
        DATE = 7,

        /// <summary>HART time: unsigned count of 1/32 ms.</summary>
        Time = 8,
    }
}
