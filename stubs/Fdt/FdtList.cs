// Stand-in for the FDT common components (Fdt): the list type that carries messages and other items.
using System.Collections.Generic;

namespace Fdt
{
    public class FdtList<T> : List<T>
    {
        public FdtList()
        {
        }

        public FdtList(IEnumerable<T> items) : base(items)
        {
        }

        public FdtList(params T[] items) : base(items)
        {
        }
    }
}
