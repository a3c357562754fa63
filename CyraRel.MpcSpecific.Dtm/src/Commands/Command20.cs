/*
 * Declares HART read command 20, whose reply is a single 256-bit (32-byte) ASCII field mapped to
 * the long tag parameter.
 */
using MmSoftware.DtmManager.Communication.Hart;

namespace CyraRel.MpcSpecific.Dtm.Commands
{
    class Command20 : HartCommand
    {
        public Command20()
            : base(20, CommandType.Read)
        {
            var deviceLongTag32 = new HartParameterCommandData(0, 256, HartCommandDataFormat.Ascii,
                ParameterIds.DeviceLongTag32Id);

            ResponseData.Add(deviceLongTag32);
        }
    }
}
