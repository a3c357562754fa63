// Stand-in for the FDT common components (Fdt.Dtm.IO): a process signal with its protocol's own description.
using Fdt.Datatypes;

namespace Fdt.Dtm.IO
{
    public class IOSignalInfo<T> : ProcessDataItem
    {
        public string Label { get; set; }

        public string Descriptor { get; set; }

        public SignalType SignalType { get; set; }

        public IECDatatype IECDatatype { get; set; }

        public T ProtocolSpecificInfo { get; set; }

        public bool IsLocked { get; set; }

        public bool IsSafety { get; set; }
    }
}
