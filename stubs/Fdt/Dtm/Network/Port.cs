// Stand-in for the FDT common components (Fdt.Dtm.Network): one communication port with its layers.
namespace Fdt.Dtm.Network
{
    /// <summary>
    /// Keeps a port's id, names, type and layers; isMaster and number go unused.
    /// </summary>
    public class Port
    {
        public Port(string id, string label, string name, string portType, bool isMaster, int number, FdtList<PhysicalLayer> physicalLayers, FdtList<DataLinkLayer> dataLinkLayers)
        {
            this.Id = id;
            this.Label = label;
            this.Name = name;
            this.PortType = portType;
            this.PhysicalLayers = physicalLayers;
            this.DataLinkLayers = dataLinkLayers;
        }

        public string Id { get; }

        public string Label { get; }

        public string Name { get; }

        public string PortType { get; }

        public FdtList<PhysicalLayer> PhysicalLayers { get; }

        public FdtList<DataLinkLayer> DataLinkLayers { get; }
    }
}
