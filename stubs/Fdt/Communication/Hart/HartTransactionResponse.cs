// Stand-in for the FDT common components (Fdt.Communication.Hart): a HART answer: the two status bytes (response
// code, device status) and the data bytes after them.
namespace Fdt.Communication.Hart
{
    public class HartTransactionResponse : TransactionResponse
    {
        public int CommandNumber { get; set; }

        public byte ResponseCode { get; set; }

        public byte DeviceStatus { get; set; }

        /// <summary>The response data bytes, without the status bytes.</summary>
        public byte[] CommunicationData { get; set; } = new byte[0];
    }
}
