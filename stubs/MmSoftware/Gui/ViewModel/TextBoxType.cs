// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui.ViewModel): how a text box control treats its text.
// Spellings that differ only in case mean the same and are aliases.
namespace MmSoftware.DtmManager.Gui.ViewModel
{
    public enum TextBoxType
    {
        ReadWrite,
        Text,
        String,
        STRING = String,
        AsciiString32,
        Id,
        Unit,
        Float,
        FLOAT = Float,
        Single,
        Double,
        DoubleSixDigits,
        ReadOnlyFloat,
        RealValue,
        UnsignedRealNumber,
        DecimalDataField,
        DecimalNumber,
        Integer,
        INTEGER = Integer,
        UnsignedInteger,
        UnsignedIntegerWithLimits,
        UnsignedNumber,
        UInt8WithRange,
        HEX_4J,
        HexIntValue,
        MpcHexSoftwareRevision,
        DateTime,
        Enum
    }
}
