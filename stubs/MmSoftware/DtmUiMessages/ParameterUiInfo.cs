// Stand-in for the DTM framework (MmSoftware.DtmManager.DtmUiMessages): the value and unit of one parameter as
// the DTM hands it to a page.
namespace MmSoftware.DtmManager.DtmUiMessages
{
    public class ParameterUiInfo
    {
        public object Value { get; set; }

        public string Unit { get; set; }
    }
}
