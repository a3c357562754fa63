// Stand-in for the DTM framework (MmSoftware.DtmManager.FdtIntegration): one device type of a DTM, read from the
// device-type data the DTM assembly ships as an embedded resource named *DeviceTypes.xml: a <DeviceType> element
// per type with the attributes Id, Name, ManufacturerId, DeviceTypeId, HardwareRevision, SoftwareRevision and
// Protocols (protocol ids separated by blanks). Every attribute stays readable through Attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.Configuration;

namespace MmSoftware.DtmManager.FdtIntegration
{
    public class DeviceTypeConfiguration : ITypeConfiguration
    {
        private DeviceTypeConfiguration(XElement element)
        {
            this.Attributes = element.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value);
            this.Identity = new TypeIdentity(this.Attributes["Id"], this.Attributes["Name"]);
            this.BusCategories = new FdtList<BusCategory>(this.Attributes["Protocols"].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                                                              .Select(id => new BusCategory(new Guid(id))));
        }

        public TypeIdentity Identity { get; }

        public FdtList<BusCategory> BusCategories { get; }

        public IDictionary<string, string> Attributes { get; }

        /// <summary>The device types in the device-type data of the DTM assembly.</summary>
        public static IList<DeviceTypeConfiguration> Load(Assembly dtmAssembly)
        {
            string name = dtmAssembly.GetManifestResourceNames().Single(n => n.EndsWith("DeviceTypes.xml", StringComparison.Ordinal));
            using (Stream stream = dtmAssembly.GetManifestResourceStream(name))
            {
                return XDocument.Load(stream).Root.Elements("DeviceType").Select(e => new DeviceTypeConfiguration(e)).ToList();
            }
        }

        /// <summary>The device identity the type accepts on the protocol; none on a protocol it does not speak.</summary>
        public IEnumerable<DeviceIdentInfo> GetDeviceIdentInfos(BusCategory busCategory)
        {
            if (this.BusCategories.Any(b => b.ProtocolId == busCategory.ProtocolId))
            {
                yield return new DeviceIdentInfo
                {
                    ManufacturerId = { Value = this.Attributes["ManufacturerId"] },
                    DeviceTypeId = { Value = this.Attributes["DeviceTypeId"] },
                    HardwareRevision = { Value = this.Attributes["HardwareRevision"] },
                    SoftwareRevision = { Value = this.Attributes["SoftwareRevision"] }
                };
            }
        }
    }
}
