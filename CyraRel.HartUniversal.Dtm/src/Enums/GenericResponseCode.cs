/*
 * Response codes that mean the same for every HART command.
 */
namespace CyraRel.HartUniversal.Dtm.Enums
{
    public enum GenericResponseCode
    {
        /// <summary>
        /// No command-specific errors.
        /// </summary>
        Success = 0
    }
}
