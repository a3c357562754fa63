using MmSoftware.DtmManager.Communication.Hart;
using CyraRel.HartLcd.Dtm.Commands;

namespace CyraRel.HartLcd.Dtm.Mpc.Commands
{
    public class Command245 : HartCommand
    {
        public Command245() : base(245, CommandType.Read)
        {
            // Read counterpart of Command244. Offsets and lengths must match it, or values read
            // back will not line up with values written.
            var p50 = new HartParameterCommandData(0, 56, HartCommandDataFormat.ASCII, ParameterIds.LcdUserUnitId);
            var p51 = new HartParameterCommandData(56, 32, HartCommandDataFormat.FLOAT, ParameterIds.LcdRearrangeShiftId);
            var p52 = new HartParameterCommandData(88, 32, HartCommandDataFormat.FLOAT, ParameterIds.LcdRearrangeAmplId);

            ResponseData.Add(p50);
            ResponseData.Add(p51);
            ResponseData.Add(p52);
        }
    }
}
