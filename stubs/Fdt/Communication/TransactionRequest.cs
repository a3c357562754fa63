// Stand-in for the FDT common components (Fdt.Communication): one request a DTM sends to its device through the
// frame's communication channel.
namespace Fdt.Communication
{
    public abstract class TransactionRequest
    {
    }
}
