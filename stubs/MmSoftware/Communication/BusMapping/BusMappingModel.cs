// Stand-in for the DTM framework (MmSoftware.DtmManager.Communication.BusMapping): which HART command reads and which
// writes each parameter. A command writes the parameters that it carries in its request data, whatever its kind says,
// and reads those that it carries in its response: a read prefers a command that sends no parameter data, and takes
// one that sends data only when its kind is Read (so never an action such as a trim, nor a write or read-write).
// When several commands qualify, the first in the command list is taken.
using System.Collections.Generic;
using System.Linq;
using MmSoftware.DtmManager.Communication.Hart;

namespace MmSoftware.DtmManager.Communication.BusMapping
{
    public class BusMappingModel
    {
        private readonly Dictionary<string, HartCommand> readCommands = new Dictionary<string, HartCommand>();
        private readonly Dictionary<string, HartCommand> writeCommands = new Dictionary<string, HartCommand>();

        public BusMappingModel(HartCommand[] commands)
        {
            this.Commands = commands;
        }

        public HartCommand[] Commands { get; }

        public void SetupBusMapping()
        {
            foreach (HartCommand command in this.Commands)
            {
                Map(this.writeCommands, command, command.RequestData);
            }

            // Commands that send no parameter data first, so that a read does not write what it sends.
            foreach (HartCommand command in this.Commands.Where(c => !SendsData(c))
                                                 .Concat(this.Commands.Where(c => SendsData(c) && c.CommandType == CommandType.Read)))
            {
                Map(this.readCommands, command, command.ResponseData);
            }
        }

        /// <summary>The command that reads the parameter, or null.</summary>
        public HartCommand GetReadCommand(string parameterId)
        {
            return this.readCommands.TryGetValue(parameterId, out var command) ? command : null;
        }

        /// <summary>The command that writes the parameter, or null.</summary>
        public HartCommand GetWriteCommand(string parameterId)
        {
            return this.writeCommands.TryGetValue(parameterId, out var command) ? command : null;
        }

        private static bool SendsData(HartCommand command) => command.RequestData.OfType<HartParameterCommandData>().Any();

        private static void Map(Dictionary<string, HartCommand> map, HartCommand command, IEnumerable<HartCommandData> fields)
        {
            foreach (HartParameterCommandData field in fields.OfType<HartParameterCommandData>())
            {
                if (field.ParameterId != null && !map.ContainsKey(field.ParameterId))
                {
                    map[field.ParameterId] = command;
                }
            }
        }
    }
}
