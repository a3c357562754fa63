// Stand-in for the FDT common components (Fdt.Deployment): the kind of control a user interface function hands
// the frame.
using System;

namespace Fdt.Deployment
{
    public enum UiControlType
    {
        Html,
        Wpf,
        FramePlugin
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DtmUserInterfaceFunctionControlAttribute : Attribute
    {
        public DtmUserInterfaceFunctionControlAttribute(UiControlType controlType)
        {
        }
    }
}
