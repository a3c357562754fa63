using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CyraRel.HartDevice.Dtm.Shared
{
    /// <summary>
    /// Device data is big-endian, so every helper here reverses byte order on a little-endian host.
    /// </summary>
    public class Conversion
    {
        /// <summary>
        /// Converts float value to byte array.
        /// </summary>
        /// <param name="value">The float value.</param>
        /// <param name="buffer">The buffer the has to be filled.</param>
        /// <param name="index">The starting Index at the buffer.</param>
        public static void SetFloat(float value, byte[] buffer, int index)
        {
            // BitConverter yields host order; the bytes are written reversed, most significant
            // first, which assumes a little-endian host. Needs four bytes from index.
            var floatAry = BitConverter.GetBytes(value);
            buffer[index++] = floatAry[3];
            buffer[index++] = floatAry[2];
            buffer[index++] = floatAry[1];
            buffer[index] = floatAry[0];
        }

        /// <summary>
        /// Converts uint value to byte array.
        /// </summary>
        /// <param name="value">The uint value.</param>
        /// <param name="buffer">The buffer the has to be filled.</param>
        /// <param name="index">The starting Index at the buffer.</param>
        public static void SetUInt32Value(uint value, byte[] buffer, int index)
        {
            // Same reversal as SetFloat; 0x01020304 is written as 01 02 03 04.
            var valueBytes = BitConverter.GetBytes(value);
            buffer[index++] = valueBytes[3];
            buffer[index++] = valueBytes[2];
            buffer[index++] = valueBytes[1];
            buffer[index] = valueBytes[0];
        }

        /// <summary>
        /// Get float value from byte array at specific index.
        /// </summary>
        /// <param name="buffer">The buffer the has to be filled.</param>
        /// <param name="index">The starting Index at the buffer.</param>
        /// <returns>The float value</returns>
        public static float GetFloat(byte[] buffer, int index)
        {
            // Reads four big-endian bytes; 0x3F 0x80 0x00 0x00 gives 1.0 on a little-endian host.
            var floatAry = new byte[4];
            floatAry[3] = buffer[index++];
            floatAry[2] = buffer[index++];
            floatAry[1] = buffer[index++];
            floatAry[0] = buffer[index++];
            float val = BitConverter.ToSingle(floatAry, 0);
            return val;
        }

        /// <summary>
        /// Gets the uint 24 bit value from byte buffer.
        /// </summary>
        /// <param name="buffer">The buffer the has to be filled.</param>
        /// <param name="index">The starting Index at the buffer.</param>
        /// <returns>The uint 24 bit value</returns>
        public static uint Get24BitUInt(byte[] buffer, int index)
        {
            // The three bytes fill the low part of a four-byte big-endian word with a zero top
            // byte, so the result is at most 0xFFFFFF. Example: 01 02 03 gives 0x010203.
            var data = new byte[4];
            Array.Copy(buffer, index, data, 1, 3);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(data);
            }

            return BitConverter.ToUInt32(data, 0);
        }

        /// <summary>
        /// Gets the uint 32 bit value from byte buffer.
        /// </summary>
        /// <param name="buffer">The buffer the has to be filled.</param>
        /// <param name="index">The starting Index at the buffer.</param>
        /// <returns>The uint 32 bit value</returns>
        public static uint GetUInt32Value(byte[] buffer, int index)
        {
            // Copies exactly four bytes; throws if fewer than four remain after index.
            var data = new byte[4];
            Array.Copy(buffer, index, data, 0, 4);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(data);
            }

            return BitConverter.ToUInt32(data, 0);
        }

        /// <summary>
        /// Gets the uint 48 bit value from byte buffer.
        /// </summary>
        /// <param name="buffer">The buffer the has to be filled.</param>
        /// <param name="index">The starting Index at the buffer.</param>
        /// <returns>The UInt 48 Bit value</returns>
        public static ulong GetUInt48Value(byte[] buffer, int index)
        {
            // Six bytes go into the low end of an eight-byte big-endian word, so the top two bytes
            // stay zero and the value fits in 48 bits.
            var data = new byte[8];
            Array.Copy(buffer, index, data, 2, 6);

            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(data);
            }

            return BitConverter.ToUInt64(data, 0);
        }

        /// <summary>
        /// Gets the UInt 16 value from the buffer.
        /// </summary>
        /// <param name="buffer">The buffer the has to be filled.</param>
        /// <param name="index">The starting Index at the buffer.</param>
        /// <returns>The UInt 16 value</returns>
        public static UInt16 GetUInt16Value(byte[] buffer, int index)
        {
            // Big-endian pair swapped for a little-endian host; 0x12 0x34 gives 0x1234.
            var short2bytes = new byte[2];
            short2bytes[1] = buffer[index++];
            short2bytes[0] = buffer[index];

            var val = BitConverter.ToUInt16(short2bytes, 0);
            return val;
        }

        /// <summary>
        /// Swaps the bytes inside each 16-bit half, not the whole word. Shorter input returns four
        /// zero bytes instead of throwing.
        /// </summary>
        private static byte[] BigEndian(byte[] dword)
        {
            var swapped = new byte[4];
            if (dword.Length < 4)
            {
                return swapped;
            }

            swapped[0] = dword[1];
            swapped[1] = dword[0];
            swapped[2] = dword[3];
            swapped[3] = dword[2];
            return swapped;
        }

        /// <summary>
        /// Convert from IEEE-754 FP representation to the Msp 430 representation.
        /// </summary>
        /// <param name="value">The IEE 754 value.</param>
        /// <returns>The value as msp430 2 bytes. </returns>
        public static byte[] IEE754_2_MSP430(float value)
        {
            // Reverses the host bytes so msp[0] holds the sign and top exponent bits, msp[1] the
            // next byte.
            byte[] temp = SwapBytes(BitConverter.GetBytes(value));
            var msp = new byte[4];
            temp.CopyTo(msp, 0);

            // Both top bits are read before any shift, because the shift below overwrites them.
            bool bitMostLeft = ((msp[1] & 0x80) == 0x80);
            bool bitLeft = ((msp[0] & 0x80) == 0x80);

            // Moves the exponent into a full byte: the former top bit of msp[1] becomes the low
            // bit of msp[0], and the old sign bit moves to the top of msp[1].
            msp[0] = (byte)(msp[0] << 1);
            if (bitMostLeft)
            {
                msp[0] = (byte)(msp[0] | 0x01);
            }
            else
            {
                msp[0] = (byte)(msp[0] & 0xFE);
            }

            if (bitLeft)
            {
                msp[1] = (byte)(msp[1] | 0x80);
            }
            else
            {
                msp[1] = (byte)(msp[1] & 0x7F);
            }
            // The exponent byte is raised by one unless it is zero, so zero stays zero;
            // MSP430_2_IEE754 undoes this step.
            if (msp[0] != 0)
            {
                msp[0]++;
            }

            // The result is four bytes in word-swapped order, so the buffer overload needs four
            // free bytes from index.
            byte[] value1 = BigEndian(msp);
            return value1;
        }

        /// <summary>
        /// Convert IEEE-754 FP representation to the Msp 430 representation.
        /// </summary>
        /// <param name="value">The IEE 754 value.</param>
        /// <param name="buffer">The msp 430 buffer with 2 bytes.</param>
        /// <param name="index">The msp 430 buffer index.</param>
        public static void IEE754_2_MSP430(float value, byte[] buffer, int index)
        {
            IEE754_2_MSP430(value).CopyTo(buffer, index);
        }

        /// <summary>
        /// Convert from Msp 430 representation to the IEEE-754 FP representation.
        /// </summary>
        /// <param name="msp430">The msp 430 value.</param>
        /// <param name="index">The msp 430 buffer index.</param>
        /// <returns>The IEEE-754  FP representation.</returns>
        public static float MSP430_2_IEE754(byte[] msp430, int index)
        {
            // Reverse of IEE754_2_MSP430, with the steps undone in opposite order; it needs four
            // bytes from index.
            var buf = new byte[4];
            var ieeeFloat = new byte[4];
            Array.Copy(msp430, index, buf, 0, 4);

            buf = BigEndian(buf);

            // Undoes the exponent increment; zero is left untouched to keep 0.0 round-tripping.
            if (buf[0] != 0)
            {
                buf[0]--;
            }

            // Both bits are read before the shift below changes buf[0].
            var signBit = ((buf[1] & 0x80) == 0x80);
            var exponentLowBit = ((buf[0] & 0x01) == 0x01);

            buf[0] = (byte)(buf[0] >> 1);

            if (exponentLowBit)
            {
                buf[1] = (byte)(buf[1] | 0x80);
            }
            else
            {
                buf[1] = (byte)(buf[1] & 0x7F);
            }

            if (signBit)
            {
                buf[0] = (byte)(buf[0] | 0x80);
            }
            else
            {
                buf[0] = (byte)(buf[0] & 0x7F);
            }

            // Full reversal back to host order before BitConverter reads it, which assumes a
            // little-endian host.
            ieeeFloat = SwapBytes(buf);
            var value = BitConverter.ToSingle(ieeeFloat, 0);

            return value;
        }

        /// <summary>
        /// Returns a new reversed array; the input is not changed. Empty input gives an empty
        /// array.
        /// </summary>
        public static byte[] SwapBytes(byte[] buf)
        {
            byte[] tmpBuffer = new byte[buf.Length];
            int i = 0, j = buf.Length - 1;
            while (i < buf.Length)
            {
                tmpBuffer[j] = buf[i];
                i++;
                j--;
            }
            return tmpBuffer;
        }
    }
}
