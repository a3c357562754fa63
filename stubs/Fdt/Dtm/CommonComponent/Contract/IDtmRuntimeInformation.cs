// Stand-in for the FDT common components (Fdt.Dtm.CommonComponent.Contract): what the running DTM knows of its
// place in the frame: the device type it was started for, its device types, and its tag.
using Fdt.Dtm.CommonComponent.Contract.Configuration;

namespace Fdt.Dtm.CommonComponent.Contract
{
    public interface IDtmRuntimeInformation
    {
        /// <summary>The id of the device type the DTM was started for.</summary>
        string ActiveDeviceType { get; }

        string DtmSystemTag { get; }

        /// <summary>The device type with this id, or null.</summary>
        ITypeConfiguration GetDeviceType(string deviceTypeId);
    }
}
