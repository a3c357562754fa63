/*
 * Request message with no payload of its own; the constructor only forwards its Guid to
 * RequestBase.
 */
using System;
using MmSoftware.DtmManager.DtmUiMessages;
using System.Runtime.Serialization;

namespace CyraRel.SharedLib.Dtm.Shared.DtmUiMessage
{
	[DataContract]
	public class GetLastAlarmsRequest : RequestBase
	{
		public GetLastAlarmsRequest(Guid invokeId) : base(invokeId)
		{

		}
	}
}
