// Stand-in for the FDT common components (Fdt.Communication): ends the connection with this reference.
using System;

namespace Fdt.Communication
{
    public abstract class DisconnectRequest
    {
        protected DisconnectRequest(Guid communicationReference)
        {
        }
    }
}
