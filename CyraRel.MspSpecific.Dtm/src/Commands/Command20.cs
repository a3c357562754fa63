/*
 * Constant-length command 0x14 (20) whose response holds one string field, the device long tag,
 * read from bit 0 over 0x100 bits, that is 32 bytes.
 */
namespace CyraRel.MspSpecific.Dtm.Commands
{
    using MmSoftware.DtmManager.Communication.Hart;

    internal class Command20 : HartCommand
    {
        public Command20() : 
                base(0x14, MmSoftware.DtmManager.Communication.Hart.CommandType.ConstantLength)
        {
            HartParameterCommandData dataDeviceLongTag = new HartParameterCommandData(0, 0x100, HartCommandDataFormat.String, ParameterIds.DeviceLongTagId);
            this.ResponseData.Add(dataDeviceLongTag);
        }
    }
}
