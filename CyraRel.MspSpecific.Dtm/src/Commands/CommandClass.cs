/*
 * Describes HART commands 128, 129, 132, 133, 137, 139, 140 and 141 as HartCommand subclasses.
 * Each one passes its command number and its read or write kind to the base constructor and then
 * registers its parameter fields. A field pairs two position numbers and a HartCommandDataFormat
 * with a parameter id, which ties a slice of the payload to a named device parameter. The read
 * commands that have fields add each field to both RequestData and ResponseData. The write
 * commands that have fields add them only to ResponseData, and commands 128, 129 and 137 register
 * no fields.
 */
using MmSoftware.DtmManager.Communication.Hart;
using ResourceToken = MmSoftware.DtmManager.Globalization.ResourceToken;


namespace CyraRel.MspSpecific.Dtm.Commands
{
    public class Command132 : HartCommand
    {
        public Command132() : base(132, CommandType.Read)
        {
            // If the first two arguments are read as start and width, the nine fields below cover
            // positions 0 to 47 with no gap and no overlap. The first field ends at 0+4=4, and the
            // following fields start at 4, 5, 6, 7, 8, then 8+8=16, 16+16=32, 32+8=40, and 40+8=48
            // ends the last one.
            HartParameterCommandData _Config = new HartParameterCommandData(0, 4, HartCommandDataFormat.Unsigned,
                ParameterIds.LcdFlagsId);
            HartParameterCommandData _VariableAssignments = new HartParameterCommandData(6, 1, 
                HartCommandDataFormat.CharacterString, ParameterIds.LocalControlId);
            HartParameterCommandData _DispCtrl = new HartParameterCommandData(7, 1, 
                HartCommandDataFormat.CharacterString,ParameterIds.DisplayId);
            // This field is declared after the fields at 6 and 7 but sits at position 4, so
            // declaration order does not follow position order.
            HartParameterCommandData _DispVar1 = new HartParameterCommandData(4, 1, 
                HartCommandDataFormat.CharacterString,ParameterIds.Lcd1DisplayVariableId);
            HartParameterCommandData _Hci = new HartParameterCommandData(5, 1, 
                HartCommandDataFormat.Enumerated, ParameterIds.PinEnableId);
            HartParameterCommandData _DisplayContrast = new HartParameterCommandData(8, 8, 
                HartCommandDataFormat.Unsigned,ParameterIds.ContrastId);
            // This field is sixteen wide, twice the width of any other field in this command.
            HartParameterCommandData _PinNumber = new HartParameterCommandData(16, 16, 
                HartCommandDataFormat.Unsigned,ParameterIds.PinId);
            HartParameterCommandData _DispVar2 = new HartParameterCommandData(32, 8, 
                HartCommandDataFormat.CharacterString,ParameterIds.Lcd2DisplayVariableId);
            HartParameterCommandData _DecimalPermit = new HartParameterCommandData(40, 8, 
                HartCommandDataFormat.CharacterString,ParameterIds.DisplayDecimalPointId);

            // Fields go into ResponseData in declaration order, not position order, and the same
            // nine definitions then go into RequestData in that same order.
            ResponseData.Add(_Config);
            ResponseData.Add(_VariableAssignments);
            ResponseData.Add(_DispCtrl);
            ResponseData.Add(_DispVar1);
            ResponseData.Add(_Hci);
            ResponseData.Add(_DisplayContrast);
            ResponseData.Add(_PinNumber);
            ResponseData.Add(_DispVar2);
            ResponseData.Add(_DecimalPermit);
            RequestData.Add(_Config);
            RequestData.Add(_VariableAssignments);
            RequestData.Add(_DispCtrl);
            RequestData.Add(_DispVar1);
            RequestData.Add(_Hci);
            RequestData.Add(_DisplayContrast);
            RequestData.Add(_PinNumber);
            RequestData.Add(_DispVar2);
            RequestData.Add(_DecimalPermit);
        }
    }
    
