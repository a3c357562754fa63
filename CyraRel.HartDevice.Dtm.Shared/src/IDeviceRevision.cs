using System;
namespace CyraRel.HartDevice.Dtm.Shared
{
    /// <summary>
    /// Device revision information and access of the static arrays
    /// </summary>
    public interface IDeviceRevision
    {
        /// <summary>
        /// Initializes the specified software revision.
        /// </summary>
        /// <param name="softwareRevision">The software revision.</param>
        /// <param name="hardwareRevision">The hardware revision.</param>
        /// <param name="manufacturerDeviceTypeCode">The manufacturer device type code.</param>
        /// <param name="cpuSoftwareRevision">The CPU software revision.</param>
        void Initialize(uint softwareRevision, uint hardwareRevision, uint manufacturerDeviceTypeCode, Revision cpuSoftwareRevision);

        /// <summary>
        /// Gets the ssmod flags enum array.
        /// </summary>
        /// <returns>Return the Type string array </returns>
        Type GetSSmodFlagsEnumArray();

        /// <summary>
        /// Gets the aib flags enum array.
        /// </summary>
        /// <returns>Return the Type string array </returns>
        Type GetAIBFlagsEnumArray();

        /// <summary>
        /// Gets the pb flags enum array.
        /// </summary>
        /// <returns>Return the Type string array </returns>
        Type GetPBFlagsEnumArray();

        /// <summary>
        /// Gets the sb flags enum array.
        /// </summary>
        /// <returns>Return the Type string array </returns>
        Type GetSBFlagsEnumArray();

        /// <summary>
        /// Gets the tb flags enum array.
        /// </summary>
        /// <returns>Return the Type string array </returns>
        Type GetTBFlagsEnumArray();

        /// <summary>
        /// Gets the block memory flags enum array.
        /// </summary>
        /// <returns>Return the Type string array </returns>
        Type GetBlockMemoryFlagsEnumArray();

        /// <summary>
        /// Gets the alarm config flags enum array.
        /// </summary>
        /// <returns>Return the Type string array </returns>
        Type GetAlarmConfigFlagsEnumArray();

        /// <summary>
        /// Gets the status flags by bit position.
        /// </summary>
        /// <param name="bytePosition">The byte position.</param>
        /// <param name="bitPosition">The bit position.</param>
        /// <returns>Return a flag as string</returns>
        string GetStatusFlag(int bytePosition, int bitPosition);

        /// <summary>
        /// Gets the Log Print Revision Name.
        /// </summary>
        /// <returns>Return the revision name as string</returns>
        string GetRevisionName();

        /// <summary>
        /// Flag set alongside Initialize; its meaning lies with the implementation.
        /// </summary>
        bool IsBitInversion
        {
            get; set;
        }
    }
}
