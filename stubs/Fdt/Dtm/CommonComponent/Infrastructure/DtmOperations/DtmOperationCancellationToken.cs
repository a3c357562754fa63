// Stand-in for the FDT common components (Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations): lets the frame
// cancel a running DTM operation.
using System;

namespace Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    public class DtmOperationCancellationToken
    {
        public bool IsCancellationRequested { get; private set; }

        public void Cancel()
        {
            this.IsCancellationRequested = true;
        }

        public void ThrowIfCancellationRequested()
        {
            if (this.IsCancellationRequested)
            {
                throw new OperationCanceledException();
            }
        }
    }
}
