/*
 * Builds the HART device DTM's model. Each overridden Create or Initialize method builds one part,
 * such as communication, the offline and online datasets, resources, the UI adapter, parameter
 * exposure, IO config, ports or command functions, and hands it to the base class through a Set or
 * Add call. Communication setup finds HartCommand types in several assemblies by reflection. It
 * chooses which sets to use from an electronics type string for the active device type, publishes
 * the result as a static array and builds one bus mapping that is registered under two protocol
 * ids. Function info offers an offline and an online parameter editor, each enabled only if it has
 * not yet run. The online editor also needs a live connection. Because function info reads
 * CommunicationProvider and UserInterfaceAdapter, it depends on those parts already being set.
 */
using System;
using System.Linq;
using System.Reflection;
using CyraRel.HartDevice.Dtm.Communication;
using CyraRel.HartDevice.Dtm.Configuration;
using CyraRel.HartDevice.Dtm.Functions;
using CyraRel.HartDevice.Dtm.ParameterExposure;
using CyraRel.HartDevice.Dtm.Ports;
using CyraRel.HartDevice.Dtm.Resources;
using CyraRel.HartDevice.Dtm.Shared;
using CyraRel.HartLcd.Dtm;
using CyraRel.HartLcd.Dtm.Mpc;
using CyraRel.HartLcd.Dtm.Mpt;
using CyraRel.HartUniversal.Dtm;
using CyraRel.HartUniversal.Dtm.Commands;
using CyraRel.MpcSpecific.Dtm;
using CyraRel.MptSpecific.Dtm;
using CyraRel.MspSpecific.Dtm;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.DataAccess;
using Fdt.Dtm.Functions;
using Fdt.Dtm.IO;
using Fdt.Dtm.Network;
using Fdt.Hart;
using MmSoftware.DtmManager.Communication;
using MmSoftware.DtmManager.Communication.BusMapping;
using MmSoftware.DtmManager.Communication.Hart;
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.FdtIntegration;
using MmSoftware.DtmManager.Parameter;
using MmSoftware.DtmManager.ParameterExposure;

namespace CyraRel.HartDevice.Dtm
{
    /// <summary>
    /// This is the DtmModel of the Dtm.
    /// You can discover at this class which components
    /// of the DTM are spread out and configurable
    /// </summary>
    [DtmDeviceModel]
    public class DeviceModel : DeviceModelBase
    {
        public string DeviceTypeName
        {
            get;
            private set;
        }

