// Stand-in for the FDT common components (Fdt.Dtm.CommonComponent.Contract.DtmOperations): where a DTM operation
// runs: on the caller's thread, or on a thread of its own.
namespace Fdt.Dtm.CommonComponent.Contract.DtmOperations
{
    public enum DtmOperationExecutionType
    {
        /// <summary>On the caller's thread, before the call returns.</summary>
        CallingThread,

        /// <summary>On the caller's thread; the caller waits.</summary>
        Synchronous,

        /// <summary>On a thread of its own; the caller goes on.</summary>
        Asynchronous,

        /// <summary>On a thread of its own, shown to the user as the foreground job.</summary>
        Foreground,

        /// <summary>On a thread of its own, watched by the user.</summary>
        Attended
    }
}
