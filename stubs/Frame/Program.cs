// Stand-in for the FDT frame application: it loads the DTM assembly, starts the DTM for one device type and does the
// frame's part (functions, instance and device data, device address, connect, upload, download, status, network and
// process data, ports, scan, report, disconnect), with a stand-in HART transmitter on its channel.
// Usage: Frame <device type> [command ...]. Each argument after the device type is one command; without any, the
// commands are read from standard input, one per line. "help" lists them, "all" runs the whole round.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Fdt;
using Fdt.Dtm.DataAccess;
using Fdt.Dtm.Functions;
using Fdt.Dtm.IO;
using Fdt.Dtm.IO.Hart;
using Fdt.Dtm.Network;
using Fdt.Dtm.Network.Hart;
using Fdt.Hart;
using MmSoftware.DtmManager.FdtIntegration;

namespace Frame
{
    /// <summary>
    /// Main loads the DTM assembly, collects its log entries, prints its user interface events and
    /// dataset saves, starts it for the device type named first and gives it a HartChannel with a
    /// transmitter of that type. The remaining arguments, or else the non-blank lines of standard
    /// input, go to Run in turn, with "all" expanded by Round. A failing command is counted and
    /// printed without ending the loop. After each command, its gathered log entries are printed,
    /// at most three plus a count of the rest, and then cleared. Main returns 1 without arguments,
    /// 2 if any command failed, and 0 otherwise.
    /// </summary>
    public static class Program
    {
        private const string Help = "types | functions | info | read <id>... | write <id> <value> | address <n> | device <type> | connect | upload"
                                    + " | download | deviceread <id>... | status | network | process | ports | scan | report | log | disconnect | all";

        private static DtmComponent dtm;
        private static HartChannel channel;
        private static readonly List<string> pendingLog = new List<string>();

        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: Frame <device type> [command ...]; commands: " + Help);
                return 1;
            }

            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            dtm = new DtmComponent(Assembly.Load("CyraRel.HartDevice.Dtm"));
            dtm.FrameApplication.FrameUi = new ConsoleFrameUi();
            dtm.Logger.Logged += entry => pendingLog.Add(entry.Replace("\r\n", " | "));
            dtm.Functions.UiFunctionEventSent += message => Console.WriteLine("  event to the user interfaces: " + message.GetType().Name);
            dtm.DatasetSaved += () => Console.WriteLine("  dataset saved by the frame: " + dtm.SavedDataset.Count + " values");
            dtm.InitializeDtm(args[0], "FRAME-TAG");
            Console.WriteLine("DTM started for device type " + args[0] + " (" + Model.GetType().FullName + ")");
            channel = new HartChannel(new Transmitter(DeviceType(args[0]), Model.GetBusMapping(HartBasicInfo.ProtocolId).Commands));
            dtm.CommunicationChannel = channel;

            int failed = 0;
            foreach (string line in args.Length > 1 ? args.Skip(1) : ReadLines())
            {
                foreach (string command in line.Trim() == "all" ? Round(args[0]) : new[] { line })
                {
                    Console.WriteLine("> " + command);
                    try
                    {
                        Run(command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                    }
                    catch (Exception ex)
                    {
                        failed++;
                        Console.WriteLine("  failed: " + (ex.InnerException ?? ex).Message);
                    }

                    // The DTM's log entries of the command: the first three, and how many more.
                    lock (pendingLog)
                    {
                        pendingLog.Take(3).ToList().ForEach(entry => Console.WriteLine("  log: " + (entry.Length > 160 ? entry.Substring(0, 160) + "..." : entry)));
                        if (pendingLog.Count > 3)
                        {
                            Console.WriteLine("  log: ... {0} more entries", pendingLog.Count - 3);
                        }

                        pendingLog.Clear();
                    }
                }
            }

            return failed == 0 ? 0 : 2;
        }

        private static DeviceModelBase Model => dtm.DeviceModel;

        private static IEnumerable<string> ReadLines()
        {
            for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
            {
                if (line.Trim().Length > 0)
                {
                    yield return line;
                }
            }
        }

        private static DeviceTypeConfiguration DeviceType(string id) => dtm.DeviceTypes.Single(t => t.Identity.Id == id);

