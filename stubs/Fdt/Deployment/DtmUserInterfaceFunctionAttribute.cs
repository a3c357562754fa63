// Stand-in for the FDT common components (Fdt.Deployment): marks the class of a user interface function of the
// DTM, by its kind or by its function id.
using System;

namespace Fdt.Deployment
{
    public enum DtmUserInterfaceFunctionTypeId
    {
        ConfigurationUi
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DtmUserInterfaceFunctionAttribute : Attribute
    {
        public DtmUserInterfaceFunctionAttribute(DtmUserInterfaceFunctionTypeId typeId)
        {
        }

        public DtmUserInterfaceFunctionAttribute(int functionId)
        {
        }
    }
}
