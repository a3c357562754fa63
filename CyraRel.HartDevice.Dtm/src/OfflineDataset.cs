/*
 * Fills the offline parameter model. Universal parameters are added first, then the groups for the
 * device variant named by the same electronics type string that DeviceModel uses to choose HART
 * commands. The poll address parameter and group label follow, and default values are applied
 * last. DeviceModel.CreateOfflineDataset constructs this, calls SetupParameters, then registers
 * it.
 */
using CyraRel.HartDevice.Dtm.Configuration;
using CyraRel.HartLcd.Dtm;
using CyraRel.HartLcd.Dtm.Mpc;
using CyraRel.HartLcd.Dtm.Mpt;
using CyraRel.HartUniversal.Dtm;
using CyraRel.MpcSpecific.Dtm;
using CyraRel.MptSpecific.Dtm;
using CyraRel.MspSpecific.Dtm;
using MmSoftware.DtmManager.Parameter;

namespace CyraRel.HartDevice.Dtm
{
    class OfflineDataset : OfflineParameterModel
    {
        /// <summary>
        /// The owning model supplies the DtmComponent runtime information needed to find the active
        /// device type.
        /// </summary>
        private readonly DeviceModel _deviceModel;

        // Constructor
        public OfflineDataset(DeviceModel deviceModel)
        {
            _deviceModel = deviceModel;
        }


        #region HelperMethods
        public void SetupParameters()
        {
            this.SetupUniversalParameters();

            // An unlisted type adds no variant groups, leaving only the universal and poll address
            // parameters. The boolean pair passed to SetupMptParametersInternalExternalSensor
            // depends on the variant: Mpt3 uses (false, false); Mpt2, Mpt5, Mpt7 and Mpt8 use
            // (true, false); Mpt9, Mpt10 and their Sil forms use (true, true). Mpt3 and Mpt5 also
            // add LCD parameters, matching the LCD command sets in DeviceModel.
            switch (DeviceCasing.GetDtmElectrnicType(_deviceModel.DtmComponent.RuntimeInformation.GetDeviceType(_deviceModel.DtmComponent.RuntimeInformation.ActiveDeviceType)
                                                                   .Identity.Name))
            {
                case "Msp1":
                    this.SetupMspSpecificParameters();
                    break;
                case "Mpc3":
                    this.SetupMpcSpecificParameters();
                    break;
                case "Mpc5":
                    this.SetupHartLcdParameters();
                    this.SetupMpcSpecificParameters();
                    this.Setup_Mpc5_SpecificParameters();
                    break;
                case "Mpt2":
                    this.SetupMptSpecificParameters();
                    this.SetupMptParametersInternalExternalSensor( true, false );
                    break;
                case "Mpt3":
        this.SetupMptSpecificParameters();
        this.SetupMptParametersInternalExternalSensor( false, false );
                    this.SetupHartLcdParameters();
                    break;
                case "Mpt5":
                    this.SetupMptSpecificParameters();
                    this.SetupMptParametersInternalExternalSensor( true, false );
                    this.SetupHartLcdParameters();
                    break;
                case "Mpt7":
                    this.SetupMptSpecificParameters();
                    this.SetupMptParametersInternalExternalSensor( true, false );
                    break;
                case "Mpt8":
                    this.SetupMptSpecificParameters();
                    this.SetupMptParametersInternalExternalSensor( true, false );
                    break;
                case "Mpt9":
        this.SetupMptSpecificParameters();
        this.SetupMptParametersInternalExternalSensor( true, true );
                    break;
                case "Mpt10":
        this.SetupMptSpecificParameters();
        this.SetupMptParametersInternalExternalSensor( true, true );
                    break;
                case "Mpt9Sil":
        this.SetupMptSpecificParameters();
        this.SetupMptParametersInternalExternalSensor( true, true );
                    break;
                case "Mpt10Sil":
        this.SetupMptSpecificParameters();
        this.SetupMptParametersInternalExternalSensor( true, true );
                    break;
            }

            // The poll address parameter is added for every variant, including the fallback case.
            this.SetupPollAddrParameter();

            // This runs after all groups have been added, so the default values applied next cover
            // every parameter set up above.
            DefaultParameterGroup.Label = C("Offline Parameter");

            // Apply the default values to the dataset
            ApplyDefaultValues ( ) ;
        }

        #endregion
    }
}
