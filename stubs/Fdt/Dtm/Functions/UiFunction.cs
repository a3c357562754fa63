// Stand-in for the FDT common components (Fdt.Dtm.Functions): a function that opens a user interface of the DTM.
namespace Fdt.Dtm.Functions
{
    public class UiFunction : FunctionItem
    {
        /// <param name="state">True when the function may be opened now.</param>
        /// <param name="isHidden">True when the frame does not show the function in its menus.</param>
        public UiFunction(int functionId, string name, bool state, bool isHidden)
            : base(functionId, name)
        {
            this.State = state;
        }

        public bool State { get; }

        /// <summary>The kind of application the function serves, from an enumeration of the DTM's own.</summary>
        public System.Enum ApplicationId { get; set; }
    }
}