        public HartRevision HartRevision
        {
            get;
            set;
        }
        /// <summary>
        /// Creates the communication objects.
        /// </summary>
        protected override void CreateCommunicationObjects()
        {
            // The provider is registered before the command tables are built.
            // InitializeFunctionInfo and GetOnlineUiFunctionState later query it through
            // CommunicationProvider.IsDtmOnline.
            var communicationProvider = new CommunicationProvider ( this ) ;
            SetCommunicationProvider ( communicationProvider ) ;

            #region Add ProtocolCommands v2

            // These LINQ queries are deferred. No type is scanned or instantiated until the switch
            // below calls Concat and ToArray, so only the sequences used by the chosen case do any
            // work. Each match is created by Assembly.CreateInstance from its full type name. This
            // query has no namespace filter, so it takes every type assignable to HartCommand in
            // the assembly that holds Command3.
            var hartUniversal = from t in Assembly.GetAssembly(typeof(Command3)).GetTypes()
                                where typeof(HartCommand).IsAssignableFrom(t)
                                select (HartCommand)t.Assembly.CreateInstance(t.ToString());

            // The namespace test is a substring match. Any namespace containing "Dtm.Commands"
            // passes, including deeper namespaces below it. A type whose namespace contains both
            // "Dtm.Commands" and "Mpc3" is returned by this query and by mpc_3, so it would appear
            // twice in the Mpc3 array.
            var mpc = from t in Assembly.GetAssembly(typeof(CyraRel.MpcSpecific.Dtm.Commands.Command142)).GetTypes()

                      where typeof(HartCommand).IsAssignableFrom(t) && t.Namespace.Contains("Dtm.Commands")
                      select (HartCommand)t.Assembly.CreateInstance(t.ToString());

            var msp = from t in Assembly.GetAssembly(typeof(CyraRel.MspSpecific.Dtm.Commands.Command129)).GetTypes()
                      where typeof(HartCommand).IsAssignableFrom(t) && t.Namespace.Contains("Dtm.Commands")
                      select (HartCommand)t.Assembly.CreateInstance(t.ToString());

            var hart_lcd = from t in Assembly.GetAssembly(typeof(CyraRel.HartLcd.Dtm.Commands.Command133)).GetTypes()
                      where typeof(HartCommand).IsAssignableFrom(t) && t.Namespace.Contains("Dtm.Commands")
                      select (HartCommand)t.Assembly.CreateInstance(t.ToString());

           // The filter "Mpt" matches the namespace of Command243,
           // CyraRel.HartLcd.Dtm.Mpt.Commands, and any other namespace in that assembly containing
           // that text.
           var mpt = from t in Assembly.GetAssembly(typeof(CyraRel.HartLcd.Dtm.Mpt.Commands.Command243)).GetTypes()
                      where typeof(HartCommand).IsAssignableFrom(t) && t.Namespace.Contains("Mpt")
                      select (HartCommand)t.Assembly.CreateInstance(t.ToString());
           // This uses the same assembly as the hart_lcd and mpt queries, narrowed to namespaces
           // containing "Mpc", such as that of Command245.
           var mpc_lcd = from t in Assembly.GetAssembly(typeof(CyraRel.HartLcd.Dtm.Mpc.Commands.Command245)).GetTypes()
                      where typeof(HartCommand).IsAssignableFrom(t) && t.Namespace.Contains("Mpc")
                      select (HartCommand)t.Assembly.CreateInstance(t.ToString());

            #region MPC 3

            // This reads the same assembly as mpc and keeps only namespaces containing "Mpc3". It
            // is added to the base mpc set only for the Mpc3 variant.
            var mpc_3 = (from t in Assembly.GetAssembly(typeof(CyraRel.MpcSpecific.Dtm.Commands.Command142)).GetTypes()
                         where typeof(HartCommand).IsAssignableFrom(t) && t.Namespace.Contains("Mpc3")
                         select (HartCommand)t.Assembly.CreateInstance(t.ToString()));
            #endregion

            #region MPC 5

            // This is the same assembly again, narrowed to "Mpc5". It is used only in the Mpc5
            // case, after the LCD sets.
            var mpc_5 = (from t in Assembly.GetAssembly(typeof(CyraRel.MpcSpecific.Dtm.Commands.Command142)).GetTypes()
                         where typeof(HartCommand).IsAssignableFrom(t) && t.Namespace.Contains("Mpc5")
                         select (HartCommand)t.Assembly.CreateInstance(t.ToString()));
            #endregion

            // Because the namespace is matched by substring, "Mpt" matches any namespace with
            // "MptSpecific" in it, such as that of Command145. In practice this takes the
            // assembly's HartCommand types under such names.
            var mpt_msp_specific = (from t in Assembly.GetAssembly(typeof(CyraRel.MptSpecific.Dtm.Commands.Command145)).GetTypes()
                         where typeof(HartCommand).IsAssignableFrom(t) && t.Namespace.Contains("Mpt")
                         select (HartCommand)t.Assembly.CreateInstance(t.ToString()));


            HartCommand[] hartCommands;
            // The electronics type string chooses the command sets, and any unlisted value falls
            // to the universal set alone. For example, "Mpc5" gives universal + mpc + hart_lcd +
            // mpc_lcd + mpc_5, in that order. OfflineDataset.SetupParameters switches on the same
            // string with the same cases. Both lists must change together, or a variant's
            // parameters and commands will no longer match.
            switch (DeviceCasing.GetDtmElectrnicType(DtmComponent.RuntimeInformation.GetDeviceType(DtmComponent.RuntimeInformation.ActiveDeviceType)
                                                                   .Identity.Name))
            {
                case "Msp1":
                    hartCommands = hartUniversal.Concat(msp).ToArray();
                    break;
                case "Mpc3":
                    hartCommands = hartUniversal.Concat(mpc).ToArray();
                    // Each Concat/ToArray step builds a new array that keeps the earlier commands
                    // first. The order of these calls is the order of the final array.
                    hartCommands = hartCommands.Concat(mpc_3).ToArray();
                    break;
                case "Mpc5":
                    hartCommands = hartUniversal.Concat(mpc).ToArray();
                    hartCommands = hartCommands.Concat(hart_lcd).ToArray();
                    hartCommands = hartCommands.Concat(mpc_lcd).ToArray();
                    hartCommands = hartCommands.Concat(mpc_5).ToArray();
                    break;
                case "Mpt2":
                    hartCommands = hartUniversal.Concat(mpt_msp_specific).ToArray();
                    break;
                // Mpt3 and Mpt5 are the only Mpt variants that add the LCD sets (hart_lcd then
                // mpt). Every other Mpt case stops at universal + mpt_msp_specific.
                case "Mpt3":
                    hartCommands = hartUniversal.Concat(mpt_msp_specific).ToArray();
                    hartCommands = hartCommands.Concat(hart_lcd).ToArray();
                    hartCommands = hartCommands.Concat(mpt).ToArray();
                    break;
                case "Mpt5":
                    hartCommands = hartUniversal.Concat(mpt_msp_specific).ToArray();
                    hartCommands = hartCommands.Concat(hart_lcd).ToArray();
                    hartCommands = hartCommands.Concat(mpt).ToArray();
                    break;
                case "Mpt7":
                    hartCommands = hartUniversal.Concat(mpt_msp_specific).ToArray();
                    break;
                case "Mpt8":
                    hartCommands = hartUniversal.Concat(mpt_msp_specific).ToArray();
                    break;
                case "Mpt9":
                    hartCommands = hartUniversal.Concat(mpt_msp_specific).ToArray();
                    break;
                case "Mpt10":
                    hartCommands = hartUniversal.Concat(mpt_msp_specific).ToArray();
                    break;
                case "Mpt9Sil":
                    hartCommands = hartUniversal.Concat(mpt_msp_specific).ToArray();
                    break;
                case "Mpt10Sil":
                    hartCommands = hartUniversal.Concat(mpt_msp_specific).ToArray();
                    break;
                // Unknown or unlisted electronics types still get every universal command, so
                // communication works with the generic HART set only.
                default:
                    hartCommands = hartUniversal.ToArray();
                    break;
            }
            // This is a static property, so the chosen array is shared by every reader of
            // HartCommandExtensions.HartCommands. Each run of this method replaces the array set
            // before.
            CyraRel.HartUniversal.Dtm.Commands.HartCommandExtensions.HartCommands = hartCommands;



            #endregion


            // One BusMappingModel instance, set up from the same array, is registered under both
            // the HART protocol id and the FSK protocol id. Both protocols therefore resolve
            // commands through the same mapping.
            var busMapping = new BusMappingModel(hartCommands);
            busMapping.SetupBusMapping();
            AddBusMappingModel(HartBasicInfo.ProtocolId, busMapping);
            AddBusMappingModel(Constants.HartFskProtocolId, busMapping);

            #region Setup OnlineOperations
            //
            // add the online operations which are used for the communication,
            // for example a long search
            var onlineOperations = new OnlineOperation ( this ) ;
            // The online operations receive this model and are registered last, after the bus
            // mappings exist.
            SetOnlineOperations ( onlineOperations ) ;
            #endregion
        }


