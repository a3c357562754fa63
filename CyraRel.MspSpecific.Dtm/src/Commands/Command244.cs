/*
 * Variable-length command 0xF4 (244) whose request and response share the same three field
 * objects: a 56-bit, 7-byte string for LcdUserUnitId at bit 0, then the 32-bit floats for
 * LcdRearrangeShiftId at bit 56 and LcdRearrangeAmplId at bit 88.
 */
namespace CyraRel.MspSpecific.Dtm.Commands
{
    using MmSoftware.DtmManager.Communication.Hart;
    internal class Command244 : HartCommand
    {
        public Command244() : 
                base(0xf4, MmSoftware.DtmManager.Communication.Hart.CommandType.VariableLength)
        {
            // The fields end at bit 120, so each message body is 15 bytes.
            HartParameterCommandData dataUserUnit = new HartParameterCommandData(0, 56, HartCommandDataFormat.String, ParameterIds.LcdUserUnitId);
            HartParameterCommandData dataRearrangeShift = new HartParameterCommandData(56, 32, HartCommandDataFormat.Float, ParameterIds.LcdRearrangeShiftId);
            HartParameterCommandData dataRearrangeAmpl = new HartParameterCommandData(88, 32, HartCommandDataFormat.Float, ParameterIds.LcdRearrangeAmplId);
            this.ResponseData.Add(dataUserUnit);
            this.ResponseData.Add(dataRearrangeShift);
            this.ResponseData.Add(dataRearrangeAmpl);
            this.RequestData.Add(dataUserUnit);
            this.RequestData.Add(dataRearrangeShift);
            this.RequestData.Add(dataRearrangeAmpl);
        }
    }
}
