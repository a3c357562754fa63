using MmSoftware.DtmManager.Communication.Hart;
using CyraRel.HartLcd.Dtm.Commands;

namespace CyraRel.HartLcd.Dtm.Mpc.Commands
{
    class Command244 : HartCommand
    {
        public Command244() : base(244, CommandType.Write)
        {
            // User unit at 0 (56 wide), then shift at 56 and amplitude at 88 (32 each). This
            // layout must stay identical to Command245.
            var p50 = new HartParameterCommandData(0, 56, HartCommandDataFormat.ASCII, ParameterIds.LcdUserUnitId);
            var p51 = new HartParameterCommandData(56, 32, HartCommandDataFormat.FLOAT, ParameterIds.LcdRearrangeShiftId);
            var p52 = new HartParameterCommandData(88, 32, HartCommandDataFormat.FLOAT, ParameterIds.LcdRearrangeAmplId);

            // The same objects go into both lists, so the device's reply is decoded into the very
            // parameters that were written.
            ResponseData.Add(p50);
            ResponseData.Add(p51);
            ResponseData.Add(p52);
            RequestData.Add(p50);
            RequestData.Add(p51);
            RequestData.Add(p52);
        }
    }
}
