/*
 * Declares HART command 22 as read-write. One 32-byte ASCII long tag field object is placed in
 * both RequestData and ResponseData, so the request and the reply share one layout.
 */
using MmSoftware.DtmManager.Communication.Hart;

namespace CyraRel.MpcSpecific.Dtm.Commands
{
    class Command22 : HartCommand
    {
        public Command22()
            : base(22, CommandType.ReadWrite)
        {
            var deviceLongTag32 = new HartParameterCommandData(0, 256, HartCommandDataFormat.Ascii,
                ParameterIds.DeviceLongTag32Id);

            RequestData.Add(deviceLongTag32);
            ResponseData.Add(deviceLongTag32);
        }
    }
}
