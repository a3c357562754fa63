using CyraRel.HartDevice.Dtm.Configuration;
using CyraRel.HartLcd.Dtm;
using CyraRel.HartUniversal.Dtm;
using CyraRel.MpcSpecific.Dtm;
using CyraRel.MptSpecific.Dtm;
using CyraRel.MspSpecific.Dtm;
using MmSoftware.DtmManager.Parameter;

namespace CyraRel.HartDevice.Dtm
{
    /// <summary>
    /// The online twin of OfflineDataset: the parameters as read from and written to the device, set up per
    /// electronics type with the online extension methods of the command assemblies.
    /// </summary>
    class OnlineDataset : OnlineParameterModel
    {
        private readonly DeviceModel _deviceModel;

        // Constructor
        public OnlineDataset(DeviceModel deviceModel)
        {
            _deviceModel = deviceModel;
        }


        #region HelperMethods
        public void SetupParameters()
        {
            // The device-type name decides the electronics type and is handed to the family setups, which lock some
            // settings of the SAFETY variants.
            string deviceName = _deviceModel.DtmComponent.RuntimeInformation.GetDeviceType(_deviceModel.DtmComponent.RuntimeInformation.ActiveDeviceType).Identity.Name;

            // Universal and HART 7 parameters first (all device types speak HART 7), then the model-specific sets in
            // the same order as the offline dataset.
            this.SetupUniversalParameters(_deviceModel);
            this.SetupHart7Parameters();

            switch (DeviceCasing.GetDtmElectrnicType(deviceName))
            {
                case "Msp1":
                    this.SetupMspSpecificParameters(deviceName);
                    break;
                case "Mpc3":
                    this.SetupMpcSpecificParameters(deviceName);
                    this.SetupMpcHart7Parameters();
                    break;
                case "Mpc5":
                    this.SetupHartLcdParameters();
                    this.SetupMpcSpecificParameters(deviceName);
                    this.Setup_Mpc5_SpecificParameters();
                    this.SetupMpcHart7Parameters();
                    break;
                case "Mpt2":
                case "Mpt7":
                case "Mpt8":
                    this.SetupMptSpecificParameters(deviceName);
                    this.SetupMptParametersInternalExternalSensor(true, false);
                    break;
                case "Mpt3":
                    this.SetupMptSpecificParameters(deviceName);
                    this.SetupMptParametersInternalExternalSensor(false, false);
                    this.SetupHartLcdParameters();
                    break;
                case "Mpt5":
                    this.SetupMptSpecificParameters(deviceName);
                    this.SetupMptParametersInternalExternalSensor(true, false);
                    this.SetupHartLcdParameters();
                    break;
                case "Mpt9":
                case "Mpt10":
                case "Mpt9Sil":
                case "Mpt10Sil":
                    this.SetupMptSpecificParameters(deviceName);
                    this.SetupMptParametersInternalExternalSensor(true, true);
                    break;
            }

            // The poll address parameter is added for every device type, as offline.
            this.SetupPollAddrParameter();

            DefaultParameterGroup.Label = C("Online Parameter");

            // Apply the default values to the dataset
            ApplyDefaultValues();
        }

        #endregion
    }
}
