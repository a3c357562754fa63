// Stand-in for the DTM framework (MmSoftware.DtmManager.Globalization): translates the keys of one token
// namespace through the ResourceManager of a ResX resource class.
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace MmSoftware.DtmManager.Globalization
{
    public class ResXResourceTranslator
    {
        private readonly ResourceManager resourceManager;

        public ResXResourceTranslator(string ns, Type resourceType)
        {
            this.Namespace = ns;
            PropertyInfo property = resourceType.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            this.resourceManager = property?.GetValue(null) as ResourceManager ?? new ResourceManager(resourceType);
        }

        public string Namespace { get; }

        /// <summary>The translated text, or null when the resource set has no such key.</summary>
        public string Translate(string key, CultureInfo culture)
        {
            try
            {
                return this.resourceManager.GetString(key, culture);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }
    }
}
