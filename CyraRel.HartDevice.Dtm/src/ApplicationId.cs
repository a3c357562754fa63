namespace CyraRel.HartDevice.Dtm
{
    /// <summary>
    /// The kinds of application the DTM's user interface functions serve, as the frame groups them.
    /// </summary>
    public enum ApplicationId
    {
        HartOfflineParameter,
        HartOnlineParameter
    }
}
