// Stand-in for the FDT common components (Fdt): a DTM operation that could not be done.
using System;

namespace Fdt
{
    public class FdtOperationFailedException : Exception
    {
        public FdtOperationFailedException(string message)
            : base(message)
        {
        }
    }
}
