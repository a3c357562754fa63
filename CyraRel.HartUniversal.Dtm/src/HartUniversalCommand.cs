/*
 * Universal HART command numbers that pages send by number through an execute-command request.
 */
namespace CyraRel.HartUniversal.Dtm
{
    public enum HartUniversalCommand : byte
    {
        /// <summary>
        /// Read Additional Device Status (Command48): the device-specific status bytes the status
        /// page shows.
        /// </summary>
        ReadOutputDevicesStatus = 48
    }
}
