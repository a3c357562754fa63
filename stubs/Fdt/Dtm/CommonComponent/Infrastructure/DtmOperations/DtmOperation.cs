// Stand-in for the FDT common components (Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations): runs the work of
// a DTM operation where its execution type says; an exception the work throws ends the operation.
using System;
using System.Threading.Tasks;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;

namespace Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    public class DtmOperation
    {
        public void Run(DtmOperationExecutionType executionType, ManualDtmOperation operation, Action work)
        {
            Action guarded = () =>
            {
                try
                {
                    work();
                }
                catch (Exception ex)
                {
                    if (!operation.IsCompleted)
                    {
                        operation.SetException(ex);
                    }
                }
            };
            if (executionType == DtmOperationExecutionType.CallingThread || executionType == DtmOperationExecutionType.Synchronous)
            {
                guarded();
            }
            else
            {
                Task.Run(guarded);
            }
        }
    }
}
