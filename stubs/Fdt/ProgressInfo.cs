// Stand-in for the FDT common components (Fdt): how far an operation has come, with a text for the user.
namespace Fdt
{
    public class ProgressInfo
    {
        public ProgressInfo(int percentComplete)
        {
            this.PercentComplete = percentComplete;
        }

        public int PercentComplete { get; }

        public string Message { get; set; }
    }
}
