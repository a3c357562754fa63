// Stand-in for the FDT common components (Fdt.Dtm.Network): a physical layer of a port.
using System;

namespace Fdt.Dtm.Network
{
    public class PhysicalLayer
    {
        public PhysicalLayer(Guid id, string name)
        {
            this.Id = id;
            this.Name = name;
        }

        public Guid Id { get; }

        public string Name { get; }
    }
}
