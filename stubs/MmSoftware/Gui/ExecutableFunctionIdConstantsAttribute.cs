// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui): marks the class that holds the ids of the DTM's
// executable functions.
using System;

namespace MmSoftware.DtmManager.Gui
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ExecutableFunctionIdConstantsAttribute : Attribute
    {
    }
}
