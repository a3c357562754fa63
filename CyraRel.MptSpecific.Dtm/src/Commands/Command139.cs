/*
 * Sets up command 139 as a Read whose reply is described by the inherited ResponseData list, which
 * the constructor fills once. Each HartParameterCommandData joins two numeric arguments, a data
 * format and a ParameterIds key. Sixteen of these objects are created, and the alarm configuration
 * 8 object is added twice, so the list ends with 17 entries. The constructor adds nothing to
 * RequestData. Command 140 builds the same sixteen objects with the same arguments, so an edit to
 * this table leaves the read and write layouts out of step unless it is made in both classes.
 */
using System;
using MmSoftware.DtmManager.Communication.Hart;


namespace CyraRel.MptSpecific.Dtm.Commands
{
  /// <summary> 
  /// ReadSensorAndAlarmParams
  /// </summary>
  public class Command139 : HartCommand
  {
    public Command139() : base(139, (byte)CommandType.Read)
    {
      
      // The iMode entry takes 0 with 1, and the mode entry takes 1 with 7. Each of these entries
      // follows the one before it: 0+1=1 and 1+7=8.
      HartParameterCommandData iModeParameterCommandData = new HartParameterCommandData(0,1,HartCommandDataFormat.Enum,ParameterIds.IModeId);
      HartParameterCommandData customAlarmModeParameterCommandData = new HartParameterCommandData(1,7,HartCommandDataFormat.Enum,ParameterIds.CustomAlarmModeId);
      // The alarm configuration entries count down as their number rises. Configuration 1 takes
      // 23, and each next one takes one less, down to 11 for configuration 13. All of them use 1
      // as the second argument and the U8b format.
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
      // This is the only Float entry in this command, and it takes 24 with 32. 24 is the value
      // that follows configuration 1's 23 with 1 (23+1=24).
      HartParameterCommandData customAlarmCurrentParameterCommandData = new HartParameterCommandData(24,32,HartCommandDataFormat.Float,ParameterIds.CustomAlarmCurrentId);
    
      // The adds do not follow the declaration order or the ascending first-argument order. The
      // custom alarm current (24) goes second, before the mode (1) and before configurations 1 to
      // 13 (23 down to 11).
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
      // The same instance is added again, so both list positions hold one shared object with first
      // argument 16.
      ResponseData.Add(mptAlarmConfig8ParameterCommandData); //two alarms are controlled by mptAlarmConfig8
      ResponseData.Add(mptAlarmConfig9ParameterCommandData);
      ResponseData.Add(mptAlarmConfig10ParameterCommandData);
      ResponseData.Add(mptAlarmConfig11ParameterCommandData);
      ResponseData.Add(mptAlarmConfig12ParameterCommandData);
      // After this add, ResponseData holds 17 entries: 16 distinct objects, with configuration 8
      // counted twice.
      ResponseData.Add(mptAlarmConfig13ParameterCommandData);

    }
    }
  }
