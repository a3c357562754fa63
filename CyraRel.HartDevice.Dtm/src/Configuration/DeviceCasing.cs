using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CyraRel.HartDevice.Dtm.Configuration
{
    /// <summary>
    /// Maps a device-type name (the identity name of a device type on the DTM side, the device name on the user
    /// interface side) to the electronics type the DTM switches on: one of the Constants.*DeviceName values of the
    /// families. The pairs come from the DTM's device-type data, Configuration/DeviceTypes.xml.
    /// </summary>
    public static class DeviceCasing
    {
        private static readonly Dictionary<string, string> ElectronicTypes = LoadElectronicTypes();

        /// <returns>The electronics type; an empty string for a name that is none of the DTM's device types.</returns>
        public static string GetDtmElectrnicType(string deviceTypeName)
        {
            return deviceTypeName != null && ElectronicTypes.TryGetValue(deviceTypeName, out string electronicType) ? electronicType : string.Empty;
        }

        private static Dictionary<string, string> LoadElectronicTypes()
        {
            using (Stream stream = typeof(DeviceCasing).Assembly.GetManifestResourceStream("CyraRel.HartDevice.Dtm.Configuration.DeviceTypes.xml"))
            {
                return XDocument.Load(stream).Root.Elements("DeviceType").ToDictionary(e => (string)e.Attribute("Name"), e => (string)e.Attribute("ElectronicType"));
            }
        }
    }
}
