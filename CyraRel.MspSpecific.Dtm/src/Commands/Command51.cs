/*
 * Variable-length command 0x33 (51) with the same four one-byte assignment fields as Command50, at
 * bits 0, 8, 16 and 24 (0x18). Each object is added to both the request and the response list, so
 * the two share one four-byte layout.
 */
namespace CyraRel.MspSpecific.Dtm.Commands
{
    using MmSoftware.DtmManager.Communication.Hart;
    public class Command51 : HartCommand
    {
        public Command51() : base(0x33, MmSoftware.DtmManager.Communication.Hart.CommandType.VariableLength)
        {
            HartParameterCommandData dataPrimaryVar = new HartParameterCommandData(0, 8, HartCommandDataFormat.U8, ParameterIds.PrimaryVariableAssignmentsId);
            HartParameterCommandData dataSecondaryVar = new HartParameterCommandData(8, 8, HartCommandDataFormat.U8, ParameterIds.SecondaryVariableAssignmentsId);
            HartParameterCommandData dataTertiaryVar = new HartParameterCommandData(16, 8, HartCommandDataFormat.U8, ParameterIds.TertiaryVariableAssignmentsId);
            HartParameterCommandData dataQuaternaryVar = new HartParameterCommandData(0x18, 8, HartCommandDataFormat.U8, ParameterIds.QuaternaryVariableAssignmentsId);
            this.ResponseData.Add(dataPrimaryVar);
            this.ResponseData.Add(dataSecondaryVar);
            this.ResponseData.Add(dataTertiaryVar);
            this.ResponseData.Add(dataQuaternaryVar);
            // The request list repeats the response order, primary first, so both carry the bytes
            // in offset order.
            this.RequestData.Add(dataPrimaryVar);
            this.RequestData.Add(dataSecondaryVar);
            this.RequestData.Add(dataTertiaryVar);
            this.RequestData.Add(dataQuaternaryVar);
        }
    }
}
