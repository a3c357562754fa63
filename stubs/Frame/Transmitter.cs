// Stand-in for a HART transmitter on the frame's channel. It answers command 0, 15 and 230 with the identity of its
// device type (taken from the DTM's device-type data), keeps what any command sends and answers later reads from it:
// the parameters of the DTM's own command descriptions, and the records of the family-specific commands that carry
// tables, alarms and device variables. A command the DTM describes without data fields (range, zero, reset,
// protection) is carried out with its request echoed. Anything it does not know is answered with response code 64.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Fdt.Communication.Hart;
using MmSoftware.DtmManager.Communication.Hart;
using MmSoftware.DtmManager.FdtIntegration;

namespace Frame
{
    public class Transmitter
    {
        // Reads of the family-specific commands: command, sub-function (byte 0, or -1 for none), key byte, record length.
        private static readonly int[][] RecordReads =
        {
            new[] { 136, -1, 0, 24 }, new[] { 129, -1, 0, 15 }, new[] { 54, -1, 0, 28 }, new[] { 137, -1, 0, 35 },
            new[] { 148, 1, 1, 15 }, new[] { 149, 1, 1, 15 }
        };

        // Writes of the family-specific commands: command, sub-function, key byte, first request byte, length, read
        // command whose record takes the bytes, offset in that record.
        private static readonly int[][] RecordWrites =
        {
            new[] { 135, -1, 24, 0, 24, 136, 0 }, new[] { 128, -1, 0, 0, 15, 129, 0 }, new[] { 53, -1, 0, 1, 1, 54, 4 },
            new[] { 55, -1, 0, 1, 4, 54, 17 }, new[] { 148, 3, 1, 2, 8, 148, 2 }, new[] { 149, 3, 1, 2, 8, 149, 2 }
        };

        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly Dictionary<Tuple<int, int>, byte[]> records = new Dictionary<Tuple<int, int>, byte[]>();
        private readonly HartCommand[] commands;

        public Transmitter(DeviceTypeConfiguration deviceType, HartCommand[] commands)
        {
            this.DeviceType = deviceType;
            this.commands = commands;

            // A blank device holds the first HART date (1 January 1900), not the invalid day 0.
            foreach (HartParameterCommandData field in commands.SelectMany(c => c.ResponseData).OfType<HartParameterCommandData>().Where(f => f.Format == HartCommandDataFormat.DATE))
            {
                this.values[field.ParameterId] = new DateTime(1900, 1, 1);
            }
        }

        public DeviceTypeConfiguration DeviceType { get; }

        /// <summary>The poll address; command 6 sets it.</summary>
        public int PollAddress { get; private set; }

        public HartTransactionResponse Answer(HartTransactionRequest request)
        {
            byte[] data = request.CommunicationData ?? new byte[0];
            byte[] answer = this.AnswerIdentity(request.CommandNumber) ?? this.AnswerDescribed(request.CommandNumber, data) ?? this.AnswerRecord(request.CommandNumber, data)
                            ?? this.AnswerAction(request.CommandNumber, data);
            return new HartTransactionResponse
            {
                CommandNumber = request.CommandNumber,
                ResponseCode = (byte)(answer == null ? 64 : 0),
                CommunicationData = answer ?? new byte[0]
            };
        }

        private byte Identity(string name) => byte.Parse(this.DeviceType.Attributes[name], CultureInfo.InvariantCulture);

        private byte[] AnswerIdentity(int command)
        {
            byte manufacturer = this.Identity("ManufacturerId");
            switch (command)
            {
                case 0:
                    // Expansion code, manufacturer, device type, universal and software revision, hardware revision in
                    // the top five bits, manufacturer and distributor as 16-bit codes.
                    var data = new byte[22];
                    data[0] = 254;
                    data[1] = manufacturer;
                    data[2] = this.Identity("DeviceTypeId");
                    data[4] = this.Identity("UniversalRevision");
                    data[6] = this.Identity("SoftwareRevision");
                    data[7] = (byte)(this.Identity("HardwareRevision") << 3);
                    data[18] = manufacturer;
                    data[20] = manufacturer;
                    return data;
                case 15:
                    // The stored values, with the private label distributor (byte 16) of the identity.
                    byte[] settings = this.AnswerDescribed(15, new byte[0]) ?? new byte[0];
                    Array.Resize(ref settings, Math.Max(settings.Length, 18));
                    settings[16] = manufacturer;
                    return settings;
                case 230:
                    // CPU revisions: as text ("v1.2") for device type 115, else hardware and software major, minor.
                    string[] hardware = this.DeviceType.Attributes["CpuHardwareRevision"].Split('.');
                    string software = this.DeviceType.Attributes["CpuSoftwareRevision"];
                    if (this.Identity("DeviceTypeId") == 115)
                    {
                        return Encoding.ASCII.GetBytes("v" + software + "\0");
                    }

                    var revisions = new byte[8];
                    revisions[0] = byte.Parse(hardware[0], CultureInfo.InvariantCulture);
                    revisions[1] = byte.Parse(hardware[1], CultureInfo.InvariantCulture);
                    revisions[2] = byte.Parse(software.Split('.')[0], CultureInfo.InvariantCulture);
                    revisions[3] = byte.Parse(software.Split('.')[1], CultureInfo.InvariantCulture);
                    return revisions;
                default:
                    return null;
            }
        }

