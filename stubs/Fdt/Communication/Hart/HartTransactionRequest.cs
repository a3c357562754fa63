// Stand-in for the FDT common components (Fdt.Communication.Hart): a HART command with its request data bytes.
namespace Fdt.Communication.Hart
{
    public class HartTransactionRequest : TransactionRequest
    {
        public HartTransactionRequest()
        {
        }

        public HartTransactionRequest(int commandNumber)
        {
            this.CommandNumber = commandNumber;
        }

        public int CommandNumber { get; set; }

        public byte[] CommunicationData { get; set; } = new byte[0];
    }
}
