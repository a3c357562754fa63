// Stand-in for the DTM framework (MmSoftware.DtmManager.DtmUiMessages): handler of the events a DTM sends to
// its user interface.
using Fdt;
using Fdt.Dtm;

namespace MmSoftware.DtmManager.DtmUiMessages
{
    public delegate void DtmUiEventOccuredEventHandler(FdtList<DtmEventMessage> eventMessages);
}
