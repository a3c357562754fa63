// Stand-in for the DTM framework (MmSoftware.DtmManager.Communication.BusMapping): which HART command reads and which
// writes each parameter. A read command carries the parameter in its response, a write command in its request (a
// command whose kind tells only its response length writes when it has request data, else it reads);
// when several commands carry it, the first in the command list is taken.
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
                // A kind that tells only the response length writes when it sends data, else it reads.
                if (command.CommandType == CommandType.ConstantLength || command.CommandType == CommandType.VariableLength)
                {
                    Map(command.RequestData.Count > 0 ? this.writeCommands : this.readCommands, command, command.RequestData.Count > 0 ? command.RequestData : command.ResponseData);
                }

                if (command.CommandType == CommandType.Read || command.CommandType == CommandType.ReadWrite)
                {
                    Map(this.readCommands, command, command.ResponseData);
                }

                if (command.CommandType == CommandType.Write || command.CommandType == CommandType.ReadWrite)
                {
                    Map(this.writeCommands, command, command.RequestData);
                }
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
