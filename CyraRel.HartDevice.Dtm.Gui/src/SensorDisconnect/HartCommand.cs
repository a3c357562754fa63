/*
 * Command numbers of the sensor disconnect test. The namespace is imported only by that test, so
 * this enum does not hide the framework's HartCommand class anywhere else.
 */
namespace CyraRel.HartDevice.Dtm.Shared.SensorDisconnect
{
    public enum HartCommand : byte
    {
        /// <summary>
        /// Transducer sensor modes (Command145): input range, sensor connection and CJC type.
        /// </summary>
        default_Command145_TranduserSensorModes = 145,

        /// <summary>
        /// Master mode current read; the reply holds the loop current as a float at offset 2.
        /// </summary>
        MasterModeCmd237ReadMasterModeCurrent = 237
    }
}
