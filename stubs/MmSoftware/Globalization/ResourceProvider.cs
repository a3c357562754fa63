// Stand-in for the DTM framework (MmSoftware.DtmManager.Globalization): the translators of the loaded DTM,
// looked up by token namespace; a key that no translator knows is shown as "(key)".
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MmSoftware.DtmManager.Globalization
{
    public class ResourceProvider : IResourceProvider
    {
        private readonly List<ResXResourceTranslator> translators = new List<ResXResourceTranslator>();

        /// <summary>The provider that tokens translate through when no other is named.</summary>
        public static ResourceProvider Default { get; } = new ResourceProvider();

        public static CultureInfo Culture { get; set; } = CultureInfo.CurrentUICulture;

        public void AddTranslator(ResXResourceTranslator translator)
        {
            this.translators.Add(translator);
        }

        public string TranslateToken(ResourceToken token) => this.TranslateToken(token, Culture);

        public string TranslateToken(ResourceToken token, CultureInfo culture)
        {
            if (token == null)
            {
                return string.Empty;
            }

            if (token.IsConstant)
            {
                return token.ConstantValue;
            }

            return this.translators.Where(t => (t.Namespace ?? string.Empty) == token.Namespace)
                       .Concat(Default != this ? Default.translators.Where(t => (t.Namespace ?? string.Empty) == token.Namespace) : Enumerable.Empty<ResXResourceTranslator>())
                       .Select(t => t.Translate(token.Key, culture))
                       .FirstOrDefault(text => text != null) ?? "(" + token.Key + ")";
        }
    }
}
