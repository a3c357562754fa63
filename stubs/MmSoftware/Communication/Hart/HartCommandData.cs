// Stand-in for the DTM framework (MmSoftware.DtmManager.Communication.Hart): one field of a command's request or
// response.
namespace MmSoftware.DtmManager.Communication.Hart
{
    public abstract class HartCommandData
    {
        /// <summary>Offset of the field in bits from the start of the data, most significant bit first.</summary>
        public int Offset { get; protected set; }

        /// <summary>Length of the field in bits.</summary>
        public int Length { get; protected set; }

        public HartCommandDataFormat Format { get; protected set; }
    }
}
