/*
 * Chooses the status-flag enum types for an MPC5 device from the revisions stored by Initialize.
 * Public predicates classify the device, mostly by comparing the CPU software revision with the
 * Revision constants. Each getter runs an ordered chain of these predicates, returns the type of
 * the first match and otherwise falls back to a base type. The revision ranges overlap, so the
 * order of the checks decides the result. GetSSmodFlagsEnumArray also sets the revision name and
 * may switch IsBitInversion on, so it must run before either of those is read.
 */
using CyraRel.HartDevice.Dtm.Shared;

namespace CyraRel.MpcSpecific.Dtm.Mpc5.StatusFlags
{
    public class DeviceRevision : IDeviceRevision
    {
        /// <summary>
        /// Auto-property that starts as false. Only the fallback branch of GetSSmodFlagsEnumArray
        /// sets it, always to true, and nothing in this class resets it.
        /// </summary>
        public bool IsBitInversion
        {
            get;
            set;
        }
        private Revision CpuSoftwareRevision;
        private uint SoftwareRevision;
        private uint HardwareRevision;
        private uint ManufacturerDeviceTypeCode;
        /// <summary>
        /// Stores the four values that every predicate below reads, so it must be called before any
        /// getter.
        /// </summary>
        public void Initialize(uint softwareRevision, uint hardwareRevision, uint manufacturerDeviceTypeCode,
            Revision cpuSoftwareRevision)
        {
            SoftwareRevision = softwareRevision;
            HardwareRevision = hardwareRevision;
            ManufacturerDeviceTypeCode = manufacturerDeviceTypeCode;
            CpuSoftwareRevision = cpuSoftwareRevision;
        }

        /// <summary>
        /// ≥2.0 and &lt;3.0
        /// </summary>
        public bool IsMpc5Sil()
        {
            return
            (
                (CpuSoftwareRevision >= Constants.Revision20)
                && (CpuSoftwareRevision < Constants.Revision30)
            );
        }

        public bool IsMpc5Sil20()
        {
            return CpuSoftwareRevision.Equals(Constants.Revision20);
        }

        public bool IsMpc5Sil21()
        {
            return CpuSoftwareRevision.Equals(Constants.Revision21);
        }

        public bool IsMpc5Sil22()
        {
            return CpuSoftwareRevision.Equals(Constants.Revision22);
        }

        public bool IsMpc5Sil22OrNewer()
        {
            return
            (CpuSoftwareRevision >= Constants.Revision22)
            &&
            (CpuSoftwareRevision < Constants.Revision30);
        }

        public bool IsMpc5Sil21OrNewer()
        {
            return
            (
                (CpuSoftwareRevision >= Constants.Revision21)
                && (CpuSoftwareRevision < Constants.Revision30)
            )
            || (IsMpc5Sil22OrNewer());
        }

        /// <summary>
        /// This is the only predicate that ignores the CPU revision. It needs software revision 3
        /// or higher with hardware revision exactly 3, so software 4 on hardware 3 matches while
        /// software 3 on hardware 4 does not.
        /// </summary>
        public bool IsMpc5Rev3()
        {
            return ((SoftwareRevision >= 3) && (HardwareRevision == 3));
        }

        public bool IsMpc5Rev37OrNewer()
        {
            return (CpuSoftwareRevision >= Constants.Revision37) || (IsMpc5Rev38OrNewer());
        }

        public bool IsMpc5Rev38OrNewer()
        {
            return CpuSoftwareRevision >= Constants.Revision38;
        }

        public bool IsMpc5Rev19()
        {
            return CpuSoftwareRevision.Equals(Constants.Revision19);
        }

        /// <summary>
        /// Checks whether the stored CPU software revision lies between Revision15 inclusive and
        /// Revision20 exclusive, using CompareTo.
        /// </summary>
        public bool IsMpc5DeviceWithNewLCD(Revision revision)
        {
            var revisionFrom = Constants.Revision15;
            var revisionTo = Constants.Revision20;

            return
            (
                (CpuSoftwareRevision.CompareTo(revisionFrom) >= 0)
                && (CpuSoftwareRevision.CompareTo(revisionTo) < 0)
            );
        }

        private string _revName = "";

        public string GetRevisionName()
        {
            return _revName;
        }

