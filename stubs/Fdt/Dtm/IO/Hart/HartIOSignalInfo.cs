// Stand-in for the FDT common components (Fdt.Dtm.IO.Hart): which HART device variable a process signal carries.
namespace Fdt.Dtm.IO.Hart
{
    public class HartIOSignalInfo
    {
        public enum VariableAssignment
        {
            VariableObject
        }

        public VariableAssignment DeviceVariableAssignment { get; set; }

        public int DeviceVariableCode { get; set; }
    }
}
