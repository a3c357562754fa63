// Stand-in for the DTM framework (MmSoftware.DtmManager.DtmUiMessages): the channel between a user interface
// and its DTM. Requests go to the handler the user interface function connects; events come back through
// DtmSpecificEventOccured.
using System;
using System.Collections.Generic;
using Fdt;
using Fdt.Dtm;

namespace MmSoftware.DtmManager.DtmUiMessages
{
    public class DtmUiMessaging
    {
        public event DtmUiEventOccuredEventHandler DtmSpecificEventOccured;

        /// <summary>The DTM's user interface message handler; null while no DTM is connected.</summary>
        public Func<DtmRequestMessage, DtmResponseMessage> RequestHandler { get; set; }

        /// <summary>Hands each request to the DTM and the answers to <paramref name="callback"/>.</summary>
        public void SendRequestMessages(FdtList<DtmRequestMessage> requests, Action<IEnumerable<DtmResponseMessage>> callback)
        {
            var responses = new List<DtmResponseMessage>();
            if (this.RequestHandler != null)
            {
                foreach (DtmRequestMessage request in requests)
                {
                    DtmResponseMessage response = this.RequestHandler(request);
                    if (response != null)
                    {
                        response.InvokeId = request.InvokeId;
                        responses.Add(response);
                    }
                }
            }

            callback?.Invoke(responses);
        }

        /// <summary>Passes events of the DTM on to the subscribed pages.</summary>
        public void RaiseDtmSpecificEvent(FdtList<DtmEventMessage> eventMessages)
        {
            this.DtmSpecificEventOccured?.Invoke(eventMessages);
        }
    }
}
