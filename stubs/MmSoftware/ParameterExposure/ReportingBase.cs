// Stand-in for the DTM framework (MmSoftware.DtmManager.ParameterExposure): base of the DTM part that writes the
// report the frame asks for: the device type, then each offline parameter with its label, value and unit.
using System.Globalization;
using System.Text;
using Fdt;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
using MmSoftware.DtmManager.FdtIntegration;
using MmSoftware.DtmManager.Parameter.Interfaces.Base;
using MmSoftware.DtmManager.Parameter.Types;

namespace MmSoftware.DtmManager.ParameterExposure
{
    public abstract class ReportingBase
    {
        private readonly DtmOperationExecutionType executionType;

        protected ReportingBase(DeviceModelBase deviceModel, DtmOperationExecutionType executionType)
        {
            this.DeviceModel = deviceModel;
            this.executionType = executionType;
        }

        public DeviceModelBase DeviceModel { get; }

        /// <summary>The frame asks for the report.</summary>
        public string GetReport()
        {
            var operation = new ManualDtmOperation<string>();
            this.DeviceModel.DtmComponent.DtmOperation.Run(this.executionType, operation, () => this.GetReport(operation, new DtmOperationCancellationToken(), null));
            return operation.Result;
        }

        protected virtual void GetReport(ManualDtmOperation<string> operation, DtmOperationCancellationToken cancellationToken, ProgressCallback progress)
        {
            var runtimeInformation = this.DeviceModel.DtmComponent.RuntimeInformation;
            var report = new StringBuilder();
            report.AppendLine("Device type: " + runtimeInformation.GetDeviceType(runtimeInformation.ActiveDeviceType).Identity.Name);
            report.AppendLine("Tag: " + runtimeInformation.DtmSystemTag);
            foreach (IParameter parameter in this.DeviceModel.OfflineDataset.ParameterAccess.AllParameters)
            {
                var properties = parameter as IBaseProperties;
                report.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0}: {1} {2}",
                                                this.DeviceModel.ResourceProvider.TranslateToken(properties?.Label),
                                                parameter is EnumerationTypeParameter enumeration && enumeration.SelectedEntry != null
                                                    ? this.DeviceModel.ResourceProvider.TranslateToken(enumeration.SelectedEntry.Caption)
                                                    : parameter.GetProperty((ushort)PropertyNames.VALUE),
                                                this.DeviceModel.ResourceProvider.TranslateToken(properties?.Unit)).TrimEnd());
            }

            operation.SetResult(report.ToString());
        }
    }
}
