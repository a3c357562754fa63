// Stand-in for the DTM framework (MmSoftware.DtmManager.Communication): a communication job reads this parameter
// from the device.
namespace MmSoftware.DtmManager.Communication
{
    public class ParameterReadRequest
    {
        public string ParameterId { get; set; }
    }
}
