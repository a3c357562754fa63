/*
 * Constant-length command 0xF5 (245) whose response has the same layout as Command244: a 56-bit
 * string at bit 0 and 32-bit floats at bits 56 and 88, 15 bytes in all.
 */
namespace CyraRel.MspSpecific.Dtm.Commands
{
    using MmSoftware.DtmManager.Communication.Hart;
    public class Command245 : HartCommand
    {
        public Command245() : 
                base(0xf5, MmSoftware.DtmManager.Communication.Hart.CommandType.ConstantLength)
        {
            // Fresh field objects, held only in the response list.
            HartParameterCommandData dataUserUnit = new HartParameterCommandData(0, 56, HartCommandDataFormat.String, ParameterIds.LcdUserUnitId);
            HartParameterCommandData dataRearrangeShift = new HartParameterCommandData(56, 32, HartCommandDataFormat.Float, ParameterIds.LcdRearrangeShiftId);
            HartParameterCommandData dataRearrangeAmpl = new HartParameterCommandData(88, 32, HartCommandDataFormat.Float, ParameterIds.LcdRearrangeAmplId);
            this.ResponseData.Add(dataUserUnit);
            this.ResponseData.Add(dataRearrangeShift);
            this.ResponseData.Add(dataRearrangeAmpl);
        }
    }
}
