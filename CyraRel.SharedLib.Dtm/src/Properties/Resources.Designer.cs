/*
 * Access to the library's own texts (Resources.resx) through their resource manager.
 */
namespace Cyrarel.Sharedlib.Dtm.Properties
{
    using System.Resources;

    public class Resources
    {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Cyrarel.Sharedlib.Dtm.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
