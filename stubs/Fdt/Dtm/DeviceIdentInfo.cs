// Stand-in for the FDT common components (Fdt.Dtm): the identity of a device as a device type declares it or a
// scan finds it. Each value is text; HART ids and revisions are written as decimal numbers.
namespace Fdt.Dtm
{
    public class DeviceIdentInfo
    {
        public IdentValue ManufacturerId { get; set; } = new IdentValue();

        public IdentValue DeviceTypeId { get; set; } = new IdentValue();

        public IdentValue HardwareRevision { get; set; } = new IdentValue();

        public IdentValue SoftwareRevision { get; set; } = new IdentValue();

        public class IdentValue
        {
            public string Value { get; set; }

            public override string ToString() => this.Value;
        }
    }
}
