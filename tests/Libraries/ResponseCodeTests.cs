using CyraRel.HartUniversal.Dtm.Commands;
using MmSoftware.DtmManager.Communication.Hart;
using MmSoftware.DtmManager.Globalization;
using MmSoftware.DtmManager.Gui.ViewModel;
using Xunit;
using Lcd = CyraRel.HartLcd.Dtm.ParameterIds;
using Universal = CyraRel.HartUniversal.Dtm.ParameterIds;

namespace CyraRel.HartDevice.Dtm.Tests
{
    /// <summary>
    /// A response code gives the translated text of its command's token, else of the generic HART code, else
    /// "Error_Code_n" (bracketed, as no resource has it); asked by command number or by the id of a parameter that a
    /// write command carries.
    /// </summary>
    public class ResponseCodeTests
    {
        [Fact]
        public void ResponseCodeTextFollowsCommandThenGenericCodes()
        {
            // As DeviceModel does: the DTM's resources, its commands, and the UI view model that translates.
            ResourceProvider.Default.AddTranslator(new ResXResourceTranslator("", typeof(DeviceModel).Assembly.GetType("CyraRel.HartDevice.Dtm.Resources.TextResources", true)));
            HartCommandExtensions.HartCommands = new HartCommand[] { new Command15(), new Command35() };
            HartCommandExtensions.SetReferenceToDtmUiVm(new DtmUiViewModel());

            Assert.Equal("Lower range 2 high", 35.GetTranlatatedTextForResponseCode(9));
            Assert.Equal("Device not in proper current mode", HartCommandExtensions.GetTranlatatedTextForResponseCode(15, 9));
            Assert.Equal("In_write_protect_mode", Universal.UpperRangeValueId.GetTranlatatedTextForResponseCode(7));
            Assert.Equal("Lower range 2 high", HartCommandExtensions.GetTranlatatedTextForResponseCode(Universal.LowerRangeValueId, 9));
            Assert.Equal("(Error_Code_99)", 35.GetTranlatatedTextForResponseCode(99));

            // The LCD display settings are written by command 132, so a refused setting gets that command's text.
            HartCommandExtensions.HartCommands = new[] { (HartCommand)typeof(Lcd).Assembly.CreateInstance("CyraRel.HartLcd.Dtm.Commands.Command132") };
            Assert.Equal("In_write_protect_mode", Lcd.LcdLocalControlId.GetTranlatatedTextForResponseCode(7));
        }
    }
}
