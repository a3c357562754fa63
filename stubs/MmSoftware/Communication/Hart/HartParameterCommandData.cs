// Stand-in for the DTM framework (MmSoftware.DtmManager.Communication.Hart): a command field that carries the
// value of one parameter.
namespace MmSoftware.DtmManager.Communication.Hart
{
    public class HartParameterCommandData : HartCommandData
    {
        /// <summary>A field of <paramref name="byteCount"/> bits at bit <paramref name="byteIndex"/>.</summary>
        public HartParameterCommandData(int byteIndex, int byteCount, HartCommandDataFormat format, string nameId)
        {
            this.Offset = byteIndex;
            this.Length = byteCount;
            this.Format = format;
            this.ParameterId = nameId;
        }

        public string ParameterId { get; }
    }
}