    public class Command133 : HartCommand
    {
        /// <summary>
        /// This write command repeats all nine fields of Command132 with the same position, width,
        /// format and parameter id, but adds them only to ResponseData. A layout change made in one
        /// of the two classes does not carry over to the other.
        /// </summary>
        public Command133() : base(133, CommandType.Write)
        {
            HartParameterCommandData _Config = new HartParameterCommandData(0, 4, HartCommandDataFormat.Unsigned,
                ParameterIds.LcdFlagsId);
            HartParameterCommandData _VariableAssignments = new HartParameterCommandData(6, 1, 
                HartCommandDataFormat.CharacterString, ParameterIds.LocalControlId);
            HartParameterCommandData _DispCtrl = new HartParameterCommandData(7, 1, 
                HartCommandDataFormat.CharacterString,ParameterIds.DisplayId);
            HartParameterCommandData _DispVar1 = new HartParameterCommandData(4, 1, 
                HartCommandDataFormat.CharacterString,ParameterIds.Lcd1DisplayVariableId);
            HartParameterCommandData _Hci = new HartParameterCommandData(5, 1, 
                HartCommandDataFormat.Enumerated, ParameterIds.PinEnableId);
            HartParameterCommandData _DisplayContrast = new HartParameterCommandData(8, 8, 
                HartCommandDataFormat.Unsigned,ParameterIds.ContrastId);
            HartParameterCommandData _PinNumber = new HartParameterCommandData(16, 16, 
                HartCommandDataFormat.Unsigned,ParameterIds.PinId);
            HartParameterCommandData _DispVar2 = new HartParameterCommandData(32, 8, 
                HartCommandDataFormat.CharacterString,ParameterIds.Lcd2DisplayVariableId);
            HartParameterCommandData _DecimalPermit = new HartParameterCommandData(40, 8, 
                HartCommandDataFormat.CharacterString,ParameterIds.DisplayDecimalPointId);
            
            ResponseData.Add(_Config);
            ResponseData.Add(_VariableAssignments);
            ResponseData.Add(_DispCtrl);
            ResponseData.Add(_DispVar1);
            ResponseData.Add(_Hci);
            ResponseData.Add(_DisplayContrast);
            ResponseData.Add(_PinNumber);
            ResponseData.Add(_DispVar2);
            ResponseData.Add(_DecimalPermit);
        }
    }
    
    public class Command139 : HartCommand
    {
        /// <summary>
        /// This read command has one eight-wide CharacterString field at position 0, bound to
        /// Dv0SubId, and adds it to both request and response data.
        /// </summary>
        public Command139() : base(139, CommandType.Read)
        {
            HartParameterCommandData SubFlag = new HartParameterCommandData(0,8, HartCommandDataFormat.CharacterString, ParameterIds.Dv0SubId);
            
            RequestData.Add(SubFlag);
            ResponseData.Add(SubFlag);
        }
    }
    
    public class Command128 : HartCommand
    {
        /// <summary>
        /// This read command registers no fields, so it carries only its number and kind.
        /// </summary>
        public Command128() : base(128, CommandType.Read)
        {
            
        }
    }
    
    public class Command140 : HartCommand
    {
        /// <summary>
        /// This write counterpart of Command139 has the same single field but registers it only in
        /// ResponseData.
        /// </summary>
        public Command140() : base(140, CommandType.Write)
        {
            HartParameterCommandData SubFlag = new HartParameterCommandData(0,8, HartCommandDataFormat.CharacterString, ParameterIds.Dv0SubId);
            
            ResponseData.Add(SubFlag);
        }
    }
    
    public class Command137 : HartCommand
    {
        /// <summary>
        /// Write commands 137 and 129 register no fields in either list.
        /// </summary>
        public Command137() : base(137, CommandType.Write)
        {
        }
    }
    
    public class Command129 : HartCommand
    {
        public Command129() : base(129, CommandType.Write)
        {
        }
    }

