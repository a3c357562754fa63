// Stand-in for the DTM framework (MmSoftware.DtmManager.Parameter.Utilities): the translator of the parameter
// module's own texts. This stand-in has no texts of its own, so its translator finds no key and tokens go on to
// the other translators.
using MmSoftware.DtmManager.Globalization;

namespace MmSoftware.DtmManager.Parameter.Utilities
{
    public static class ParameterModuleResourceCreator
    {
        public static ResXResourceTranslator CreateResourceTranslator()
        {
            return new ResXResourceTranslator(string.Empty, typeof(ParameterModuleResourceCreator));
        }
    }
}
