/*
 * Implements IDeviceRevision for this device by mapping status byte and bit positions to flag
 * names and by naming the revision after the CPU software revision. Initialize stores the revision
 * values and builds the name, so GetRevisionName returns an empty string until Initialize has run.
 * The flag-type getters return DiagStatusFlags and MspSpecificOutputConfig for two categories and
 * null for the others.
 */
using System;
using MmSoftware.DtmManager.Globalization;
using CyraRel.HartDevice.Dtm.Shared;

namespace CyraRel.MspSpecific.Dtm.Msp.Flags
{
    public class DeviceRevision : IDeviceRevision
    {
        private Revision CpuSoftwareRevision;
        private uint SoftwareRevision;
        private uint HardwareRevision;
        private uint ManufacturerDeviceTypeCode;

        public bool IsBitInversion { get; set; } = true;

        public Type GetSSmodFlagsEnumArray()
        {
            return typeof(DiagStatusFlags);
        }
        
        public string GetRevisionName()
        {
            return _revName;
        }
        private string _revName = "";
        /// <summary>
        /// Stores all four revision values, but only cpuSoftwareRevision feeds the name, as "v"
        /// followed by its ToString text.
        /// </summary>
        public void Initialize(uint softwareRevision, uint hardwareRevision, uint manufacturerDeviceTypeCode, Revision cpuSoftwareRevision)
        {
            SoftwareRevision = softwareRevision;
            HardwareRevision = hardwareRevision;
            ManufacturerDeviceTypeCode = manufacturerDeviceTypeCode;
            CpuSoftwareRevision = cpuSoftwareRevision;
            _revName = "v" + cpuSoftwareRevision.ToString();
        }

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
            return typeof(MspSpecificOutputConfig);
        }

        public string GetStatusFlag(int bytePosition, int bitPosition)
        {
            // Status bytes are read in pairs, and for the even byte of each listed pair the bit is
            // shifted 8 higher, so both bytes map onto one 16-bit flag enum. For example, byte 2
            // bit 3 gives 1<<11 = 2048 and byte 3 bit 3 gives 1<<3 = 8, and both are looked up in
            // WdtStatusFlags.
            bitPosition = (bytePosition == 0 || bytePosition == 2 || bytePosition == 4 || bytePosition == 14 || bytePosition == 16 || bytePosition == 18 || bytePosition == 20 || bytePosition == 22 ) ? 1 << (8 + bitPosition) : 1 << bitPosition;
            // Byte 8 is unpaired and not shifted. Bytes 14–15 and 16–17 both resolve through
            // PtStatusFlags, and unlisted bytes such as 6, 7, 9–13 or anything above 23 yield
            // null.
            switch (bytePosition)
            {
                case 0:
                case 1:
                    return VerifyAndGetFlag(typeof(StartupStatusFlags), bitPosition);
                case 2:
                case 3:
                    return VerifyAndGetFlag(typeof(WdtStatusFlags), bitPosition);
                case 4:
                case 5:
                    return VerifyAndGetFlag(typeof(CommBusStatusFlags), bitPosition);
                case 8:
                    return VerifyAndGetFlag(typeof(StandardizedStatus0), bitPosition);
                case 14:
                case 15:
                    return VerifyAndGetFlag(typeof(PtStatusFlags), bitPosition);
                case 16:
                case 17:
                    return VerifyAndGetFlag(typeof(PtStatusFlags), bitPosition);
                case 18:
                case 19:
                    return VerifyAndGetFlag(typeof(NvmStatusFlags), bitPosition);
                case 20:
                case 21:
                    return VerifyAndGetFlag(typeof(DiagStatusFlags), bitPosition);
                case 22:
                case 23:
                    return VerifyAndGetFlag(typeof(OtherStatusFlags), bitPosition);
                default:
                    return null;
            }
        }
        private string VerifyAndGetFlag(Type EnumArray, int bitPosition)
        {
            if (EnumArray != null)
            {
                // Enum.GetName returns null when no enum member has this mask value, so an unknown
                // bit comes back as null just as an unknown byte does.
                return Enum.GetName(EnumArray, bitPosition);
            }
            else
            {
                return null;
            }
        }
    }
}
