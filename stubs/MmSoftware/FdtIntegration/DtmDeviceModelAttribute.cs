// Stand-in for the DTM framework (MmSoftware.DtmManager.FdtIntegration): marks the device model class of a DTM
// assembly; the framework creates that class when the frame starts the DTM.
using System;

namespace MmSoftware.DtmManager.FdtIntegration
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DtmDeviceModelAttribute : Attribute
    {
    }
}
