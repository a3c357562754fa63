/*
 * Defines write command 242 with three fields laid end to end: an ASCII user unit of width 56 at
 * 0, then two FLOAT values of width 32 at 56 and 88 (56+32=88), ending at 120.
 */
using MmSoftware.DtmManager.Communication.Hart;
using CyraRel.HartLcd.Dtm.Commands;

namespace CyraRel.HartLcd.Dtm.Mpt.Commands
{
    class Command242 : HartCommand
    {
        public Command242() : base(242, CommandType.Write)
        {
            var lcdUserUnitData = new HartParameterCommandData(0, 56, HartCommandDataFormat.ASCII, ParameterIds.LcdUserUnitId);
            var lcdRearrangeShiftData = new HartParameterCommandData(56, 32, HartCommandDataFormat.FLOAT, ParameterIds.LcdRearrangeShiftId);
            var lcdRearrangeAmplData = new HartParameterCommandData(88, 32, HartCommandDataFormat.FLOAT, ParameterIds.LcdRearrangeAmplId);

            // The same three objects go into both ResponseData and RequestData, so the request and
            // the reply share one layout.
            ResponseData.Add(lcdUserUnitData);
            ResponseData.Add(lcdRearrangeShiftData);
            ResponseData.Add(lcdRearrangeAmplData);
            RequestData.Add(lcdUserUnitData);
            RequestData.Add(lcdRearrangeShiftData);
            RequestData.Add(lcdRearrangeAmplData);
        }
    }
}
