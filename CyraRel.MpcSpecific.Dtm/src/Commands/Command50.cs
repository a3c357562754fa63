/*
 * Declares HART read command 50, whose reply holds four one-byte enumerations giving the primary,
 * secondary, tertiary and quaternary variable assignments.
 */
using MmSoftware.DtmManager.Communication.Hart;

namespace CyraRel.MpcSpecific.Dtm.Commands
{
    public class Command50 : HartCommand
    {
        public Command50()
            : base(50, CommandType.Read)
        {

            // This is reply byte 0. The next three fields follow at bit offsets 8, 16 and 24, each
            // 8 bits wide, which makes a 4-byte reply layout with no gaps.
            var primaryVariableAssignments = new HartParameterCommandData(0, 8,
                HartCommandDataFormat.Enumeration, ParameterIds.PrimaryVariableAssignmentsId);

            var secondaryVariableAssignments = new HartParameterCommandData(8, 8,
                HartCommandDataFormat.Enumeration, ParameterIds.SecondaryVariableAssignmentsId);

            var tertiaryVariableAssignments = new HartParameterCommandData(16, 8,
                HartCommandDataFormat.Enumeration, ParameterIds.TertiaryVariableAssignmentsId);

            var quaternaryVariableAssignments = new HartParameterCommandData(24, 8,
                HartCommandDataFormat.Enumeration, ParameterIds.QuaternaryVariableAssignmentsId);

            ResponseData.Add(primaryVariableAssignments);
            ResponseData.Add(secondaryVariableAssignments);
            ResponseData.Add(tertiaryVariableAssignments);
            ResponseData.Add(quaternaryVariableAssignments);
        }
    }
}
