/*
 * Request message that forwards its Guid to RequestBase and carries a FileName string, which is
 * null until set.
 */
using System;
using MmSoftware.DtmManager.DtmUiMessages;
using System.Runtime.Serialization;

namespace CyraRel.SharedLib.Dtm.Shared.DtmUiMessage
{
	[DataContract]
	public class ExportChartDataRequest : RequestBase
	{
		public ExportChartDataRequest(Guid invokeId) : base(invokeId)
		{

		}


		public string FileName
		{
			get;
			set;
		}


	}
}
