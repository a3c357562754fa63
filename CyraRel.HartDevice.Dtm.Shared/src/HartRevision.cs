/*
 * Holds a device's HART revision number together with its device and CPU revision data. From these
 * it derives a display label and whether the device can switch to HART 7. The constructor fixes
 * the HART revision and sets both CPU revisions to 0.0, and GetDeviceLabel treats that value as no
 * CPU data.
 */
using System.Globalization;

namespace CyraRel.HartDevice.Dtm.Shared
{
    public class HartRevision
    {
        public HartRevision(int revision)
        {
            Revision = revision;
            DeviceCpuSoftRevision = new Revision(0, 0);
            DeviceCpuHardRevision = new Revision(0, 0);
        }

        public int Revision { get; private set; }

        public Revision DeviceCpuSoftRevision { get; set; }

        public Revision DeviceCpuHardRevision { get; set; }

        public uint DeviceHardRevision { get; set; }

        public uint DeviceSoftRevision { get; set; }

        /// <summary>
        /// The manufacturer's device type code of command 0.
        /// </summary>
        public uint DeviceTypeCode { get; set; }

        public bool IsHart7()
        {
            // True only for revision 7; 6 or any other value gives false.
            return Revision == Constants.Hart7;
        }

        public string GetDeviceLabel()
        {
            // Example: hard 3 and soft 12 give "H:3.0 | S:12", because F1 forces one decimal on
            // the unsigned value. The separator follows the default thread UI culture, or the
            // current culture when that is null.
            var value = "H:" + this.DeviceHardRevision.ToString("F1", System.Globalization.CultureInfo.DefaultThreadCurrentUICulture) + " | S:" + this.DeviceSoftRevision;
            if (this.DeviceCpuSoftRevision != new Revision(0, 0))
            {
                return value + " | CPU:" + this.DeviceCpuSoftRevision.ToString();
            }

            return value;
        }

        public bool IsSwitchableHart7()
        {
            /************ Only CPU can support this kind on switching *********/
            var Revision30 = new Revision(3, 0);
            var Revision37 = new Revision(3, 7);
            var isCpuSw3 = this.DeviceCpuSoftRevision.EquelOrHiger(Revision37);
            var isCpuHw3 = this.DeviceCpuHardRevision.EquelOrHiger(Revision30);
            var isSw37switchableHart7 = isCpuSw3 &&
                                           isCpuHw3;

            /************ Only firmware can support this kind on switching *********/
            var Revision21 = new Revision(2, 1);
            var Revision23 = new Revision(2, 3);
            var isCpuSw2 = this.DeviceCpuSoftRevision.EquelOrHiger(Revision23);
            var isCpuHw2 = this.DeviceCpuHardRevision.EquelOrHiger(Revision21);
            var isSw23switchableHart7 = isCpuSw2 &&
                                          isCpuHw2 &&
                                          !isSw37switchableHart7;
            // True if either pair of EquelOrHiger checks holds: CPU soft against 3.7 with CPU hard
            // against 3.0, or CPU soft against 2.3 with CPU hard against 2.1.
            return isSw37switchableHart7 ||
                   isSw23switchableHart7;
        }
    }
}
