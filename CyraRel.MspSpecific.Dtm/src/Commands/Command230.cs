/*
 * Constant-length command 0xE6 (230) whose response is one string, the CPU firmware revision,
 * starting at bit 0 and 0x80 bits, or 16 bytes, long.
 */
namespace CyraRel.MspSpecific.Dtm.Commands
{
    using MmSoftware.DtmManager.Communication.Hart;

    public class Command230 : HartCommand
    {
        public Command230() : 
                base(0xe6, MmSoftware.DtmManager.Communication.Hart.CommandType.ConstantLength)
        {
            HartParameterCommandData dataCpuFirmwareRevision = new HartParameterCommandData(0, 0x80, HartCommandDataFormat.String, ParameterIds.CpuFirmwareRevisionId);
            this.ResponseData.Add(dataCpuFirmwareRevision);
        }
    }
}
