/*
 * Request message with no fields of its own; the constructor simply passes its Guid to
 * RequestBase.
 */
using System;
using System.Runtime.Serialization;
using MmSoftware.DtmManager.DtmUiMessages;

namespace CyraRel.SharedLib.Dtm.DtmUiMessage
{
	[DataContract]
	public class SavePreferencesRequest : RequestBase
	{
		public SavePreferencesRequest(Guid invokeId) : base(invokeId)
		{

		}
	}
}
