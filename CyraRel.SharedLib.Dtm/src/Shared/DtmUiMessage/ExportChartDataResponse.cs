/*
 * Response message that adds a settable Status string, a Success flag defaulting to false, and an
 * IResourceProvider that is null until assigned.
 */
using Fdt.Dtm;
using MmSoftware.DtmManager.Globalization;
using System.Runtime.Serialization;

namespace CyraRel.SharedLib.Dtm.Shared.DtmUiMessage
{
	[DataContract]
	public class ExportChartDataResponse : DtmResponseMessage
	{
		public string Status
		{
			get; 
			set;
		}


		public IResourceProvider ParameterResourceProvider
		{
			get;
		    set;
		}


		public bool Success
		{
			get;
			set;
		}
	}
}
