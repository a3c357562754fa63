namespace CyraRel.HartDevice.Dtm.Communication.SpecificOperations
{
    using CyraRel.HartDevice.Dtm.Shared;

    /// <summary>
    /// Reads values where they sit in HART response data.
    /// </summary>
    internal static class ByteArrayExtensions
    {
        /// <summary>
        /// The big-endian float at the offset: Conversion.GetFloat in the call shape of the linearisation readers.
        /// </summary>
        public static float GetFloat(this byte[] data, int offset)
        {
            return Conversion.GetFloat(data, offset);
        }
    }
}
