// Stand-in for the DTM framework (MmSoftware.DtmManager.FdtIntegration): the base of a DTM's device model. When the
// frame starts the DTM, Initialize calls the Create* methods in a fixed order (resources, communication, offline and
// online dataset, user interface, messaging, parameter exposure, IO, ports, command functions), then the function
// information and the custom set-up; each part the device model hands over is kept here for the frame and the
// other parts.
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt.Dtm;
using Fdt.Dtm.Functions;
using MmSoftware.DtmManager.Communication;
using MmSoftware.DtmManager.Communication.BusMapping;
using MmSoftware.DtmManager.Dataset;
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.Parameter;
using MmSoftware.DtmManager.Parameter.Types;
using MmSoftware.DtmManager.ParameterExposure;

namespace MmSoftware.DtmManager.FdtIntegration
{
    public abstract class DeviceModelBase
    {
        private readonly Dictionary<Guid, BusMappingModel> busMappings = new Dictionary<Guid, BusMappingModel>();
        private readonly Dictionary<int, bool> auditTrailFunctions = new Dictionary<int, bool>();
        private FunctionInfo functionInfo;

        public DtmComponent DtmComponent { get; private set; }

        public ResourceProvider ResourceProvider { get; } = new ResourceProvider();

        public CommunicationProviderBase CommunicationProvider { get; private set; }

        public OnlineOperationBase OnlineOperations { get; private set; }

        public OfflineParameterModel OfflineDataset { get; private set; }

        public OnlineParameterModel OnlineDataset { get; private set; }

        public UserInterfaceAdapterBase UserInterfaceAdapter { get; private set; }

        public HartHardwareInformation HardwareInformation { get; private set; }

        public InstanceDataBase InstanceData { get; private set; }

        public DeviceDataBase DeviceData { get; private set; }

        public ReportingBase Reporting { get; private set; }

        public NetworkDataBase NetworkData { get; private set; }

        public ProcessDataBase ProcessData { get; private set; }

        public PortsBase Ports { get; private set; }

        public CommandFunctionProviderBase CommandFunction { get; private set; }

        public SupportedAuditTrail SupportedAuditTrail { get; private set; }

        /// <summary>Audit trail support by function id.</summary>
        public IDictionary<int, bool> AuditTrailFunctions => this.auditTrailFunctions;

        /// <summary>The bus mapping for the protocol, or the first one when the protocol has none.</summary>
        public BusMappingModel GetBusMapping(Guid protocolId)
        {
            return this.busMappings.TryGetValue(protocolId, out var mapping) ? mapping : this.busMappings.Values.FirstOrDefault();
        }

        /// <summary>The functions as they stand now: the device model works them out again on each call.</summary>
        public FunctionInfo GetFunctionInfo()
        {
            this.InitializeFunctionInfo();
            return this.functionInfo;
        }

        /// <summary>Hands the offline values to the frame, which keeps them as the DTM's data; saved values are no
        /// longer dirty.</summary>
        public void SaveOfflineDatasetWithTransaction()
        {
            this.DtmComponent.SaveDataset(this.OfflineDataset.ParameterAccess.AllParameters
                                              .ToDictionary(p => p.Id, p => Convert.ToString(p.GetProperty((ushort)PropertyNames.VALUE), System.Globalization.CultureInfo.InvariantCulture)));
            foreach (ParameterWithBaseProperties parameter in this.OfflineDataset.ParameterAccess.AllParameters)
            {
                parameter.IsDirty = false;
            }
        }

        internal void Initialize(DtmComponent dtmComponent)
        {
            this.DtmComponent = dtmComponent;
            this.CreateResources();
            this.CreateCommunicationObjects();
            this.CreateOfflineDataset();
            this.CreateOnlineDataset();
            this.CreateUiAdapter();
            this.CreateDtmMessagingConnector();
            this.CreateParameterExposureObjects();
            this.CreateIOConfigObjects();
            this.CreatePorts();
            this.CreateCommandFunctions();
            this.InitializeFunctionInfo();
            this.CustomInitialize();
        }

        protected virtual void CreateResources()
        {
        }

        protected virtual void CreateCommunicationObjects()
        {
        }

        protected virtual void CreateOfflineDataset()
        {
        }

        protected virtual void CreateOnlineDataset()
        {
        }

        protected virtual void CreateUiAdapter()
        {
        }

        protected virtual void CreateDtmMessagingConnector()
        {
        }

        protected virtual void CreateParameterExposureObjects()
        {
        }

        protected virtual void CreateIOConfigObjects()
        {
        }

        protected virtual void CreatePorts()
        {
        }

        protected virtual void CreateCommandFunctions()
        {
        }

        protected virtual void InitializeFunctionInfo()
        {
        }

        protected virtual void CustomInitialize()
        {
        }

        protected void AddResourceTranslator(ResXResourceTranslator translator) => this.ResourceProvider.AddTranslator(translator);

        protected void SetCommunicationProvider(CommunicationProviderBase communicationProvider) => this.CommunicationProvider = communicationProvider;

        protected void AddBusMappingModel(Guid protocolId, BusMappingModel busMapping) => this.busMappings[protocolId] = busMapping;

        protected void SetOnlineOperations(OnlineOperationBase onlineOperations) => this.OnlineOperations = onlineOperations;

        protected void SetOfflineDataset(OfflineParameterModel dataset) => this.OfflineDataset = dataset;

        protected void SetOnlineDataset(OnlineParameterModel dataset) => this.OnlineDataset = dataset;

        protected void SetUserInterfaceAdapter(UserInterfaceAdapterBase adapter) => this.UserInterfaceAdapter = adapter;

        protected void SetHardwareInformation(HartHardwareInformation hardwareInformation) => this.HardwareInformation = hardwareInformation;

        protected void SetInstanceData(InstanceDataBase instanceData) => this.InstanceData = instanceData;

        protected void SetDeviceData(DeviceDataBase deviceData) => this.DeviceData = deviceData;

        protected void SetReporting(ReportingBase reporting) => this.Reporting = reporting;

        protected void SetNetworkData(NetworkDataBase networkData) => this.NetworkData = networkData;

        protected void SetProcessData(ProcessDataBase processData) => this.ProcessData = processData;

        protected void SetPorts(PortsBase ports) => this.Ports = ports;

        protected void SetCommandFunction(CommandFunctionProviderBase commandFunction) => this.CommandFunction = commandFunction;

        protected void SetFunctionInfo(FunctionInfo info) => this.functionInfo = info;

        protected void AddSupportedAuditTrailFunction(int functionId, bool isSupported) => this.auditTrailFunctions[functionId] = isSupported;

        protected void SetSupportedAuditTrail(SupportedAuditTrail supportedAuditTrail) => this.SupportedAuditTrail = supportedAuditTrail;
    }
}
