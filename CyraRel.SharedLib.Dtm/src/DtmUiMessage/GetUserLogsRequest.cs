/*
 * Request message whose constructor hands the given Guid to RequestBase and adds one settable
 * integer, CurrentNumberOfRecords.
 */
using System;
using MmSoftware.DtmManager.DtmUiMessages;
using System.Runtime.Serialization;


namespace CyraRel.SharedLib.Dtm.DtmUiMessage
{
	[DataContract]
	public class GetUserLogsRequest : RequestBase
	{
		public GetUserLogsRequest(Guid invokeId) : base(invokeId)
		{

		}

		public int CurrentNumberOfRecords { get; set; }
	}
}