        /// <summary>A command the DTM describes with parameter fields: its request fields are kept, and the response is
        /// encoded from what is kept.</summary>
        private byte[] AnswerDescribed(int command, byte[] data)
        {
            HartCommand description = this.commands.FirstOrDefault(c => c.CommandNumber == command && c.RequestData.Concat(c.ResponseData).OfType<HartParameterCommandData>().Any());
            if (description == null)
            {
                return null;
            }

            if (command == 6 && data.Length > 0)
            {
                this.PollAddress = data[0];
            }

            var mirror = new Mirror(description);
            mirror.DecodeResponse(data, (id, value) => this.values[id] = value);
            return mirror.EncodeRequest(id => this.values.TryGetValue(id, out object value) ? value : null);
        }

        /// <summary>A family-specific command: a write puts its bytes into the record that the matching read answers
        /// with; sub-function 5 of the table commands empties the table.</summary>
        private byte[] AnswerRecord(int command, byte[] data)
        {
            int subFunction = data.Length > 0 ? data[0] : -1;
            if ((command == 148 || command == 149) && subFunction == 5)
            {
                this.records.Keys.Where(k => k.Item1 == command).ToList().ForEach(k => this.records.Remove(k));
                return data;
            }

            int[] write = RecordWrites.FirstOrDefault(w => w[0] == command && (w[1] < 0 || w[1] == subFunction));
            if (write != null && data.Length >= write[3] + write[4] && data.Length > write[2])
            {
                Array.Copy(data, write[3], this.Record(write[5], data[write[2]]), write[6], write[4]);
                return data;
            }

            int[] read = RecordReads.FirstOrDefault(r => r[0] == command && (r[1] < 0 || r[1] == subFunction));
            if (read == null || data.Length <= read[2])
            {
                return null;
            }

            byte[] answer = this.records.TryGetValue(Tuple.Create(command, (int)data[read[2]]), out byte[] record) ? (byte[])record.Clone() : new byte[read[3]];
            if (command == 148 || command == 149)
            {
                // A table point also reports how many points the table holds.
                answer[1] = data[1];
                answer[11] = (byte)this.records.Keys.Count(k => k.Item1 == command);
            }

            return answer;
        }

        /// <summary>A command the DTM describes without data fields, other than the record commands: it is carried out
        /// (none of them changes a kept value here) and answered with its request.</summary>
        private byte[] AnswerAction(int command, byte[] data)
        {
            bool described = this.commands.Any(c => c.CommandNumber == command && c.RequestData.Count + c.ResponseData.Count == 0);
            return described && !RecordReads.Concat(RecordWrites).Any(r => r[0] == command) ? data : null;
        }

        /// <summary>The record the read command answers for the key; made (all zero) on the first write.</summary>
        private byte[] Record(int readCommand, int key)
        {
            var recordKey = Tuple.Create(readCommand, key);
            if (!this.records.TryGetValue(recordKey, out byte[] record))
            {
                record = this.records[recordKey] = new byte[RecordReads.First(r => r[0] == readCommand)[3]];
            }

            return record;
        }

        /// <summary>A command description seen from the device: its response fields are what the device encodes,
        /// its request fields what it decodes.</summary>
        private class Mirror : HartCommand
        {
            public Mirror(HartCommand command)
                : base(command.CommandNumber, command.CommandType)
            {
                this.RequestData.AddRange(command.ResponseData);
                this.ResponseData.AddRange(command.RequestData);
            }
        }
    }
}
