/*
 * Drives the connect-time device-type check through TestDtm. Check builds a DTM for a type,
 * installs a transmitter whose identity attributes a lambda edits, and returns what Connect
 * reports, Matched or Unknown. Where the value to change lies in a response rather than in those
 * attributes, PatchingChannel sits between the DTM and its channel. It records every request and
 * rewrites the data of one command number's responses before the DTM reads them. The other test
 * classes reuse PatchingChannel to plant values or failures, or only to record the requests a job
 * sends.
 */
using System;
using CyraRel.HartDevice.Dtm.Shared;
using Fdt;
using Fdt.Communication;
using Fdt.Communication.Hart;
using Fdt.Dtm;
using Xunit;

namespace CyraRel.HartDevice.Dtm.Tests
{
    /// <summary>
    /// The branches of the device-type check on connect (commands 0, 15 and 230 against the device type's identity).
    /// </summary>
    public class DeviceTypeCheckTests
    {
        /// <summary>
        /// The transmitter has to be in place before Connect, because the check reads the identity
        /// from its answers. The change action edits the attribute dictionary by key, and a null
        /// change is handed on to NewTransmitter as it is.
        /// </summary>
        private static DeviceTypeCheckResult Check(string type, Action<System.Collections.Generic.IDictionary<string, string>> change, out TestDtm dtm)
        {
            dtm = new TestDtm(type);
            dtm.Channel.Transmitter = dtm.NewTransmitter(type, change);
            return dtm.Connect();
        }

        [Theory]
        [InlineData("DeviceTypeId", "99")]
        [InlineData("ManufacturerId", "14")]
        public void AnotherManufacturerOrDeviceTypeIsNotMatched(string attribute, string value)
        {
            // Only one identity attribute differs from Mpc3's, so a foreign device type id alone,
            // or a foreign manufacturer id alone, is enough for Unknown.
            Assert.Equal(DeviceTypeCheckResult.Unknown, Check("Mpc3", a => a[attribute] = value, out _));
        }

        [Fact]
        public void Type122AcceptsHardwareRevision2ForAConfiguredRevision1()
        {
            Assert.Equal(DeviceTypeCheckResult.Matched, Check("Mpt2", a => { a["HardwareRevision"] = "2"; a["SoftwareRevision"] = "7"; }, out _));
        }

        [Fact]
        public void Type122OtherwiseNeedsTheSameSoftwareAndHardwareRevision()
        {
            // Each call changes a single revision, so one differing software revision refuses Mpt5
            // and one differing hardware revision refuses Mpt7.
            Assert.Equal(DeviceTypeCheckResult.Unknown, Check("Mpt5", a => a["SoftwareRevision"] = "2", out _));
            Assert.Equal(DeviceTypeCheckResult.Unknown, Check("Mpt7", a => a["HardwareRevision"] = "25", out _));
        }

        [Fact]
        public void HardwareRevision2MustMatchExceptForType119()
        {
            // Mpt9 is refused on hardware revision 2 alone. Mpc5 keeps its own hardware revision
            // and still matches with software revision 9.
            Assert.Equal(DeviceTypeCheckResult.Unknown, Check("Mpt9", a => a["HardwareRevision"] = "2", out _));
            Assert.Equal(DeviceTypeCheckResult.Matched, Check("Mpc5", a => a["SoftwareRevision"] = "9", out _));
        }

        [Fact]
        public void OtherRevisionsMatchOnManufacturerAndDeviceTypeAlone()
        {
            Assert.Equal(DeviceTypeCheckResult.Matched, Check("Mpc3", a => { a["HardwareRevision"] = "9"; a["SoftwareRevision"] = "30"; }, out _));
        }

        [Fact]
        public void APrivateLabelOutsideTheAcceptedCodesIsNotMatched()
        {
            var dtm = new TestDtm("Mpc3");
            // Setting CommunicationChannel routes Connect through the patch, which writes 77 into
            // byte 16 of every command 15 response.
            dtm.Component.CommunicationChannel = new PatchingChannel(dtm.Channel, 15, data => data[16] = 77);

            Assert.Equal(DeviceTypeCheckResult.Unknown, dtm.Connect());
        }

        [Fact]
        public void TheRevisionsOfTheDeviceAreKept()
        {
            // A null change leaves the transmitter's identity alone, and the revisions it reports
            // are expected on the model's HartRevision once connected.
            Check("Mpc5", null, out TestDtm mpc5);
            HartRevision revision = ((DeviceModel)mpc5.Model).HartRevision;
            Assert.True(revision.IsHart7());
            Assert.Equal(new Revision(2, 1), revision.DeviceCpuHardRevision);
            Assert.Equal(new Revision(2, 2), revision.DeviceCpuSoftRevision);
            Assert.Equal(2u, revision.DeviceHardRevision);

            Check("Msp1", null, out TestDtm msp1);
            Assert.Equal(new Revision(1, 2), ((DeviceModel)msp1.Model).HartRevision.DeviceCpuSoftRevision);
        }

        /// <summary>A channel that keeps the DTM's requests and changes the data of one command's responses on the way
        /// to the DTM.</summary>
        internal sealed class PatchingChannel : ICommunication
        {
            private readonly ICommunication channel;
            private readonly int command;
            private readonly Action<byte[]> patch;

            public PatchingChannel(ICommunication channel, int command, Action<byte[]> patch)
            {
                this.channel = channel;
                this.command = command;
                this.patch = patch;
            }

            public System.Collections.Generic.List<HartTransactionRequest> Requests { get; } = new System.Collections.Generic.List<HartTransactionRequest>();

            public Guid Connect(ConnectRequest request) => this.channel.Connect(request);

            public void Disconnect(DisconnectRequest request) => this.channel.Disconnect(request);

            /// <summary>
            /// Requests are recorded before the inner call, so each one is kept even if that call
            /// throws. Patches change each matching response's data array in place, and the same
            /// list is returned. Both loops cast, so a request or response that is not HART raises
            /// InvalidCastException.
            /// </summary>
            public FdtList<TransactionResponse> Transaction(Guid communicationReference, FdtList<TransactionRequest> requests)
            {
                // The lock keeps writes to the list from interleaving if Transaction is entered
                // from more than one thread.
                lock (this.Requests)
                {
                    requests.ForEach(r => this.Requests.Add((HartTransactionRequest)r));
                }

                FdtList<TransactionResponse> responses = this.channel.Transaction(communicationReference, requests);
                foreach (HartTransactionResponse response in responses)
                {
                    if (response.CommandNumber == this.command)
                    {
                        // An exception thrown by patch leaves this method, which is how a test
                        // makes one command fail, as the upload test does with command 136.
                        this.patch(response.CommunicationData);
                    }
                }

                return responses;
            }
        }
    }
}
