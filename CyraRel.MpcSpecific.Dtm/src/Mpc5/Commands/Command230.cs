/*
 * Declares MPC5 HART read command 230, whose reply is twelve unsigned one-byte values. These are
 * major and minor revision numbers for CPU hardware, CPU software, master software, slave
 * software, ADC hardware and HART software, in that order. Each HartParameterCommandData gives a
 * bit offset, an 8-bit width and a parameter id, and every field goes into ResponseData because
 * the command is a read.
 */
using MmSoftware.DtmManager.Communication.Hart;

namespace CyraRel.MpcSpecific.Dtm.Mpc5.Commands
{
    class Command230 : HartCommand
    {
        public Command230()
            : base(230, CommandType.Read)
        {

            // Offsets step by 8 bits with no gaps, so field n sits in reply byte n. The last
            // field, at bit 88, is byte 11, which makes a 12-byte layout.
            var cpuHardwareMajorRevisionId = new HartParameterCommandData(0, 8, HartCommandDataFormat.UnsignedInt,
                ParameterIds.CpuHardwareMajorRevisionId);

            var cpuHardwareMiniorRevisionId = new HartParameterCommandData(8, 8, HartCommandDataFormat.UnsignedInt,
                ParameterIds.CpuHardwareMiniorRevisionId);

            var cpuSoftwareMajorRevisionId = new HartParameterCommandData(16, 8, HartCommandDataFormat.UnsignedInt,
                ParameterIds.CpuSoftwareMajorRevisionId);

            var cpuSoftwareMiniorRevisionId = new HartParameterCommandData(24, 8, HartCommandDataFormat.UnsignedInt,
                ParameterIds.CpuSoftwareMiniorRevisionId);

            // Bytes 4 to 7 carry only software revisions for master and slave, with no hardware
            // pair for them, unlike the CPU and ADC entries.
            var masterSoftwareMajorRevisionId = new HartParameterCommandData(32, 8, HartCommandDataFormat.UnsignedInt,
                ParameterIds.MasterSoftwareMajorRevisionId);

            var masterSoftwareMiniorRevisionId = new HartParameterCommandData(40, 8, HartCommandDataFormat.UnsignedInt,
                ParameterIds.MasterSoftwareMiniorRevisionId);

            var slaveSoftwareMajorRevisionId = new HartParameterCommandData(48, 8, HartCommandDataFormat.UnsignedInt,
                ParameterIds.SlaveSoftwareMajorRevisionId);

            var slaveSoftwareMiniorRevisionId = new HartParameterCommandData(56, 8, HartCommandDataFormat.UnsignedInt,
                ParameterIds.SlaveSoftwareMiniorRevisionId);

            var adcHardwareMajorRevisionId = new HartParameterCommandData(64, 8, HartCommandDataFormat.UnsignedInt,
                ParameterIds.AdcHardwareMajorRevisionId);

            var adcHardwareMiniorRevisionId = new HartParameterCommandData(72, 8, HartCommandDataFormat.UnsignedInt,
                ParameterIds.AdcHardwareMiniorRevisionId);

            var hartSoftwareMajorRevisionId = new HartParameterCommandData(80, 8, HartCommandDataFormat.UnsignedInt,
                ParameterIds.HartSoftwareMajorRevisionId);

            var hartSoftwareMiniorRevisionId = new HartParameterCommandData(88, 8, HartCommandDataFormat.UnsignedInt,
                ParameterIds.HartSoftwareMiniorRevisionId);

            // Fields go into ResponseData in offset order, with each major value directly followed
            // by its minor value, matching the byte order of the reply.
            ResponseData.Add(cpuHardwareMajorRevisionId);
            ResponseData.Add(cpuHardwareMiniorRevisionId);
            ResponseData.Add(cpuSoftwareMajorRevisionId);
            ResponseData.Add(cpuSoftwareMiniorRevisionId);
            ResponseData.Add(masterSoftwareMajorRevisionId);
            ResponseData.Add(masterSoftwareMiniorRevisionId);
            ResponseData.Add(slaveSoftwareMajorRevisionId);
            ResponseData.Add(slaveSoftwareMiniorRevisionId);
            ResponseData.Add(adcHardwareMajorRevisionId);
            ResponseData.Add(adcHardwareMiniorRevisionId);
            ResponseData.Add(hartSoftwareMajorRevisionId);
            ResponseData.Add(hartSoftwareMiniorRevisionId);
        }
    }
}