        /// <summary>
        /// Creates the offline dataset.
        /// </summary>
        protected override void CreateOfflineDataset()
        {
            // SetupParameters runs before SetOfflineDataset, so the base receives a fully
            // populated model with defaults applied.
            var offlineParameterModel = new OfflineDataset ( this ) ;
            offlineParameterModel.SetupParameters();
            SetOfflineDataset ( offlineParameterModel ) ;
        }


        /// <summary>
        /// Creates the online dataset.
        /// </summary>
        protected override void CreateOnlineDataset()
        {
            // The online model is likewise filled by SetupParameters before it is handed to the
            // base class.
            var onlineParameterModel = new OnlineDataset ( this ) ;
            onlineParameterModel.SetupParameters();
            SetOnlineDataset ( onlineParameterModel ) ;
        }

       
        /// <summary>
        /// Creates the ressources.
        /// </summary>
        protected override void CreateResources()
        {
            // Localization
            var resourceTranslator = new ResXResourceTranslator("", typeof(TextResources));
            // Texts are translated through the TextResources ResX resources.
            AddResourceTranslator(resourceTranslator);
        }


        /// <summary>
        /// Creates the UI adapter.
        /// </summary>
        protected override void CreateUiAdapter()
        {
            // The adapter set here is what GetOfflineUiFunctionState and GetOnlineUiFunctionState
            // query through UserInterfaceAdapter.HasUiFunctionExecuted.
            var userInterfaceConnector = new UserInterfaceConnector ( this ) ;
            SetUserInterfaceAdapter ( userInterfaceConnector ) ;
        }


        /// <summary>
        /// Is called to create a connector object for DTM messaging
        /// </summary>        
        protected override void CreateDtmMessagingConnector()
        {
        }


        /// <summary>
        /// Creates the parameter exposure objects that provides models
        /// for exposure of the containing parameter.
        /// </summary>
        protected override void CreateParameterExposureObjects()
        {
            // Four exposure objects are created, each bound to this model, and registered one by
            // one with the base class.
            var hardwareInformation = new HardwareInformation ( this ) ;
            SetHardwareInformation ( hardwareInformation ) ;
            var instanceData = new InstanceData ( this ) ;
            SetInstanceData ( instanceData ) ;
            var deviceData = new DeviceData ( this ) ;
            SetDeviceData ( deviceData ) ;
            var reporting = new Reporting ( this ) ;
            SetReporting ( reporting ) ;
        }


