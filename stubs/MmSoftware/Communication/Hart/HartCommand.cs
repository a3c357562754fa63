// Stand-in for the DTM framework (MmSoftware.DtmManager.Communication.Hart): a HART command layout. Its request
// fields are encoded from parameter values and its response fields decoded into them; offsets and lengths are in
// bits, most significant bit first.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MmSoftware.DtmManager.Communication.Hart
{
    public abstract class HartCommand
    {
        protected HartCommand(int commandNumber, CommandType commandType)
        {
            this.CommandNumber = commandNumber;
            this.CommandType = commandType;
        }

        protected HartCommand(int commandNumber, byte commandType)
            : this(commandNumber, (CommandType)commandType)
        {
        }

        public int CommandNumber { get; }

        public CommandType CommandType { get; }

        public List<HartCommandData> RequestData { get; } = new List<HartCommandData>();

        public List<HartCommandData> ResponseData { get; } = new List<HartCommandData>();

        /// <summary>The request bytes, each field taken from <paramref name="valueOf"/> by its parameter id.</summary>
        public byte[] EncodeRequest(Func<string, object> valueOf)
        {
            var fields = this.RequestData.OfType<HartParameterCommandData>().ToList();
            var data = new byte[fields.Count == 0 ? 0 : fields.Max(f => (f.Offset + f.Length + 7) / 8)];
            foreach (var field in fields)
            {
                object value = valueOf(field.ParameterId);
                if (value != null)
                {
                    Encode(data, field, value);
                }
            }

            return data;
        }

        /// <summary>Hands each response field that <paramref name="data"/> holds to <paramref name="setValue"/>.</summary>
        public void DecodeResponse(byte[] data, Action<string, object> setValue)
        {
            foreach (var field in this.ResponseData.OfType<HartParameterCommandData>())
            {
                if (field.Offset + field.Length <= data.Length * 8)
                {
                    setValue(field.ParameterId, Decode(data, field));
                }
            }
        }

        private static ulong ReadBits(byte[] data, int offset, int length)
        {
            ulong bits = 0;
            for (int i = offset; i < offset + length; i++)
            {
                bits = (bits << 1) | (uint)((data[i / 8] >> (7 - (i % 8))) & 1);
            }

            return bits;
        }

        private static void WriteBits(byte[] data, int offset, int length, ulong bits)
        {
            for (int i = offset + length - 1; i >= offset; i--, bits >>= 1)
            {
                int mask = 1 << (7 - (i % 8));
                data[i / 8] = (byte)((bits & 1) != 0 ? data[i / 8] | mask : data[i / 8] & ~mask);
            }
        }

        private static object Decode(byte[] data, HartParameterCommandData field)
        {
            ulong bits = ReadBits(data, field.Offset, Math.Min(field.Length, 64));
            switch (field.Format)
            {
                case HartCommandDataFormat.Float:
                    return BitConverter.ToSingle(BitConverter.GetBytes((uint)bits), 0);
                case HartCommandDataFormat.Enum:
                    return field.Length == 8 ? (int)(sbyte)bits : (int)bits;
                case HartCommandDataFormat.Ascii:
                    return DecodeText(data, field, 8, b => (char)b);
                case HartCommandDataFormat.DATE:
                    return new DateTime((int)(bits & 0xFF) + 1900, (int)((bits >> 8) & 0xFF), (int)(bits >> 16));
                case HartCommandDataFormat.Time:
                    return TimeSpan.FromTicks((long)bits * TimeSpan.TicksPerMillisecond / 32);
                default:
                    return field.Length > 32 ? (object)bits : (uint)bits;
            }
        }

        private static string DecodeText(byte[] data, HartParameterCommandData field, int bitsPerChar, Func<int, char> toChar)
        {
            var text = new StringBuilder();
            for (int i = 0; i + bitsPerChar <= field.Length; i += bitsPerChar)
            {
                text.Append(toChar((int)ReadBits(data, field.Offset + i, bitsPerChar)));
            }

            return text.ToString().TrimEnd(' ', '\0');
        }

        private static void Encode(byte[] data, HartParameterCommandData field, object value)
        {
            switch (field.Format)
            {
                case HartCommandDataFormat.Float:
                    WriteBits(data, field.Offset, field.Length, BitConverter.ToUInt32(BitConverter.GetBytes(Convert.ToSingle(value)), 0));
                    break;
                case HartCommandDataFormat.Ascii:
                    EncodeText(data, field, Convert.ToString(value), 8, c => c);
                    break;
                case HartCommandDataFormat.DATE:
                    var date = Convert.ToDateTime(value);
                    WriteBits(data, field.Offset, field.Length, ((ulong)date.Day << 16) | ((ulong)date.Month << 8) | (ulong)(date.Year - 1900));
                    break;
                case HartCommandDataFormat.Time:
                    WriteBits(data, field.Offset, field.Length, (ulong)(((TimeSpan)value).Ticks * 32 / TimeSpan.TicksPerMillisecond));
                    break;
                default:
                    WriteBits(data, field.Offset, Math.Min(field.Length, 64), value is bool flag ? (flag ? 1UL : 0UL) : unchecked((ulong)Convert.ToInt64(value)));
                    break;
            }
        }

        private static void EncodeText(byte[] data, HartParameterCommandData field, string text, int bitsPerChar, Func<int, int> toCode)
        {
            for (int i = 0, c = 0; i + bitsPerChar <= field.Length; i += bitsPerChar, c++)
            {
                WriteBits(data, field.Offset + i, bitsPerChar, (ulong)toCode(c < text.Length ? text[c] : ' '));
            }
        }
    }
}
