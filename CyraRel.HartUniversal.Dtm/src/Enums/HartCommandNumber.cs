/*
 * HART command numbers the SIL temperature test sends, named by what the test uses them for.
 */
namespace CyraRel.HartUniversal.Dtm.Enums
{
    public enum HartCommandNumber : byte
    {
        /// <summary>
        /// Read Dynamic Variables and Loop Current (Command3); the test reads its temperatures from
        /// the secondary, third and fourth variables of the reply.
        /// </summary>
        HART_get_temp_ref = 3,

        /// <summary>
        /// Write Fixed Current Value (Command40), sent with 4 mA.
        /// </summary>
        HART_set_4ma = 40
    }
}
