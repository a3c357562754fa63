/*
 * Defines transmitter-specific commands 231–243, each mapping one parameter into a HART request or
 * response. Three read-only commands each return a 128-bit (16-byte) ASCII code. Commands 240 and
 * 241 write and read a 192-bit (24-byte) long tag. Commands 242 and 243 write and read a single
 * 32-bit float.
 */
using MmSoftware.DtmManager.Communication.Hart;
using CyraRel.HartUniversal.Dtm.Commands;

namespace CyraRel.MpcSpecific.Dtm.Commands
{
  internal class Command231 : HartCommand
  {
    public Command231() : base(231, CommandType.Read)
    {
      // A single ASCII field fills the whole 128-bit response from offset 0; Commands 233 and 235
      // follow the same layout for other codes.
      HartParameterCommandData productCodeCommandData =
        new HartParameterCommandData(0, 128, HartCommandDataFormat.Ascii, ParameterIds.ProductCodeId);

      ResponseData.Add(productCodeCommandData);
    }
  }

  internal class Command233 : HartCommand
  {
    public Command233()
      : base(233, CommandType.Read)
    {
      HartParameterCommandData separatorCodeCommandData =
        new HartParameterCommandData(0, 128, HartCommandDataFormat.Ascii, ParameterIds.SeparatorCodeId);

      ResponseData.Add(separatorCodeCommandData);
    }
  }

  internal class Command235 : HartCommand
  {
    public Command235()
      : base(235, CommandType.Read)
    {
      HartParameterCommandData manifoldCodeCommandData =
        new HartParameterCommandData(0, 128, HartCommandDataFormat.Ascii, ParameterIds.ManifoldCodeId);

      ResponseData.Add(manifoldCodeCommandData);
    }
  }

  internal class Command240 : HartCommand
  {
    public Command240()
      : base(240, CommandType.Write)
    {
      // The 192-bit width allows 24 bytes of tag; the same field variable is used for the request
      // and the echoed response.
      HartParameterCommandData deviceLongTagCommandData =
     new HartParameterCommandData(0, 192, HartCommandDataFormat.Ascii, ParameterIds.DeviceLongTagId);

      RequestData.Add(deviceLongTagCommandData);
      ResponseData.Add(deviceLongTagCommandData);
    }
  }
  internal class Command241 : HartCommand
  {
    public Command241()
      : base (241, CommandType.Read)
    {
      HartParameterCommandData deviceLongTagCommandData =
        new HartParameterCommandData(0, 192, HartCommandDataFormat.Ascii, ParameterIds.DeviceLongTagId);

      ResponseData.Add(deviceLongTagCommandData);
    }
  }

  internal class Command242 : HartCommand
  {
    public Command242()
      : base(242, CommandType.Write)
    {
      // Uses the same parameter ID as Command243, so a value written here and a value read there
      // refer to one parameter.
      HartParameterCommandData startPointCommandData =
        new HartParameterCommandData(0, 32, HartCommandDataFormat.Float, ParameterIds.StartPointRadId);

      RequestData.Add(startPointCommandData);
      ResponseData.Add(startPointCommandData);
    }
  }
  internal class Command243 : HartCommand
  {
    public Command243()
      : base(243, CommandType.Read)
    {
      HartParameterCommandData startPointCommandData =
        new HartParameterCommandData(0, 32, HartCommandDataFormat.Float, ParameterIds.StartPointRadId);

      ResponseData.Add(startPointCommandData);
    }
  }
}
