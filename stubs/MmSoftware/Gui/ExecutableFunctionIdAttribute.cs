// Stand-in for the DTM framework (MmSoftware.DtmManager.Gui): marks a constant as the id of one executable
// function (user interface) of the DTM.
using System;

namespace MmSoftware.DtmManager.Gui
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ExecutableFunctionIdAttribute : Attribute
    {
    }
}
