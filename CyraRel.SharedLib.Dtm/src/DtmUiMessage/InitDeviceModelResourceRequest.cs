/*
 * Request message with no payload of its own; its constructor only forwards the Guid to
 * RequestBase.
 */
using System;
using System.Runtime.Serialization;
using MmSoftware.DtmManager.DtmUiMessages;

namespace CyraRel.SharedLib.Dtm.DtmUiMessage
{
	[DataContract]
	public class InitDeviceModelResourceRequest : RequestBase
	{
		public InitDeviceModelResourceRequest(Guid invokeId) : base(invokeId)
		{

		}
	}
}
