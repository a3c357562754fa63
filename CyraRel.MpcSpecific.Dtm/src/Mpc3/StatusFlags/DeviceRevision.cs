/*
 * Chooses which status-flag enum types apply to an MPC3 device, based on the revision numbers
 * passed to Initialize. Two private predicates test the device type code together with the
 * hardware and software revision. The getters return the matching type, or null for the flag
 * groups this class has no type for. Initialize has to run first, because until then the numeric
 * fields are zero and the fallback types are picked.
 */
using System;
using CyraRel.HartDevice.Dtm.Shared;

namespace CyraRel.MpcSpecific.Dtm.Mpc3.StatusFlags
{
    public class DeviceRevision : IDeviceRevision
    {
        private Revision CpuSoftwareRevision;
        private uint SoftwareRevision;
        private uint HardwareRevision;
        private uint ManufacturerDeviceTypeCode;

        private bool Mpc3rev6soft11 => ManufacturerDeviceTypeCode == 125 
                                    && HardwareRevision == 6 
                                    && SoftwareRevision >= 11;

        private bool Mpc3rev7 => ManufacturerDeviceTypeCode == 125
                                 && HardwareRevision >= 7
                                 && SoftwareRevision >= 16;

        /// <summary>
        /// Starts as true, and no method of this class changes it.
        /// </summary>
        public bool IsBitInversion { get; set; } = true;

        private string _revName = "";

        public Type GetSSmodFlagsEnumArray()
        {
            if (Mpc3rev7)
            {
                // _revName changes only as a side effect of this method, so GetRevisionName
                // returns its initial value until GetSSmodFlagsEnumArray has run.
                _revName = "Rev7";
                return typeof(Mpc3.StatusFlags.SSModFlagsRev7);
            }
            _revName = "Rev6";
            return typeof(Mpc3.StatusFlags.SSModFlags);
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
            // Rev7 is tested first. For example, type code 125 with hardware 6 and software 12
            // gives the v6 type. Hardware 7 with software 15 matches neither predicate and falls
            // back to AlarmConfigFlagsMpc3.
            if (Mpc3rev7)
            {
                return typeof(Mpc3.StatusFlags.AlarmConfigFlagsMpc3_v7);
            }

            if (Mpc3rev6soft11)
            {
                return typeof(Mpc3.StatusFlags.AlarmConfigFlagsMpc3_v6);
            }
            return typeof(Mpc3.StatusFlags.AlarmConfigFlagsMpc3);
        }

        /// <summary>
        /// Throws NotSupportedException for every position.
        /// </summary>
        public string GetStatusFlag(int bytePosition, int bitPosition)
        {
            throw new System.NotSupportedException();
        }
    }
}
