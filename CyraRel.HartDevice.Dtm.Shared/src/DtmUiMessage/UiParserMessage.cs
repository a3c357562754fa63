using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Threading;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.Globalization;

namespace CyraRel.HartDevice.Dtm.Shared.DtmUiMessage
{
    /// <summary>
    /// Request for reading parameters.
    /// </summary>
    [DataContract]
    public class ReadParametersRequest : RequestBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReadParametersRequest" /> class.
        /// </summary>
        /// <param name="invokeId">Identifier for the invoke.</param>
        public ReadParametersRequest(Guid invokeId) : base(invokeId)
        {
            // Starts empty, never null.
            ParameterIds = new List<string>();
        }

        /// <summary>
        ///  Gets or sets the identifier of the PageId. 
        /// </summary>
        [DataMember]
        public string PageId { get; set; }

        /// <summary>
        ///  Gets or sets the identifier of the parameter. 
        /// </summary>
        [DataMember]
        public IList<string> ParameterIds { get; set; }

        /// <summary>
        /// The same CommandId also appears on the response, letting the answer be matched to the
        /// request.
        /// </summary>
        [DataMember]
        public byte CommandId { get; set; }
    }

    /// <summary>
    /// Response of reading parameters so UI can be updated.
    /// </summary>
    public class ReadParametersResponse : Fdt.Dtm.DtmResponseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReadParametersResponse" /> class.
        /// </summary>
        public ReadParametersResponse()
        {
            // The list is never null, and only its contents can change because the setter is
            // private.
            ParameterUiInfos = new List<ParameterUiInfo>();
        }
        
        [DataMember]
        public IList<ParameterUiInfo> ParameterUiInfos { get; private set; }

        /// <summary>
        /// Gets or sets the massage identifier.
        /// </summary>
        /// <value>
        /// The massage identifier.
        /// </value>
        [DataMember]
        public int? MassageId { get; set; }


        /// <summary>
        /// Gets or sets the device status identifier.
        /// </summary>
        /// <value>
        /// The device status identifier.
        /// </value>
        [DataMember]
        public int? DeviceStatusId { get; set; }

        [DataMember]
        public byte CommandId { get; set; }
    }

    /// <summary>
    /// Request for executing a device command.
    /// </summary>
    [DataContract]
    public class ExecuteCommandRequest : RequestBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExecuteCommandRequest" /> class.
        /// </summary>
        /// <param name="invokeId">Identifier for the invoke.</param>
        public ExecuteCommandRequest(Guid invokeId) : base(invokeId)
        {
            // DisplayAlarm defaults to true; callers must turn it off explicitly.
            ParameterIds = new List<string>();
            DisplayAlarm = true;
            // No-op default callback, so invoking it is valid without a null check. Arguments are
            // the command, an optional code and the response bytes.
            CallbackAction = ExecutionCallbackAction;
        }

        [DataMember]
        public PageViewModel PageVM { get; set; }

        /// <summary>
        ///  Gets or sets the identifier of the parameter. 
        /// </summary>
        [DataMember]
        public IList<string> ParameterIds { get; set; }
        
        [DataMember]
        public byte CommandId { get; set; }

        /// <summary>
        /// Raw payload for the command, outside the data contract.
        /// </summary>
        public byte[] CommunicationData { get; set; }

        public string NewValue { get; set; }

        public bool DisplayAlarm { get; set; }

        /// <summary>
        /// Loop interval in milliseconds; 0 is the default.
        /// </summary>
        public int ExecuteInMilisecondsLoop { get; set; }

        public string ActionTokenName { get; set; }

        /// <summary>
        /// Used to run CallbackAction on the user-interface thread.
        /// </summary>
        public Dispatcher Dispatcher { get; set; }
        public Action<int, int?, byte[]> CallbackAction { get; set; }

        private void ExecutionCallbackAction(int cmd, int? code, byte[] resposneBuffer)
        {
        }
    }

    /// <summary>
    /// Execute command response message with device rensponses 
    /// </summary>
    [DataContract]
    public class ExecuteCommandResponse : Fdt.Dtm.DtmResponseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExecuteCommandResponse" /> class.
        /// </summary>
        public ExecuteCommandResponse()
        {
            // Never null; it can hold one entry per command response.
            ResponseInfo = new List<CmdResponseInfo>();
        }
        
        [DataMember]
        public IList<CmdResponseInfo> ResponseInfo { get; private set; }
    }

    /// <summary>
    /// Initialize the diagnostic devicemessage with response .
    /// </summary>
    [DataContract]
    public class InitDiagnosticDeviceResponse : Fdt.Dtm.DtmResponseMessage
    {
        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Not a data member, so it is not serialized; it only works when passed in-process.
        /// </summary>
        public IResourceProvider ParameterResourceProvider { get; set; }

        public bool Success { get; set; }

        /// <summary>
        /// Device CPU revesion
        /// </summary>
        public Revision DeviceCpuRevision { get; set; }
    }

    /// <summary>
    /// Initialize the diagnostic devicemessage with response .
    /// </summary>
    [DataContract]
    public class InitDiagnosticDeviceRequest : RequestBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InitDiagnosticDeviceRequest" /> class.
        /// </summary>
        /// <param name="invokeId">Identifier for the invoke.</param>
        public InitDiagnosticDeviceRequest(Guid invokeId) : base(invokeId) { }
    }

    /// <summary>
    /// One entry per command in ExecuteCommandResponse; the codes are nullable, so a missing code
    /// stays null instead of 0.
    /// </summary>
    public class CmdResponseInfo
    {
        /// <summary>
        /// Gets or sets the massage identifier.
        /// </summary>
        /// <value>
        /// The massage identifier.
        /// </value>
        [DataMember]
        public int? MassageId { get; set; }

        /// <summary>
        /// Gets or sets the device status identifier.
        /// </summary>
        /// <value>
        /// The device status identifier.
        /// </value>
        [DataMember]
        public int? DeviceStatusId { get; set; }

        [DataMember]
        public byte CommandId { get; set; }
        
        /// <summary>
        /// Gets or sets the additional information.
        /// </summary>
        /// <value>
        /// The additional information.
        /// </value>
        [DataMember]
        public string AdditionalInfo { get; set; }
    }


    /// <summary>
    /// Asks for a report document; Id selects which one.
    /// </summary>
    [DataContract]
    public class GeneratePdfRequest : RequestBase
    {
        public GeneratePdfRequest(Guid invokeId) : base(invokeId) { }

        public String Id { get; set; }
    }
    
    /// <summary>
    /// Request for writing parameters.
    /// </summary>
    [DataContract]
    public class WriteParametersRequest : RequestBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WriteParametersRequest" /> class.
        /// </summary>
        /// <param name="invokeId">Identifier for the invoke.</param>
        public WriteParametersRequest(Guid invokeId) : base(invokeId)
        {
            // Starts empty; the setter is private, so callers add entries to the list instead of
            // replacing it.
            ParameterChangeDesc = new List<Fdt.Frame.AuditTrail.ParameterDescription>();
        }
        
        [DataMember]
        public string PageId { get; set; }
        [DataMember]
        public IList<Fdt.Frame.AuditTrail.ParameterDescription> ParameterChangeDesc { get; private set; }
    }

    
    /// <summary>
    /// Response for generating pdf data.
    /// </summary>
    public class GeneratePdfResponse : Fdt.Dtm.DtmResponseMessage
    {
        public GeneratePdfResponse() { }

        /// <summary>
        /// Gets or sets the pdf document. 
        /// </summary>
        [DataMember]
        public MigraDoc.DocumentObjectModel.Document PdfDocument { get; set; }
    }

    /// <summary>
    /// Write parameter response message.
    /// </summary>
    public class WriteParametersResponse : Fdt.Dtm.DtmResponseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WriteParametersResponse" /> class.
        /// </summary>
        public WriteParametersResponse()
        {
            ParameterUiInfos = new List<ParameterUiInfo>();
        }
        [DataMember]
        public IList<ParameterUiInfo> ParameterUiInfos { get; private set; }
    }

}
