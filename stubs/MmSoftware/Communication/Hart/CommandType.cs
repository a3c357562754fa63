// Stand-in for the DTM framework (MmSoftware.DtmManager.Communication.Hart): the kind of a HART command.
// Spellings of one meaning are aliases of one member.
namespace MmSoftware.DtmManager.Communication.Hart
{
    public enum CommandType : byte
    {
        /// <summary>Reads data from the device.</summary>
        Read = 0,
        ReadCommand = Read,

        /// <summary>Writes data to the device.</summary>
        Write = 1,
        WriteCommand = Write,

        /// <summary>Writes and reads back in one command.</summary>
        ReadWrite = 2,

        /// <summary>Starts an action in the device.</summary>
        Command = 3,
        VariableResponse = Command,
        Other = Command,

        /// <summary>Command whose response has a fixed length.</summary>
        ConstantLength = 4,

        /// <summary>Command whose response length varies.</summary>
        VariableLength = 5,
    }
}
