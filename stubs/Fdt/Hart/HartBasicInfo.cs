// Stand-in for the FDT common components (Fdt.Hart): the protocol id of HART.
using System;

namespace Fdt.Hart
{
    public static class HartBasicInfo
    {
        public static readonly Guid ProtocolId = new Guid("036d1498-387b-11d4-86e1-00e0987270b9");
    }
}
