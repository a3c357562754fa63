// Stand-in for the FDT common components (Fdt.Dtm.CommonComponent.Contract.Configuration): the id and name of a
// device type.
namespace Fdt.Dtm.CommonComponent.Contract.Configuration
{
    public class TypeIdentity
    {
        public TypeIdentity(string id, string name)
        {
            this.Id = id;
            this.Name = name;
        }

        public string Id { get; }

        public string Name { get; }
    }
}
