/*
 * Response message whose ChartData list of MeasureModel is marked DataMember, so data contract
 * serialization includes it.
 */
using System.Collections.Generic;
using Fdt.Dtm;
using System.Runtime.Serialization;

namespace CyraRel.SharedLib.Dtm.Shared.DtmUiMessage
{
	[DataContract]
	public class GetChartDataResponse : DtmResponseMessage
	{
		[DataMember]
		public List<MeasureModel> ChartData
		{
			get; set;
		}
	}
}
