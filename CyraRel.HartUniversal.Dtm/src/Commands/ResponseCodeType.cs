/*
 * Classifies response codes by kind, from SUCCESS at 0 through the warning and error groups up to
 * Error at 7.
 */
using MmSoftware.DtmManager.Communication.Hart;

namespace CyraRel.HartUniversal.Dtm.Commands
{
    public enum ResponseCodeType{

        SUCCESS = 0,
        MISC_WARNING = 1,
        DATA_ENTRY_WARNING = 2,
        DATA_ENTRY_ERROR = 3,
        MODE_ERROR = 4,
        PROCESS_ERROR = 5,
        MISC_ERROR = 6,
        Error = 7
    }
}
