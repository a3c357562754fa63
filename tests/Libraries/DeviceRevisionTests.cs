/*
 * Initialises a device-revision object for each device family with a software, hardware,
 * device-type and CPU revision. It then checks which flag enum types, revision name and
 * bit-inversion setting the object reports. Initialized calls Initialize and returns the same
 * instance, so each test builds and queries a revision in one expression.
 */
using System;
using CyraRel.HartDevice.Dtm.Shared;
using Xunit;
using Mpc3 = CyraRel.MpcSpecific.Dtm.Mpc3.StatusFlags;
using Mpc5 = CyraRel.MpcSpecific.Dtm.Mpc5.StatusFlags;
using Mpt = CyraRel.MptSpecific.Dtm.Mpt.StatusFlags;
using Msp = CyraRel.MspSpecific.Dtm.Msp.Flags;

namespace CyraRel.HartDevice.Dtm.Tests
{
    /// <summary>
    /// Each IDeviceRevision picks the flag layouts of the device revision it is initialised with (the status
    /// bits the connected device types name are DiagnosticInitTests').
    /// </summary>
    public class DeviceRevisionTests
    {
        [Fact]
        public void Mpc3Rev7PicksRev7AlarmConfigAndName()
        {
            IDeviceRevision revision = Initialized(new Mpc3.DeviceRevision(), 16, 7, 125, new Revision(1, 0));
            // The result is discarded; the call only has to complete without throwing.
            revision.GetSSmodFlagsEnumArray();

            Assert.Equal(typeof(Mpc3.AlarmConfigFlagsMpc3_v7), revision.GetAlarmConfigFlagsEnumArray());
            Assert.Equal("Rev7", revision.GetRevisionName());
            Assert.True(revision.IsBitInversion);
            // Asking this revision for a single status flag throws NotSupportedException.
            Assert.Throws<NotSupportedException>(() => revision.GetStatusFlag(0, 0));
        }

        [Fact]
        public void Mpc5PicksLayoutsByCpuRevision()
        {
            // Both instances have software 2, hardware 2 and device type 126 and differ only in
            // the CPU revision. That difference alone switches the flag layouts, the name and
            // IsBitInversion.
            IDeviceRevision sil21 = Initialized(new Mpc5.DeviceRevision(), 2, 2, 126, Constants.Revision21);
            IDeviceRevision old = Initialized(new Mpc5.DeviceRevision(), 2, 2, 126, Constants.Revision19);

            Assert.Equal(typeof(Mpc5.SSModFlagsSil21), sil21.GetSSmodFlagsEnumArray());
            Assert.Equal("2.1", sil21.GetRevisionName());
            Assert.False(sil21.IsBitInversion);
            Assert.Equal(typeof(Mpc5.AIBDiagnosticsFlags), sil21.GetAIBFlagsEnumArray());
            Assert.Equal(typeof(Mpc5.TBDiagnosticsFlagsSil21), sil21.GetTBFlagsEnumArray());
            Assert.Equal(typeof(Mpc5.SSModFlags), old.GetSSmodFlagsEnumArray());
            Assert.True(old.IsBitInversion);
            Assert.Equal(typeof(Mpc5.AIBDiagnosticsFlagsNull), old.GetAIBFlagsEnumArray());
        }

        [Fact]
        public void MptSafetyTypePicksMpt10Flags()
        {
            // 0x75 is device type 117, and for it the alarm-configuration enum comes back null.
            IDeviceRevision revision = Initialized(new Mpt.DeviceRevision(), 1, 1, 0x75, new Revision(1, 0));

            Assert.Equal(typeof(Mpt.SSModFlagsMPT10), revision.GetSSmodFlagsEnumArray());
            Assert.Null(revision.GetAlarmConfigFlagsEnumArray());
        }

        [Fact]
        public void MspPicksItsFlagTypesAndName()
        {
            IDeviceRevision revision = Initialized(new Msp.DeviceRevision(), 1, 1, 0x80, new Revision(1, 4));

            Assert.Equal(typeof(Msp.DiagStatusFlags), revision.GetSSmodFlagsEnumArray());
            Assert.Equal(typeof(Msp.MspSpecificOutputConfig), revision.GetAlarmConfigFlagsEnumArray());
            // Revision(1, 4) is named v1.4.
            Assert.Equal("v1.4", revision.GetRevisionName());
        }

        private static IDeviceRevision Initialized(IDeviceRevision revision, uint software, uint hardware, uint deviceType, Revision cpu)
        {
            revision.Initialize(software, hardware, deviceType, cpu);
            return revision;
        }
    }
}
