// Stand-in for the DTM framework (MmSoftware.DtmManager.Parameter.Types): one code of an enumeration with its caption.
using MmSoftware.DtmManager.Globalization;

namespace MmSoftware.DtmManager.Parameter.Types
{
    public class EnumerationEntry
    {
        public EnumerationEntry(int value, ResourceToken caption)
        {
            this.Value = value;
            this.Caption = caption;
        }

        public EnumerationEntry(long value, ResourceToken caption)
            : this((int)value, caption)
        {
        }

        public int Value { get; }

        public ResourceToken Caption { get; }
    }
}
