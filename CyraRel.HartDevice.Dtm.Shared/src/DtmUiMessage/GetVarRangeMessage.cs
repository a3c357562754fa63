/*
 * Defines request and response messages for closing the GUI and for fetching the parameter ids
 * that bound dynamic variables. Requests are built from an invoke id through RequestBase, and
 * responses have only parameterless constructors.
 */
using MmSoftware.DtmManager.DtmUiMessages;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyraRel.HartDevice.Dtm.Shared.DtmUiMessage
{
    [DataContract]
    public class ClosingGuiRequest : RequestBase
    {
        public ClosingGuiRequest(Guid invokeId) : base(invokeId) { }

        /// <summary>
        /// Defaults to false, so a close request asks for no reconnect unless a caller sets it.
        /// </summary>
        public bool Reconnect { get; set; } = false;
    }

    [DataContract]
    public class ClosingGuiResponse : Fdt.Dtm.DtmResponseMessage
    {
        public ClosingGuiResponse() { }
    }

    [DataContract]
    public class GetDynamicVarMinAndMaxRequest : RequestBase
    {
        public GetDynamicVarMinAndMaxRequest(Guid invokeId) : base(invokeId) { }
    }

    [DataContract]
    public class GetDynamicVarMinAndMaxResponse : Fdt.Dtm.DtmResponseMessage
    {

        public string SecondaryVariableId { get; set; }
        public string G1ParamMinId { get; set; }
        public string G1ParamMaxId { get; set; }
        public string G2ParamMinId { get; set; }
        public string G2ParamMaxId { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can add ids without a null check.
        /// </summary>
        public List<string> AdditionalParamsCollection { get; set; } = new List<string>();

        public GetDynamicVarMinAndMaxResponse() { }
    }
}
