// Stand-in for the DTM framework (MmSoftware.DtmManager.DtmUiMessages): names one parameter a page asks for.
namespace MmSoftware.DtmManager.DtmUiMessages
{
    public class ParameterLookingInfo
    {
        public ParameterLookingInfo(string parameterId)
        {
            this.ParameterId = parameterId;
        }

        public string ParameterId { get; }
    }
}