        /// <summary>The whole round: offline data, a connect to another device type's transmitter, then the own one.</summary>
        private static IEnumerable<string> Round(string type)
        {
            string other = dtm.DeviceTypes.First(t => t.Attributes["DeviceTypeId"] != DeviceType(type).Attributes["DeviceTypeId"]).Identity.Id;
            return new[]
            {
                "types", "functions", "info", "read Message DampingValue", "write Message FRAME ROUND", "write DampingValue 2.5",
                "read Message DampingValue", "address 0", "device " + other, "connect", "disconnect", "device " + type, "connect",
                "functions", "upload", "read Message DampingValue PollAddress", "write Message TO DEVICE", "write DampingValue 1.5", "download",
                "write Message LOCAL ONLY", "write DampingValue 9", "upload", "read Message DampingValue", "deviceread Message DampingValue", "status",
                "network", "process", "ports", "scan", "report", "disconnect"
            };
        }

        private static void Run(string[] words)
        {
            switch (words[0])
            {
                case "types":
                    foreach (DeviceTypeConfiguration type in dtm.DeviceTypes)
                    {
                        Console.WriteLine("  {0,-9} {1,-13} manufacturer {2}, device type {3}, hardware {4}, software {5}", type.Identity.Id, type.Identity.Name,
                                          type.Attributes["ManufacturerId"], type.Attributes["DeviceTypeId"], type.Attributes["HardwareRevision"], type.Attributes["SoftwareRevision"]);
                    }

                    break;
                case "functions":
                    FunctionInfo info = Model.GetFunctionInfo();
                    foreach (UiFunction function in info.FunctionItems.OfType<UiFunction>())
                    {
                        Console.WriteLine("  {0} {1} ({2}): {3}, audit trail {4}", function.FunctionId, function.Name, function.ApplicationId,
                                          function.State ? "enabled" : "disabled", Model.AuditTrailFunctions[function.FunctionId]);
                    }

                    Console.WriteLine("  default {0}; supported audit trail {1}; command functions {2}", info.DefaultFunctionId, Model.SupportedAuditTrail, Model.CommandFunction.GetCommandFunctions().Count);
                    break;
                case "info":
                    DataInfo dataInfo = Model.InstanceData.GetDataInfo();
                    Console.WriteLine("  {0} instance data items, {1} writable", dataInfo.DataItems.Count, dataInfo.DataItems.Count(i => i.IsWritable));
                    break;
                case "read":
                    Print(Model.InstanceData.Read(new FdtList<ReadRequest>(words.Skip(1).Select(id => new ReadRequest(id)))));
                    break;
                case "write":
                    Print(Model.InstanceData.Write(new FdtList<WriteRequest>(new WriteRequest(words[1], string.Join(" ", words.Skip(2))))));
                    break;
                case "deviceread":
                    Print(Model.DeviceData.Read(new FdtList<ReadRequest>(words.Skip(1).Select(id => new ReadRequest(id)))));
                    break;
                case "address":
                    int address = int.Parse(words[1], CultureInfo.InvariantCulture);
                    foreach (BusCategory protocol in Model.NetworkData.ActiveProtocols)
                    {
                        Model.NetworkData.SetAddressInfo(new AddressInfo(protocol.ProtocolId)
                        {
                            DeviceAddresses = new FdtList<DeviceAddress>(new DeviceAddress<HartDeviceAddress>(address, new HartDeviceAddress(address, "FRAME", "FRAME-TAG", HartDeviceAddress.AddressingModeSelection.Long, new HartLongAddress())))
                        });
                    }

                    Console.WriteLine("  poll address {0} on {1} protocols", address, Model.NetworkData.ActiveProtocols.Count);
                    break;
                case "device":
                    channel.Transmitter = new Transmitter(DeviceType(words[1]), Model.GetBusMapping(HartBasicInfo.ProtocolId).Commands);
                    Console.WriteLine("  transmitter on the line: identity of " + words[1]);
                    break;
                case "connect":
                    Console.WriteLine("  connected; device type check: " + Model.CommunicationProvider.Connect());
                    break;
                case "disconnect":
                    Model.CommunicationProvider.Disconnect();
                    Console.WriteLine("  disconnected; online: " + Model.CommunicationProvider.IsDtmOnline());
                    break;
                case "upload":
                    Model.OnlineOperations.EndReadDataFromDevice(Model.OnlineOperations.BeginReadDataFromDevice(Progress, null, null));
                    Console.WriteLine("  upload done");
                    break;
                case "download":
                    Model.OnlineOperations.EndWriteDataToDevice(Model.OnlineOperations.BeginWriteDataToDevice(Progress, null, null));
                    Console.WriteLine("  download done");
                    break;
                case "status":
                    Console.WriteLine("  device status {0}; supported transfers {1}", Model.OnlineOperations.ReadDeviceStatus().Flag, Model.OnlineOperations.SupportedTransfers);
                    break;
                case "network":
                    foreach (BusCategory protocol in Model.NetworkData.ActiveProtocols)
                    {
                        var deviceAddress = (DeviceAddress<HartDeviceAddress>)Model.NetworkData.GetAddressInfo(protocol.ProtocolId).DeviceAddresses[0];
                        var data = (NetworkData<HartNetworkData>)Model.NetworkData.GetNetworkDataInfo(protocol.ProtocolId).NetworkDataItems[0];
                        Console.WriteLine("  protocol {0}: address {1} (tag {2}, {3}), polling address {4} ({5}), network data protocol {6}", protocol.ProtocolId, deviceAddress.Address,
                                          deviceAddress.ProtocolSpecificDeviceAddress.Tag, deviceAddress.ProtocolSpecificDeviceAddress.AddressingMode,
                                          data.ProtocolSpecificNetworkData.PollingAddress, data.ProtocolSpecificNetworkData.PollingAddressRange, Model.NetworkData.GetProtocolId(data));
                    }

                    break;
                case "process":
                    foreach (BusCategory protocol in Model.NetworkData.ActiveProtocols)
                    {
                        foreach (IOSignalInfo<HartIOSignalInfo> signal in Model.ProcessData.GetProcessDataInfo(protocol.ProtocolId).ProcessDataItems.OfType<IOSignalInfo<HartIOSignalInfo>>())
                        {
                            Console.WriteLine("  protocol {0}: {1} \"{2}\" {3} {4}, device variable {5}, safety {6}", protocol.ProtocolId, signal.Id, signal.Label, signal.SignalType,
                                              signal.IECDatatype, signal.ProtocolSpecificInfo.DeviceVariableCode, signal.IsSafety);
                        }
                    }

                    break;
                case "ports":
                    foreach (Port port in Model.Ports.ReadPortInfo().Ports)
                    {
                        Console.WriteLine("  port {0} ({1}, {2}, {3}), {4} physical and {5} data link layers", port.Id, port.Label, port.Name, port.PortType,
                                          port.PhysicalLayers.Count, port.DataLinkLayers.Count);
                    }

                    break;
                case "scan":
                    foreach (var found in Model.HardwareInformation.Scan(HartBasicInfo.ProtocolId).DeviceIdentInfos)
                    {
                        Console.WriteLine("  found manufacturer {0}, device type {1}, hardware {2}, software {3}", found.ManufacturerId, found.DeviceTypeId, found.HardwareRevision, found.SoftwareRevision);
                    }

                    break;
                case "report":
                    string[] report = Model.Reporting.GetReport().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                    report.Take(6).ToList().ForEach(line => Console.WriteLine("  | " + line));
                    Console.WriteLine("  | ... ({0} lines)", report.Length);
                    break;
                case "log":
                    dtm.Logger.Entries.ToList().ForEach(entry => Console.WriteLine("  " + entry));
                    break;
                default:
                    Console.WriteLine("  commands: " + Help);
                    break;
            }
        }

        private static void Progress(ProgressInfo progress, object state)
        {
            if (progress.PercentComplete == 100)
            {
                Console.WriteLine("  progress: {0} 100%", progress.Message);
            }
        }

        /// <summary>The frame's user interface services: a console frame shows a message box as a printed line.</summary>
        private sealed class ConsoleFrameUi : IFrameUi
        {
            public void ShowMessageBox(string messageText, string caption, Enum button, Enum icon)
            {
                Console.WriteLine("  message box \"{0}\" ({1}, {2}): {3}", caption, icon, button, messageText.Replace("\n\r", " "));
            }
        }

        private static void Print(FdtList<ResponseInfo> responses)
        {
            foreach (ResponseInfo response in responses)
            {
                Console.WriteLine(response.Success ? "  {0} = {1}" : "  {0}: {2}", response.Id, response.Value, response.Message);
            }
        }
    }
}
