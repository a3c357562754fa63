// Stand-in for the FDT common components (Fdt.Communication.Hart): ends a HART connection.
using System;

namespace Fdt.Communication.Hart
{
    public class HartDisconnectRequest : DisconnectRequest
    {
        public HartDisconnectRequest(Guid communicationReference)
            : base(communicationReference)
        {
        }
    }
}
