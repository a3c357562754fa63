/*
 * Response message that adds no members beyond those DtmResponseMessage already defines.
 */
using System.Runtime.Serialization;
using Fdt.Dtm;

namespace CyraRel.SharedLib.Dtm.DtmUiMessage
{
	[DataContract]
	public class LoadPreferencesResponse : DtmResponseMessage
	{
	}
}
