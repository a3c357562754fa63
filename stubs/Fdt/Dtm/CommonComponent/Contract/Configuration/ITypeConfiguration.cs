// Stand-in for the FDT common components (Fdt.Dtm.CommonComponent.Contract.Configuration): one device type of a
// DTM: its identity, the protocols it speaks, and the device identities it accepts on each.
using System.Collections.Generic;

namespace Fdt.Dtm.CommonComponent.Contract.Configuration
{
    public interface ITypeConfiguration
    {
        TypeIdentity Identity { get; }

        FdtList<BusCategory> BusCategories { get; }

        IEnumerable<DeviceIdentInfo> GetDeviceIdentInfos(BusCategory busCategory);
    }
}
