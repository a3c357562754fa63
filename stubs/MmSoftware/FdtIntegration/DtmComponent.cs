// Stand-in for the DTM framework (MmSoftware.DtmManager.FdtIntegration): the DTM as the frame sees it. It finds the
// [DtmDeviceModel] class and the device types of a DTM assembly, starts the DTM for one device type, holds the
// frame's communication channel, and keeps the dataset the DTM saves.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fdt.Communication;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;

namespace MmSoftware.DtmManager.FdtIntegration
{
    public class DtmComponent
    {
        private readonly Type deviceModelType;

        public DtmComponent(Assembly dtmAssembly)
        {
            this.deviceModelType = dtmAssembly.GetTypes().First(t => t.IsDefined(typeof(DtmDeviceModelAttribute), false));
            this.DeviceTypes = DeviceTypeConfiguration.Load(dtmAssembly);
            this.RuntimeInformation = new DtmRuntimeInformation(this.DeviceTypes);
            this.Functions = new DtmFunctions(this);
        }

        /// <summary>Raised when the DTM saved its offline dataset.</summary>
        public event Action DatasetSaved;

        public IList<DeviceTypeConfiguration> DeviceTypes { get; }

        public DtmRuntimeInformation RuntimeInformation { get; }

        public DtmOperation DtmOperation { get; } = new DtmOperation();

        public FrameApplication FrameApplication { get; } = new FrameApplication();

        public DtmFunctions Functions { get; }

        public DtmLogger Logger { get; } = new DtmLogger();

        /// <summary>The channel the frame gives the DTM to reach its device.</summary>
        public ICommunication CommunicationChannel { get; set; }

        public DeviceModelBase DeviceModel { get; private set; }

        /// <summary>The offline values as last saved, by parameter id.</summary>
        public IDictionary<string, string> SavedDataset { get; private set; } = new Dictionary<string, string>();

        /// <summary>Creates the device model for the device type and runs its set-up.</summary>
        public void InitializeDtm(string deviceTypeId, string systemTag)
        {
            if (this.RuntimeInformation.GetDeviceType(deviceTypeId) == null)
            {
                throw new ArgumentException("Unknown device type: " + deviceTypeId);
            }

            this.RuntimeInformation.ActiveDeviceType = deviceTypeId;
            this.RuntimeInformation.DtmSystemTag = systemTag;
            this.DeviceModel = (DeviceModelBase)Activator.CreateInstance(this.deviceModelType);
            this.DeviceModel.Initialize(this);
        }

        internal void SaveDataset(IDictionary<string, string> values)
        {
            this.SavedDataset = values;
            this.DatasetSaved?.Invoke();
        }
    }
}
