// Stand-in for the FDT common components (Fdt.Communication): the device's answer to one transaction request.
namespace Fdt.Communication
{
    public abstract class TransactionResponse
    {
    }
}
