namespace CyraRel.MspSpecific.Dtm.Commands
{
    using MmSoftware.DtmManager.Communication.Hart;
    /// <summary>
    /// Response of command 142: three bytes followed by eight one-bit alarm and current
    /// settings, laid out in bits as in command 141, 32 in total.
    /// </summary>
    public class Command142 : HartCommand
    {
        /// <summary>
        /// Constant length: the response is expected to have the fixed layout declared below.
        /// </summary>
        public Command142() : 
                base(((byte)(142)), MmSoftware.DtmManager.Communication.Hart.CommandType.ConstantLength)
        {
            // Bits 24 to 31 each hold a single setting right after the third byte. Config6 sits at
            // 26 and Config1 at 31, so the config numbers run backwards through the bits.
            MmSoftware.DtmManager.Communication.Hart.HartParameterCommandData dataCurrentRangeMode = new MmSoftware.DtmManager.Communication.Hart.HartParameterCommandData(24, 1, MmSoftware.DtmManager.Communication.Hart.HartCommandDataFormat.U8, ParameterIds.CurrentRangeModeId);
            MmSoftware.DtmManager.Communication.Hart.HartParameterCommandData dataCurrentAlrarm = new MmSoftware.DtmManager.Communication.Hart.HartParameterCommandData(25, 1, MmSoftware.DtmManager.Communication.Hart.HartCommandDataFormat.U8, ParameterIds.CurrentAlarmId);
            MmSoftware.DtmManager.Communication.Hart.HartParameterCommandData dataConfig6 = new MmSoftware.DtmManager.Communication.Hart.HartParameterCommandData(26, 1, MmSoftware.DtmManager.Communication.Hart.HartCommandDataFormat.U8, ParameterIds.MspAlarmsConfig6Id);
            MmSoftware.DtmManager.Communication.Hart.HartParameterCommandData datConfig5 = new MmSoftware.DtmManager.Communication.Hart.HartParameterCommandData(27, 1, MmSoftware.DtmManager.Communication.Hart.HartCommandDataFormat.U8, ParameterIds.MspAlarmsConfig5Id);
            MmSoftware.DtmManager.Communication.Hart.HartParameterCommandData dataConfig4 = new MmSoftware.DtmManager.Communication.Hart.HartParameterCommandData(28, 1, MmSoftware.DtmManager.Communication.Hart.HartCommandDataFormat.U8, ParameterIds.MspAlarmsConfig4Id);
            MmSoftware.DtmManager.Communication.Hart.HartParameterCommandData dataConfig3 = new MmSoftware.DtmManager.Communication.Hart.HartParameterCommandData(29, 1, MmSoftware.DtmManager.Communication.Hart.HartCommandDataFormat.U8, ParameterIds.MspAlarmsConfig3Id);
            MmSoftware.DtmManager.Communication.Hart.HartParameterCommandData dataConfig2 = new MmSoftware.DtmManager.Communication.Hart.HartParameterCommandData(30, 1, MmSoftware.DtmManager.Communication.Hart.HartCommandDataFormat.U8, ParameterIds.MspAlarmsConfig2Id);
            MmSoftware.DtmManager.Communication.Hart.HartParameterCommandData dataConfig1 = new MmSoftware.DtmManager.Communication.Hart.HartParameterCommandData(31, 1, MmSoftware.DtmManager.Communication.Hart.HartCommandDataFormat.U8, ParameterIds.MspAlarmsConfig1Id);
            // Each field carries its own offset, so this add order does not follow the byte order.
            // Do not reorder the offsets to match the list.
            this.ResponseData.Add(dataCurrentAlrarm);
            this.ResponseData.Add(dataCurrentRangeMode);
            this.ResponseData.Add(dataConfig1);
            this.ResponseData.Add(dataConfig2);
            this.ResponseData.Add(dataConfig3);
            this.ResponseData.Add(dataConfig4);
            this.ResponseData.Add(datConfig5);
            this.ResponseData.Add(dataConfig6);
            // These two have plain string ids rather than ParameterIds constants. Anything
            // that looks them up must use these exact strings.
            this.ResponseData.Add(new HartParameterCommandData(0, 8, HartCommandDataFormat.U8, "ReadedConst1"));
            this.ResponseData.Add(new HartParameterCommandData(8, 8, HartCommandDataFormat.U8, "ReadedConst2"));
            // Offsets 0, 8 and 16 with length 8 place the three bytes back to back before the
            // byte fields.
            this.ResponseData.Add(new HartParameterCommandData(16, 8, HartCommandDataFormat.U8, ParameterIds.FiltrationId));
        }
    }
}
