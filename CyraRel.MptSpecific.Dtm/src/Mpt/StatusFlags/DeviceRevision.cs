/*
 * Classifies a device from the identity values passed to Initialize and picks the status-flag enum
 * type that matches it. Initialize has to run first, because the IsMpt checks read only
 * ManufacturerDeviceTypeCode and HardwareRevision, which stay zero until then.
 */
using System;
using CyraRel.HartDevice.Dtm.Shared;

namespace CyraRel.MptSpecific.Dtm.Mpt.StatusFlags
{
	public class DeviceRevision : IDeviceRevision
	{
		private string _revName = "";

		private Revision CpuSoftwareRevision;
		private uint SoftwareRevision;
		private uint HardwareRevision;
		private uint ManufacturerDeviceTypeCode;

		public DeviceRevision()
		{

		}

		/// <summary>
		/// The checks run in order and the first match wins. With code 0x7A and hardware revision 2
		/// to 9, no check holds, so the generic SSModFlags type is returned. Code 0x74 with
		/// revision 3 gives SSModFlagsMPT10.
		/// </summary>
		public Type GetSSmodFlagsEnumArray()
		{
			_revName = "";

			if (IsMpt2() || IsMpt3())
			{
				return typeof(SSModFlagsMPT3);
			}
			else if (IsMpt5())
			{
				return typeof(SSModFlagsMPT5);
			}
			else if (IsMpt7())
			{
				return typeof(SSModFlagsMPT8);
			}
			else if (IsMpt9_10() || IsMpt9_10_Sil())
			{
				return typeof(SSModFlagsMPT10);
			}

			return typeof(SSModFlags);
		}

		public string GetRevisionName()
		{
			return _revName;
		}

		public void Initialize(uint softwareRevision, uint hardwareRevision, uint manufacturerDeviceTypeCode, Revision cpuSoftwareRevision)
		{
			SoftwareRevision = softwareRevision;
			HardwareRevision = hardwareRevision;
			ManufacturerDeviceTypeCode = manufacturerDeviceTypeCode;
			CpuSoftwareRevision = cpuSoftwareRevision;

		}

		public bool IsMpt2()
		{
			// Hardware revisions 0 and 1 under code 0x7A count as this variant. Revisions are
			// unsigned, so there is no negative case.
			return (ManufacturerDeviceTypeCode == 0x7A) && (HardwareRevision < 2) ? true : false;
		}

		public bool IsMpt3()
		{
			return ManufacturerDeviceTypeCode == 0x79;
		}

		public bool IsMpt5()
		{
			// The range is half-open: revision 10 matches here, while 21 falls through to IsMpt7.
			return (ManufacturerDeviceTypeCode == 0x7A) && (HardwareRevision >= 10) && (HardwareRevision < 21);
		}

		public bool IsMpt7()
		{
			return (ManufacturerDeviceTypeCode == 0x7A) && (HardwareRevision >= 21);
		}

		public bool IsMpt9_10()
		{
			return (ManufacturerDeviceTypeCode == 0x74) && (HardwareRevision >= 1);
		}

		public bool IsMpt9_10_Sil()
		{
			return (ManufacturerDeviceTypeCode == 0x75) && (HardwareRevision >= 1);
		}

		public bool IsBitInversion { get; set; }

		public Type GetAIBFlagsEnumArray()
		{
			return null;
		}

		public Type GetPBFlagsEnumArray()
		{
			return null;
		}

		public Type GetSBFlagsEnumArray()
		{
			return null;
		}

		public Type GetTBFlagsEnumArray()
		{
			return null;
		}

		public Type GetBlockMemoryFlagsEnumArray()
		{
			return null;
		}

		public Type GetAlarmConfigFlagsEnumArray()
		{
			return null;
		}

		public string GetStatusFlag(int bytePosition, int bitPosition)
		{
			throw new NotImplementedException();
		}
	}
}
