/*
 * Request message with no fields of its own; the constructor just passes its Guid to RequestBase.
 */
using System;
using System.Runtime.Serialization;
using MmSoftware.DtmManager.DtmUiMessages;

namespace CyraRel.SharedLib.Dtm.DtmUiMessage
{
	[DataContract]
	public class LoadPreferencesRequest : RequestBase
	{
		public LoadPreferencesRequest(Guid invokeId) : base(invokeId)
		{

		}
	}
}
