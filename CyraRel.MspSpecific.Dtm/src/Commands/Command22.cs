/*
 * Variable-length command 0x16 (22) whose request and response share one field object: the device
 * long tag, a 0x100-bit, 32-byte string at bit 0.
 */
namespace CyraRel.MspSpecific.Dtm.Commands
{
    using MmSoftware.DtmManager.Communication.Hart;
    internal class Command22 : HartCommand
    {
        public Command22() : 
                base(0x16, MmSoftware.DtmManager.Communication.Hart.CommandType.VariableLength)
        {
            HartParameterCommandData dataDeviceLongTag = new HartParameterCommandData(0, 0x100, HartCommandDataFormat.String, ParameterIds.DeviceLongTagId);
            this.RequestData.Add(dataDeviceLongTag);
            this.ResponseData.Add(dataDeviceLongTag);
        }
    }
}
