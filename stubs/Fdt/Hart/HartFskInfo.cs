// Stand-in for the FDT common components (Fdt.Hart): the protocol id of HART over FSK.
using System;

namespace Fdt.Hart
{
    public static class HartFskInfo
    {
        public static readonly Guid ProtocolId = new Guid("98503b8f-0ffb-4eb7-bb67-f4d6bd16db8d");
    }
}
