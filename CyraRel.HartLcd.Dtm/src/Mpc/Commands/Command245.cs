/*
 * Defines read command 245 with the same three-field layout as write command 244: ASCII user unit
 * at 0, shift at 56, amplitude at 88.
 */
using MmSoftware.DtmManager.Communication.Hart;
using CyraRel.HartLcd.Dtm.Commands;

namespace CyraRel.HartLcd.Dtm.Mpc.Commands
{
    public class Command245 : HartCommand
    {
        public Command245() : base(245, CommandType.Read)
        {
            var lcdUserUnitData = new HartParameterCommandData(0, 56, HartCommandDataFormat.ASCII, ParameterIds.LcdUserUnitId);
            var lcdRearrangeShiftData = new HartParameterCommandData(56, 32, HartCommandDataFormat.FLOAT, ParameterIds.LcdRearrangeShiftId);
            var lcdRearrangeAmplData = new HartParameterCommandData(88, 32, HartCommandDataFormat.FLOAT, ParameterIds.LcdRearrangeAmplId);

            // Only ResponseData is filled, so the request carries none of these fields.
            ResponseData.Add(lcdUserUnitData);
            ResponseData.Add(lcdRearrangeShiftData);
            ResponseData.Add(lcdRearrangeAmplData);
        }
    }
}
