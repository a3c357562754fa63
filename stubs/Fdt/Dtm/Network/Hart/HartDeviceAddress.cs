// Stand-in for the FDT common components (Fdt.Dtm.Network.Hart): the address of a HART device: poll address,
// tags and addressing mode.
namespace Fdt.Dtm.Network.Hart
{
    public class HartDeviceAddress
    {
        public HartDeviceAddress(int pollAddress, string tag, string longTag, AddressingModeSelection addressingMode, HartLongAddress longAddress)
        {
            this.PollAddress = pollAddress;
            this.Tag = tag;
            this.AddressingMode = addressingMode;
        }

        public enum AddressingModeSelection
        {
            Long
        }

        public int PollAddress { get; }

        public string Tag { get; }

        public AddressingModeSelection AddressingMode { get; }
    }
}