        public System.Type GetSSmodFlagsEnumArray()
        {
            // The revision name becomes the CPU software revision text on every call, before any
            // branch returns.
            _revName = CpuSoftwareRevision.ToString();

            // The exact-match checks for Revision22 and Revision21 run before the broader
            // IsMpc5Sil. A revision equal to Revision21 therefore gets SSModFlagsSil21, while any
            // other revision in the SIL range that equals neither gets SSModFlagsSil.
            if (IsMpc5Sil22())
            {
                return typeof(Mpc5.StatusFlags.SSModFlagsSil22);
            }

            if (IsMpc5Sil21())
            {
                return typeof(Mpc5.StatusFlags.SSModFlagsSil21);
            }

            if (IsMpc5Sil())
            {
                return typeof(Mpc5.StatusFlags.SSModFlagsSil);
            }

            if (IsMpc5Rev38OrNewer())
            {
                return typeof(Mpc5.StatusFlags.SSModFlagsRev38);
            }

            if (IsMpc5Rev3())
            {
                return typeof(Mpc5.StatusFlags.SSModFlagsRev3);
            }

            IsBitInversion = true;
            return typeof(Mpc5.StatusFlags.SSModFlags);
        }

        public System.Type GetAIBFlagsEnumArray()
        {
            // Rev3 devices and SIL revisions from Revision21 up get the full AIB type, and every
            // other device gets the Null variant.
            if (IsMpc5Rev3() || IsMpc5Sil21OrNewer())
            {
                return typeof(Mpc5.StatusFlags.AIBDiagnosticsFlags);
            }

            return typeof(Mpc5.StatusFlags.AIBDiagnosticsFlagsNull);
        }

        public System.Type GetPBFlagsEnumArray()
        {
            if (IsMpc5Sil() && IsMpc5Sil21OrNewer())
            {
                return typeof(Mpc5.StatusFlags.PBDiagnosticsFlagsSil21);
            }

            if (IsMpc5Sil())
            {
                return typeof(Mpc5.StatusFlags.PBDiagnosticsFlagsSil);
            }

            if (IsMpc5Rev3())
            {
                return typeof(Mpc5.StatusFlags.PBDiagnosticsFlagsRev3);
            }

            return typeof(Mpc5.StatusFlags.PBDiagnosticsFlags);
        }

        public System.Type GetSBFlagsEnumArray()
        {
            if (IsMpc5Sil() && IsMpc5Sil21OrNewer())
            {
                return typeof(Mpc5.StatusFlags.SBDiagnosticsFlagsSil21);
            }

            // Only a revision exactly equal to Revision20 takes the SIL type here. The Rev37 check
            // runs before Rev3, so a device that passes both gets SBDiagnosticsFlagsRev37.
            if (IsMpc5Sil20())
            {
                return typeof(Mpc5.StatusFlags.SBDiagnosticsFlagsSil);
            }

            if (IsMpc5Rev37OrNewer())
            {
                return typeof(Mpc5.StatusFlags.SBDiagnosticsFlagsRev37);
            }

            if (IsMpc5Rev3())
            {
                return typeof(Mpc5.StatusFlags.SBDiagnosticsFlagsRev3);
            }

            return typeof(Mpc5.StatusFlags.SBDiagnosticsFlags);
        }

        public System.Type GetTBFlagsEnumArray()
        {
            // A revision equal to Revision20 matches neither branch and gets the base
            // TBDiagnosticsFlags.
            if (IsMpc5Sil22OrNewer())
            {
                return typeof(Mpc5.StatusFlags.TBDiagnosticsFlagsSil22);
            }

            if (IsMpc5Sil21())
            {
                return typeof(Mpc5.StatusFlags.TBDiagnosticsFlagsSil21);
            }

            return typeof(Mpc5.StatusFlags.TBDiagnosticsFlags);
        }

        public System.Type GetBlockMemoryFlagsEnumArray()
        {
            // Every SIL revision, Revision20 included, gets the SIL block-memory type, and this
            // check comes before the hardware-based Rev3 test.
            if (IsMpc5Sil())
            {
                return typeof(Mpc5.StatusFlags.BlockMemoryDiagnosticsFlagsSil);
            }

            if (IsMpc5Rev3())
            {
                return typeof(Mpc5.StatusFlags.BlockMemoryDiagnosticsFlagsRev3);
            }

            return typeof(Mpc5.StatusFlags.BlockMemoryDiagnosticsFlags);
        }

        public System.Type GetAlarmConfigFlagsEnumArray()
        {
            // Rev3 hardware and SIL revisions from Revision22 up share one alarm configuration
            // type, and any other device gets AlarmConfigFlagsMpc5.
            if (IsMpc5Rev3() || IsMpc5Sil22OrNewer())
            {
                return typeof(Mpc5.StatusFlags.AlarmConfigFlagsMpc5_Rev3or212);
            }

            return typeof(Mpc5.StatusFlags.AlarmConfigFlagsMpc5);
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
