/*
 * Declares command number 138 of type Command, and adds no request entries, response entries or
 * response codes.
 */
using CyraRel.HartUniversal.Dtm.Commands;
using MmSoftware.DtmManager.Communication.Hart;


namespace CyraRel.MptSpecific.Dtm.Commands
{
  public class Command138 : HartCommand
  {
    public Command138() : base(138, (byte)CommandType.Command)
    {
    }
    }
  }
