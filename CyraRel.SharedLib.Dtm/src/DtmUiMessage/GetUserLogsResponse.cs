/*
 * Response message whose NewRecords list of ParamChangeLog starts empty rather than null until it
 * is replaced.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Fdt.Dtm;

namespace CyraRel.SharedLib.Dtm.DtmUiMessage
{
	[DataContract]
	public class GetUserLogsResponse : DtmResponseMessage
	{
		public List<ParamChangeLog> NewRecords { get; set; } = new List<ParamChangeLog>();
	}
}
