/*
 * Request message that carries no fields of its own; its constructor passes the given Guid to
 * RequestBase.
 */
using System;
using MmSoftware.DtmManager.DtmUiMessages;
using System.Runtime.Serialization;

namespace CyraRel.SharedLib.Dtm.Shared.DtmUiMessage
{
	[DataContract]
	public class SetEmptyChartDataRequest : RequestBase
	{
		public SetEmptyChartDataRequest(Guid invokeId) : base(invokeId)
		{

		}
	}
}
