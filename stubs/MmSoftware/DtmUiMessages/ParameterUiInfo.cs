// Stand-in for the DTM framework (MmSoftware.DtmManager.DtmUiMessages): the value, label and unit of one parameter
// as the DTM hands it to a page, whether it may be edited and whether it is shown, and for an enumeration its
// entries (value, caption).
using System.Collections.Generic;

namespace MmSoftware.DtmManager.DtmUiMessages
{
    public class ParameterUiInfo
    {
        public object Value { get; set; }

        /// <summary>The parameter's label, translated.</summary>
        public string Label { get; set; }

        public string Unit { get; set; }

        public bool IsEditable { get; set; } = true;

        /// <summary>False when the DTM hides the parameter.</summary>
        public bool Visible { get; set; } = true;

        /// <summary>The entries of an enumeration parameter with their translated captions; null otherwise.</summary>
        public List<KeyValuePair<int, string>> Entries { get; set; }
    }
}