        /// <summary>
        /// Creates the io config objects that provides
        /// the process data and the network data.
        /// </summary>
        protected override void CreateIOConfigObjects()
        {
            // Network data and process data are separate providers, and both are built around this
            // model.
            var networkDataProvider = new NetworkDataProvider ( this ) ;
            SetNetworkData ( networkDataProvider ) ;
            var processData = new ProcessDataProvider ( this ) ;
            SetProcessData ( processData ) ;
        }


        /// <summary>
        /// For initialize the communication object
        /// </summary>
        protected override void CreatePorts()
        {
            // Ports are built from this model and registered with the base class.
            var portsObject = new PortsProvider ( this ) ;
            SetPorts ( portsObject ) ;
        }


        /// <summary>
        /// Creates the command function provider
        /// </summary>
        protected override void CreateCommandFunctions()
        {
            // The command function provider is registered in the same way as the other parts.
            var commandFuncProvider = new CommandFunctionProvider ( this ) ;
            SetCommandFunction ( commandFuncProvider ) ;
        }


        /// <summary>
        /// Initializes the function information.
        /// </summary>
        protected override void InitializeFunctionInfo ()
        {
            // FunctionItems starts empty and receives exactly the two editor functions below.
            var functionInformation = new FunctionInfo
            {
                FunctionItems = new FdtList<FunctionItem>()
            };
            // The function ids are repeated in the audit trail registration and passed to the
            // state getters. They must stay in step with each other there.
            UiFunction offlineUiFunction = new UiFunction( Constants.OfflineParameterUiFunctionId, "Offline Parameters", GetOfflineUiFunctionState(Constants.OfflineParameterUiFunctionId), false )
            {
                Descriptor    = "Editor for offline parameters.", 
                ApplicationId = ApplicationId.HartOfflineParameter
            };

            // The enabled flag is computed once, here, and passed in as a plain bool. This code
            // does not re-evaluate it if the connection or the execution state changes later.
            UiFunction onlineUiFunction = new UiFunction( Constants.OnlineParameterUiFunctionId, "Online Parameters", GetOnlineUiFunctionState(Constants.OnlineParameterUiFunctionId), false )
            {
                Descriptor    = "Editor for online parameters.", 
                ApplicationId = ApplicationId.HartOnlineParameter
            };

            functionInformation.FunctionItems.Add(offlineUiFunction);
            functionInformation.FunctionItems.Add(onlineUiFunction);

            // These ids must match those given to the UiFunction constructors above. The offline
            // id is registered with false and the online id with true.
            AddSupportedAuditTrailFunction(Constants.OfflineParameterUiFunctionId, false);
            AddSupportedAuditTrailFunction(Constants.OnlineParameterUiFunctionId, true);

            // If the DTM is online when function info is built, the online editor becomes the
            // default. Otherwise the offline editor is the default.
            functionInformation.DefaultFunctionId = CommunicationProvider.IsDtmOnline() ? onlineUiFunction.FunctionId : offlineUiFunction.FunctionId;

            SetFunctionInfo ( functionInformation ) ;
        }


        protected override void CustomInitialize()
        {
            // The audit trail support level is set to None here, separately from the per-function
            // registrations in InitializeFunctionInfo.
            SetSupportedAuditTrail( SupportedAuditTrail.None );

            // The DTM's folders: where it is installed, and a writable folder of its own (user preferences).
            CyraRel.SharedLib.Dtm.Preferences.DtmsRootPath = System.IO.Path.GetDirectoryName(typeof(DeviceModel).Assembly.Location);
            // The root path is the folder of this assembly's file. The temp path is a per-user
            // LocalApplicationData subfolder. Path.Combine only builds the string and creates no
            // folder.
            CyraRel.SharedLib.Dtm.Preferences.DtmsTempPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CyraRel.HartDevice.Dtm");
        }


        /// <summary>
        /// Returns a value if the specified function has not ejectuted yet.
        /// </summary>
        /// <returns>true if the function will do something; otherwise false</returns>
        private bool GetOfflineUiFunctionState ( int functionId )
        {
            // This returns true until the adapter reports that the function has executed, and
            // false from then on.
            return !UserInterfaceAdapter.HasUiFunctionExecuted ( functionId );
        }


        /// <summary>
        /// Returns a value if the specified function has not ejectuted yet.
        /// If the DTM is not online the functio will todo nothing.
        /// </summary>
        /// <returns>true if the function will do something; otherwise false</returns>
        private bool GetOnlineUiFunctionState ( int functionId )
        {
            // Connection is checked first, so an offline DTM always disables the online editor,
            // whether or not it has run.
            if ( !CommunicationProvider.IsDtmOnline() )
            {
                // no connection so disable
                return false;
            }
            // Once online, the editor is disabled after it has executed once.
            if ( UserInterfaceAdapter.HasUiFunctionExecuted(functionId) )
            {
                // has executed
                return false;
            }

            // The function is enabled only when online and not yet executed.
            return true;
        }
    }
}
