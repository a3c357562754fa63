/*
 * Request message that passes its Guid to RequestBase and carries a FileName string, which is null
 * until set.
 */
using System;
using System.Runtime.Serialization;
using MmSoftware.DtmManager.DtmUiMessages;

namespace CyraRel.SharedLib.Dtm.Shared.DtmUiMessage
{
	[DataContract]
	public class ExportUserChangesRequest : RequestBase
	{
		public ExportUserChangesRequest(Guid invokeId) : base(invokeId)
		{

		}


		public string FileName
		{
			get;
			set;
		}

	}
}
