/*
 * Strongly typed access to the library's own texts (Resources.resx), for translating its tokens.
 */
namespace Cyrarel.Sharedlib.Dtm.Properties
{
    using System.Globalization;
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

        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Looks up "No wizard is available for this function.".
        /// </summary>
        public static string ErrorMissingScenario => ResourceManager.GetString("ErrorMissingScenario", Culture);

        /// <summary>
        /// Looks up "Missing wizard".
        /// </summary>
        public static string MissingScenario => ResourceManager.GetString("MissingScenario", Culture);
    }
}
