/*
 * Sets up command 140, of type Command, with the same sixteen entries and arguments as the read
 * command 139. Each entry goes into both ResponseData and RequestData. The two lists are filled in
 * the same order from the same instances, so the request and the reply share every entry object,
 * including the configuration 8 entry that appears twice in each. Apart from the command number,
 * the type and the filled RequestData, the constructor matches command 139 line by line. Unlike
 * commands 144 and 221 to 223, it registers no response codes.
 */
using System;
using MmSoftware.DtmManager.Communication.Hart;


namespace CyraRel.MptSpecific.Dtm.Commands
{
  /// <summary> 
  /// WriteSensorAndAlarmParams
  /// </summary>
  public class Command140 : HartCommand
  {
    public Command140() : base(140, (byte)CommandType.Command)
    {
      
      // The argument table is identical to command 139's. iMode takes 0 with 1, and the mode takes
      // 1 with 7, so the mode starts where iMode ends (0+1=1).
      HartParameterCommandData iModeParameterCommandData = new HartParameterCommandData(0,1,HartCommandDataFormat.Enum,ParameterIds.IModeId);
      HartParameterCommandData customAlarmModeParameterCommandData = new HartParameterCommandData(1,7,HartCommandDataFormat.Enum,ParameterIds.CustomAlarmModeId);
      // Configuration numbers rise as the first argument falls: 1 takes 23, 2 takes 22, and so on
      // down to 13, which takes 11. Each has 1 as its second argument.
      HartParameterCommandData mptAlarmConfig1ParameterCommandData = new HartParameterCommandData(23,1,HartCommandDataFormat.U8b,ParameterIds.MptAlarmConfig1Id);
      HartParameterCommandData mptAlarmConfig2ParameterCommandData = new HartParameterCommandData(22,1,HartCommandDataFormat.U8b,ParameterIds.MptAlarmConfig2Id);
      HartParameterCommandData mptAlarmConfig3ParameterCommandData = new HartParameterCommandData(21,1,HartCommandDataFormat.U8b,ParameterIds.MptAlarmConfig3Id);
      HartParameterCommandData mptAlarmConfig4ParameterCommandData = new HartParameterCommandData(20,1,HartCommandDataFormat.U8b,ParameterIds.MptAlarmConfig4Id);
      HartParameterCommandData mptAlarmConfig5ParameterCommandData = new HartParameterCommandData(19,1,HartCommandDataFormat.U8b,ParameterIds.MptAlarmConfig5Id);
      HartParameterCommandData mptAlarmConfig6ParameterCommandData = new HartParameterCommandData(18,1,HartCommandDataFormat.U8b,ParameterIds.MptAlarmConfig6Id);
      HartParameterCommandData mptAlarmConfig7ParameterCommandData = new HartParameterCommandData(17,1,HartCommandDataFormat.U8b,ParameterIds.MptAlarmConfig7Id);
      HartParameterCommandData mptAlarmConfig8ParameterCommandData = new HartParameterCommandData(16,1,HartCommandDataFormat.U8b,ParameterIds.MptAlarmConfig8Id);
      HartParameterCommandData mptAlarmConfig9ParameterCommandData = new HartParameterCommandData(15,1,HartCommandDataFormat.U8b,ParameterIds.MptAlarmConfig9Id);
      HartParameterCommandData mptAlarmConfig10ParameterCommandData = new HartParameterCommandData(14,1,HartCommandDataFormat.U8b,ParameterIds.MptAlarmConfig10Id);
      HartParameterCommandData mptAlarmConfig11ParameterCommandData = new HartParameterCommandData(13,1,HartCommandDataFormat.U8b,ParameterIds.MptAlarmConfig11Id);
      HartParameterCommandData mptAlarmConfig12ParameterCommandData = new HartParameterCommandData(12,1,HartCommandDataFormat.U8b,ParameterIds.MptAlarmConfig12Id);
      HartParameterCommandData mptAlarmConfig13ParameterCommandData = new HartParameterCommandData(11,1,HartCommandDataFormat.U8b,ParameterIds.MptAlarmConfig13Id);
      // The custom alarm current follows configuration 1 (23+1=24) and takes 32, and it is the
      // only Float entry.
      HartParameterCommandData customAlarmCurrentParameterCommandData = new HartParameterCommandData(24,32,HartCommandDataFormat.Float,ParameterIds.CustomAlarmCurrentId);
    
      // The ResponseData order matches command 139 exactly: iMode, current, mode, then
      // configurations 1 to 13 with 8 twice, for 17 entries.
      ResponseData.Add(iModeParameterCommandData);
      ResponseData.Add(customAlarmCurrentParameterCommandData);
      ResponseData.Add(customAlarmModeParameterCommandData);
      ResponseData.Add(mptAlarmConfig1ParameterCommandData);
      ResponseData.Add(mptAlarmConfig2ParameterCommandData);
      ResponseData.Add(mptAlarmConfig3ParameterCommandData);
      ResponseData.Add(mptAlarmConfig4ParameterCommandData);
      ResponseData.Add(mptAlarmConfig5ParameterCommandData);
      ResponseData.Add(mptAlarmConfig6ParameterCommandData);
      ResponseData.Add(mptAlarmConfig7ParameterCommandData);
      ResponseData.Add(mptAlarmConfig8ParameterCommandData);
      ResponseData.Add(mptAlarmConfig8ParameterCommandData); //two alarms are controlled by mptAlarmConfig8
      ResponseData.Add(mptAlarmConfig9ParameterCommandData);
      ResponseData.Add(mptAlarmConfig10ParameterCommandData);
      ResponseData.Add(mptAlarmConfig11ParameterCommandData);
      ResponseData.Add(mptAlarmConfig12ParameterCommandData);
      ResponseData.Add(mptAlarmConfig13ParameterCommandData);
    
      // RequestData receives the same 17 objects in the same order. Reordering one list without
      // the other would make the request and the reply disagree position by position.
      RequestData.Add(iModeParameterCommandData);
      RequestData.Add(customAlarmCurrentParameterCommandData);
      RequestData.Add(customAlarmModeParameterCommandData);
      RequestData.Add(mptAlarmConfig1ParameterCommandData);
      RequestData.Add(mptAlarmConfig2ParameterCommandData);
      RequestData.Add(mptAlarmConfig3ParameterCommandData);
      RequestData.Add(mptAlarmConfig4ParameterCommandData);
      RequestData.Add(mptAlarmConfig5ParameterCommandData);
      RequestData.Add(mptAlarmConfig6ParameterCommandData);
      RequestData.Add(mptAlarmConfig7ParameterCommandData);
      RequestData.Add(mptAlarmConfig8ParameterCommandData);
      // This repeat matches the one in ResponseData, so both lists stay 17 entries long and
      // aligned.
      RequestData.Add(mptAlarmConfig8ParameterCommandData); // two alarms are controlled by mptAlarmConfig8
      RequestData.Add(mptAlarmConfig9ParameterCommandData);
      RequestData.Add(mptAlarmConfig10ParameterCommandData);
      RequestData.Add(mptAlarmConfig11ParameterCommandData);
      RequestData.Add(mptAlarmConfig12ParameterCommandData);
      RequestData.Add(mptAlarmConfig13ParameterCommandData);

    }
    }
  }
