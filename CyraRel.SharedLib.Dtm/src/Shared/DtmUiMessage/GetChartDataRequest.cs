/*
 * Request message with no payload; its constructor just forwards the Guid to RequestBase.
 */
using System;
using MmSoftware.DtmManager.DtmUiMessages;
using System.Runtime.Serialization;

namespace CyraRel.SharedLib.Dtm.Shared.DtmUiMessage
{
	[DataContract]
	public class GetChartDataRequest : RequestBase
	{
		public GetChartDataRequest(Guid invokeId) : base(invokeId)
		{

		}
	}
}
