/*
 * Response message that adds one settable IResourceProvider, ParameterResourceProvider, which
 * stays null unless it is assigned.
 */
using System.Runtime.Serialization;
using Fdt.Dtm;
using MmSoftware.DtmManager.Globalization;

namespace CyraRel.SharedLib.Dtm.DtmUiMessage
{
	[DataContract]
	public class InitDeviceModelResourceResponse : DtmResponseMessage
	{
		public IResourceProvider ParameterResourceProvider { get; set; }
	}
}
