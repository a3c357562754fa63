// Stand-in for the DTM framework (MmSoftware.DtmManager.FdtIntegration): the running DTM's device types, the one it
// was started for, and its system tag.
using System.Collections.Generic;
using System.Linq;
using Fdt.Dtm.CommonComponent.Contract;
using Fdt.Dtm.CommonComponent.Contract.Configuration;

namespace MmSoftware.DtmManager.FdtIntegration
{
    public class DtmRuntimeInformation : IDtmRuntimeInformation
    {
        private readonly IList<DeviceTypeConfiguration> deviceTypes;

        public DtmRuntimeInformation(IList<DeviceTypeConfiguration> deviceTypes)
        {
            this.deviceTypes = deviceTypes;
        }

        public string ActiveDeviceType { get; internal set; }

        public string DtmSystemTag { get; internal set; }

        public ITypeConfiguration GetDeviceType(string deviceTypeId)
        {
            return this.deviceTypes.FirstOrDefault(t => t.Identity.Id == deviceTypeId);
        }
    }
}