    /// <summary>
    /// The class is declared without an access modifier, so unlike the other commands here it is
    /// internal to its assembly.
    /// </summary>
    class Command141 : HartCommand
    {
        public Command141() : base(141, CommandType.Read)
        {
            // If the first two arguments are read as start and width, these fields cover positions
            // 0 to 31. There are three eight-wide Unsigned values at 0, 8 and 16, then single
            // positions 24 to 31: range mode, alarm, and the six alarm-config flags, with flag 6
            // at 26 down to flag 1 at 31.
            HartParameterCommandData _CurrentRangeMode = new HartParameterCommandData(24, 1, HartCommandDataFormat.CharacterString, ParameterIds.CurrentRangeModeId);
            HartParameterCommandData _CurrentAlarm = new HartParameterCommandData(25, 1, HartCommandDataFormat.CharacterString, ParameterIds.CurrentAlarmId);
            HartParameterCommandData _PinAlarmFlags6 = new HartParameterCommandData(26, 1, HartCommandDataFormat.CharacterString, ParameterIds.MspAlarmsConfig6Id);
            HartParameterCommandData _PinAlarmFlags5 = new HartParameterCommandData(27, 1, HartCommandDataFormat.CharacterString, ParameterIds.MspAlarmsConfig5Id);
            HartParameterCommandData _PinAlarmFlags4 = new HartParameterCommandData(28, 1, HartCommandDataFormat.CharacterString, ParameterIds.MspAlarmsConfig4Id);
            HartParameterCommandData _PinAlarmFlags3 = new HartParameterCommandData(29, 1, HartCommandDataFormat.CharacterString, ParameterIds.MspAlarmsConfig3Id);
            HartParameterCommandData _PinAlarmFlags2 = new HartParameterCommandData(30, 1, HartCommandDataFormat.CharacterString, ParameterIds.MspAlarmsConfig2Id);
            HartParameterCommandData _PinAlarmFlags1 = new HartParameterCommandData(31, 1, HartCommandDataFormat.CharacterString, ParameterIds.MspAlarmsConfig1Id);
            // The fields at 0 and 8 use literal string ids instead of ParameterIds constants, so
            // they are keyed by those exact names.
            HartParameterCommandData _ReadedConst1 = new HartParameterCommandData(0,  8, HartCommandDataFormat.Unsigned, "ReadedConst1");
            HartParameterCommandData _ReadedConst2 = new HartParameterCommandData(8,  8, HartCommandDataFormat.Unsigned, "ReadedConst2");
            HartParameterCommandData _Filtration = new HartParameterCommandData(16, 8, HartCommandDataFormat.Unsigned, ParameterIds.FiltrationId);

            // Each field goes into RequestData and then ResponseData in turn. This order (range
            // mode, alarm, flags 1 up to 6, the two literal-id fields, then filtration) matches
            // neither declaration order nor position order.
            RequestData.Add(_CurrentRangeMode);
            ResponseData.Add(_CurrentRangeMode);
            RequestData.Add(_CurrentAlarm);
            ResponseData.Add(_CurrentAlarm);
            RequestData.Add(_PinAlarmFlags1);
            ResponseData.Add(_PinAlarmFlags1);
            RequestData.Add(_PinAlarmFlags2);
            ResponseData.Add(_PinAlarmFlags2);
            RequestData.Add(_PinAlarmFlags3);
            ResponseData.Add(_PinAlarmFlags3);
            RequestData.Add(_PinAlarmFlags4);
            ResponseData.Add(_PinAlarmFlags4);
            RequestData.Add(_PinAlarmFlags5);
            ResponseData.Add(_PinAlarmFlags5);
            RequestData.Add(_PinAlarmFlags6);
            ResponseData.Add(_PinAlarmFlags6);
            RequestData.Add(_ReadedConst1);
            ResponseData.Add(_ReadedConst1);
            RequestData.Add(_ReadedConst2);
            ResponseData.Add(_ReadedConst2);
            RequestData.Add(_Filtration);
            ResponseData.Add(_Filtration);
        }
    }
}
