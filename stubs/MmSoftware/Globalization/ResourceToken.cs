// Stand-in for the DTM framework (MmSoftware.DtmManager.Globalization): a text that is either a constant or a
// key to translate in a resource namespace.
namespace MmSoftware.DtmManager.Globalization
{
    public class ResourceToken
    {
        /// <summary>A constant text, shown as it is.</summary>
        public ResourceToken(string constant)
        {
            this.ConstantValue = constant;
            this.Key = constant;
        }

        /// <summary>A key translated by the translator of namespace <paramref name="ns"/>.</summary>
        public ResourceToken(string ns, string key)
        {
            this.Namespace = ns;
            this.Key = key;
        }

        public string Namespace { get; }

        public string Key { get; }

        public string ConstantValue { get; }

        public bool IsConstant => this.Namespace == null;

        /// <summary>The key as the token's text; translations go through <see cref="IResourceProvider"/>.</summary>
        public string Token => this.Key;

        public override string ToString() => ResourceProvider.Default.TranslateToken(this);
    }
}
