// Stand-in for the DTM framework (MmSoftware.DtmManager.ParameterExposure): where a page reads its parameter
// values from: the offline dataset, or the device (online dataset, refreshed from the device or its data stream).
namespace MmSoftware.DtmManager.ParameterExposure
{
    public enum DataSource
    {
        Offline,
        OnlineDevice,
        Device,
        DataStream
    }
}
