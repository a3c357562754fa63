// Stand-in for the DTM framework (MmSoftware.DtmManager.ParameterExposure): base of a handler that answers the
// requests of one of the DTM's user interfaces.
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Fdt.Dtm;
using MmSoftware.DtmManager.DtmUiMessages;
using MmSoftware.DtmManager.FdtIntegration;
using MmSoftware.DtmManager.Parameter.Interfaces.Base;
using MmSoftware.DtmManager.Parameter.Types;

namespace MmSoftware.DtmManager.ParameterExposure
{
    public abstract class UiMessageHandlerBase
    {
        protected UiMessageHandlerBase(DeviceModelBase deviceModel)
        {
            this.DeviceModel = deviceModel;
        }

        public DeviceModelBase DeviceModel { get; }

        /// <summary>The answer to the request; null when the handler has none.</summary>
        public DtmResponseMessage HandleRequest(DtmRequestMessage request)
        {
            return this.ProcessRequest(request, null);
        }

        /// <summary>The parameter's value, its translated label and unit, its editability and its enumeration entries
        /// with their translated captions.</summary>
        protected ParameterUiInfo UiInfo(IParameter parameter)
        {
            return new ParameterUiInfo
            {
                Value = parameter.GetProperty((ushort)PropertyNames.VALUE),
                Label = this.DeviceModel.ResourceProvider.TranslateToken((parameter as IBaseProperties)?.Label),
                Unit = this.DeviceModel.ResourceProvider.TranslateToken((parameter as IBaseProperties)?.Unit),
                IsEditable = ((IBaseProperties)parameter).IsEditable,
                Entries = (parameter as EnumerationTypeParameter)?.Entries
                    .Select(e => new KeyValuePair<int, string>(e.Value, this.DeviceModel.ResourceProvider.TranslateToken(e.Caption))).ToList()
            };
        }

        protected abstract DtmResponseMessage ProcessRequest(DtmRequestMessage request, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback);
    }
}
