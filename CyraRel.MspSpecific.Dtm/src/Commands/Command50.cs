/*
 * Constant-length command 0x32 (50) whose response returns the four variable assignments, primary
 * to quaternary, as unsigned bytes packed from bit 0 in 8-bit steps, four bytes in all.
 */
namespace CyraRel.MspSpecific.Dtm.Commands
{
    using MmSoftware.DtmManager.Communication.Hart;
    public class Command50 : HartCommand
    {
        public Command50() : 
                base(0x32, MmSoftware.DtmManager.Communication.Hart.CommandType.ConstantLength)
        {
            HartParameterCommandData dataPrimaryVar = new HartParameterCommandData(0, 8, HartCommandDataFormat.U8, ParameterIds.PrimaryVariableAssignmentsId);
            HartParameterCommandData dataSecondaryVar = new HartParameterCommandData(8, 8, HartCommandDataFormat.U8, ParameterIds.SecondaryVariableAssignmentsId);
            HartParameterCommandData dataTertiaryVar = new HartParameterCommandData(16, 8, HartCommandDataFormat.U8, ParameterIds.TertiaryVariableAssignmentsId);
            // 0x18 is 24, so the quaternary byte covers bits 24 to 31, right after the tertiary
            // one at 16.
            HartParameterCommandData dataQuaternaryVar = new HartParameterCommandData(0x18, 8, HartCommandDataFormat.U8, ParameterIds.QuaternaryVariableAssignmentsId);
            this.ResponseData.Add(dataPrimaryVar);
            this.ResponseData.Add(dataSecondaryVar);
            this.ResponseData.Add(dataTertiaryVar);
            this.ResponseData.Add(dataQuaternaryVar);
        }
    }
}
