// Stand-in for the DTM framework (MmSoftware.DtmManager.ParameterExposure): where a page reads its parameter
// values from: the offline dataset, or the device (online dataset, refreshed from the device or its data stream).
// Spellings of one meaning are aliases of one member.
namespace MmSoftware.DtmManager.ParameterExposure
{
    public enum DataSource
    {
        /// <summary>The offline dataset.</summary>
        Offline,
        OFFLINE_DATA = Offline,
        OfflineData = Offline,
        FromMemory = Offline,
        Database = Offline,
        DeviceModel = Offline,

        /// <summary>The online dataset as it is held, without asking the device.</summary>
        OnlineDevice,
        DataModel = OnlineDevice,
        Instance = OnlineDevice,

        /// <summary>The device, read anew: its current values.</summary>
        Device,
        OfflineDevice = Device,
        Cache = Device,
        DtmItem = Device,

        DataStream
    }
}
