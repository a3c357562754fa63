// Stand-in for the DTM framework (MmSoftware.DtmManager.FdtIntegration): connects the DTM's user interface functions
// with their classes and message handlers. Opening a function creates its class by name (it lives in a user
// interface assembly the DTM does not reference) and hands it the messaging of the function id and the active device
// type's name; closing it releases it. Requests of an open user interface go to the function's handler, and events
// of the DTM go to every open user interface.
using System;
using System.Collections.Generic;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.Gui;
using MmSoftware.DtmManager.ParameterExposure;

namespace MmSoftware.DtmManager.FdtIntegration
{
    public abstract class UserInterfaceAdapterBase
    {
        private readonly Dictionary<int, string> uiFunctionTypeNames = new Dictionary<int, string>();
        private readonly Dictionary<int, UiMessageHandlerBase> messageHandlers = new Dictionary<int, UiMessageHandlerBase>();
        private readonly List<DtmUiMessaging> openMessagings = new List<DtmUiMessaging>();

        protected UserInterfaceAdapterBase(DeviceModelBase deviceModel)
        {
            this.DeviceModel = deviceModel;
        }

        public DeviceModelBase DeviceModel { get; }

        /// <summary>The ids of the functions whose user interface has been opened.</summary>
        protected ICollection<int> ExecutedUiFunctions { get; } = new HashSet<int>();

        public abstract bool HasUiFunctionExecuted(int functionId);

        /// <summary>Opens the user interface of the function: creates its class, connects it and returns it.</summary>
        public object ExecuteUiFunction(int functionId)
        {
            var uiFunction = (UiFunctionBase)Activator.CreateInstance(Type.GetType(this.uiFunctionTypeNames[functionId], true));
            DtmUiMessaging messaging = this.CreateUiMessaging(functionId);
            DtmRuntimeInformation runtime = this.DeviceModel.DtmComponent.RuntimeInformation;
            uiFunction.DtmUiMessaging = messaging;
            uiFunction.DeviceName = runtime.GetDeviceType(runtime.ActiveDeviceType).Identity.Name;
            uiFunction.Closed = () =>
            {
                this.ExecutedUiFunctions.Remove(functionId);
                lock (this.openMessagings)
                {
                    this.openMessagings.Remove(messaging);
                }
            };
            this.ExecutedUiFunctions.Add(functionId);
            return uiFunction;
        }

        /// <summary>A channel that carries the requests of the function's user interface to its handler.</summary>
        public DtmUiMessaging CreateUiMessaging(int functionId)
        {
            this.messageHandlers.TryGetValue(functionId, out UiMessageHandlerBase handler);
            var messaging = new DtmUiMessaging { RequestHandler = handler == null ? (Func<DtmRequestMessage, DtmResponseMessage>)null : handler.HandleRequest };
            lock (this.openMessagings)
            {
                this.openMessagings.Add(messaging);
            }

            return messaging;
        }

        internal void RaiseEvent(DtmEventMessage eventMessage)
        {
            lock (this.openMessagings)
            {
                this.openMessagings.ForEach(m => m.RaiseDtmSpecificEvent(new FdtList<DtmEventMessage> { eventMessage }));
            }
        }

        /// <summary>Binds the function to its user interface class (assembly-qualified name) and request handler.</summary>
        protected void BindUiFunction(int functionId, string uiFunctionTypeName, UiMessageHandlerBase messageHandler)
        {
            this.uiFunctionTypeNames[functionId] = uiFunctionTypeName;
            if (messageHandler != null)
            {
                this.messageHandlers[functionId] = messageHandler;
            }
        }
    }
}
