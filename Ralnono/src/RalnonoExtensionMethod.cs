using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Ralnono
{
    /// <summary>
    /// This static class contains various extension method.
    /// </summary>
    public static class RalnonoExtensionMethod
    {
        /// <summary>
        /// Create a byte array from an integer;
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [Obsolete]
        public static byte[] ToArray(this int value)
        {
            return toArray(value);
        }

        /// <summary>
        /// Create a byte aray cfrom an integer
        /// </summary>
        /// <param name="value"></param>
        /// <param name="toLittleEndian">True If you need result in little endian</param>
        /// <returns></returns>
        [Obsolete]
        public static byte[] ToArray(this int value, bool toLittleEndian)
        {
            return toArray(value, toLittleEndian);
        }

        /// <summary>
        /// Create a byte array from a ushort 
        /// </summary>
        /// <param name="value"></param>
        /// <param name="toLittleEndian">Tru if you need result in Little endian</param>
        /// <returns></returns>
        [Obsolete]
        public static byte[] ToArray(this UInt16 value, bool toLittleEndian)
        {
            return toArray(value, toLittleEndian);
        }

        /// <summary>
        /// Create a byte array from ushort
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [Obsolete]
        public static byte[] ToArray(this UInt16 value)
        {
            return toArray(value);
        }

        /// <summary>
        /// Create a byte array from a long
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [Obsolete]
        public static byte[] ToArray(this long value)
        {
            return toArray(value);
        }

        /// <summary>
        /// Create a byte array from a long
        /// </summary>
        /// <param name="value"></param>
        /// <param name="toLittleEndian"></param>
        /// <returns></returns>
        [Obsolete]
        public static byte[] ToArray(this long value, bool toLittleEndian)
        {
            return toArray(value, toLittleEndian);
        }

        /// <summary>
        /// Create an integer from a byte array
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [Obsolete]
        public static int ToInt32(this byte[] value)
        {
            return toInt32(value);
        }

        /// <summary>
        /// Create an unsigned integer from a byte array
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [Obsolete]
        public static UInt32 ToUInt32(this byte[] value)
        {
            return toUInt32(value);
        }

        /// <summary>
        /// Create an usigned integer from byte array for a particular endianness
        /// </summary>
        /// <param name="value"></param>
        /// <param name="isLittleEndian">TRUE if little endian result is required</param>
        /// <returns></returns>
        [Obsolete]
        public static UInt32 ToUInt32(this byte[] value, bool isLittleEndian)
        {
            return toUInt32(value, isLittleEndian);
        }

        /// <summary>
        /// Create a hex space seperated String from a byte array
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [Obsolete]
        public static String ToStringExtension(this byte[] value)
        {
            return toString(value, "");
        }

        /// <summary>
        /// Create a hex space separated String from a byte array
        /// </summary>
        /// <param name="value"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        [Obsolete]
        public static String ToString(this byte[] value, String separator)
        {
            return toString(value, separator);
        }

        /// <summary>
        /// Create a signed integer from a byte array.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="isLittleEndian">TRUE if little endian result is required.</param>
        /// <returns></returns>
        [Obsolete]
        public static int ToInt32(this byte[] value, bool isLittleEndian)
        {
            return toInt32(value, isLittleEndian);
        }

        /// <summary>
        /// Create a signed long from a byte array.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [Obsolete]
        public static long ToInt64(this byte[] value)
        {
            return toInt64(value);
        }

        /// <summary>
        /// Create a signed long from a byte array.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="isLittleEndian">TRUE if little endian result is required.</param>
        /// <returns></returns>
        [Obsolete]
        public static long ToInt64(this byte[] value, bool isLittleEndian)
        {
            return toInt64(value, isLittleEndian);
        }

        /// <summary>
        /// Create an unsigned 16 bit integer from a byte array.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [Obsolete]
        public static UInt16 ToUInt16(this byte[] value)
        {
            return toUInt16(value);
        }

        /// <summary>
        /// Create an unsigned 16 bit integer from a byte array.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="isLittleEndian">TRUE if little endian result is required</param>
        /// <returns></returns>
        [Obsolete]
        public static UInt16 ToUInt16(this byte[] value, bool isLittleEndian)
        {
            return toUInt16(value, isLittleEndian);
        }

        /// <summary>
        /// Hex-Decimal string to be converted to Byte Array
        /// </summary>
        /// <param name="stringBytes"></param>
        /// <returns></returns>
        [Obsolete]
        public static byte[] ToByteArray(this string stringBytes)
        {
            return toByteArray(stringBytes);
        }

        /// <summary>
        /// Hex-Decimal string to be converted to Byte Array
        /// </summary>
        /// <param name="stringBytes"></param>
        /// <param name="ignoreErrors"></param>
        /// <returns></returns>
        [Obsolete]
        public static byte[] ToByteArray(this string stringBytes, bool ignoreErrors)
        {
            return toByteArray(stringBytes, ignoreErrors);
        }

        /// <summary>
        /// Tries to convert the given stringBytes to byte array.
        /// </summary>
        /// <param name="stringBytes">String bytes to convert.</param>
        /// <param name="ignoreErrors">Ignore wrong bytes and continue to proceed to next byte.</param>
        /// <param name="data">The converted string bytes in byte array form.</param>
        /// <param name="delimeter"></param>
        /// <returns>TRUE if the operation was successfull. Otherwise, FALSE.</returns>
        [Obsolete]
        public static bool TryConvertToByteArray(String stringBytes, bool ignoreErrors, out byte[] data, params char[] delimeter)
        {
            return tryConvertToByteArray(stringBytes, ignoreErrors, out data, delimeter);
        }


        /// <summary>
        /// Convert DateTime to byte[] in format yyyyMMddHHmmss
        /// Seconds will be included
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [Obsolete]
        public static byte[] ToByteArray(this DateTime value)
        {
            return toByteArray(value);
        }

        /// <summary>
        /// Convert DateTime to byte[] in format yyyyMMddHHmmss
        /// </summary>
        /// <param name="value"></param>
        /// <param name="includeSeconds">If false the will be set to 00</param>
        /// <returns></returns>
        [Obsolete]
        public static byte[] ToByteArray(this DateTime value, bool includeSeconds)
        {
            return toByteArray(value, includeSeconds);
        }

        /// <summary>
        /// Convert byte date of format yyyyMMddHHmmss to DateTime
        /// Seconds will be included
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [Obsolete]
        public static DateTime ToDateTime(this byte[] value)
        {
            return toDateTime(value);
        }

        /// <summary>
        /// Append to byte array
        /// </summary>
        /// <param name="destination">The array to which to source should be appended</param>
        /// <param name="data">The source array.</param>
        /// <returns></returns>
        [Obsolete]
        public static byte[] Append(this byte[] destination, byte[] data)
        {
            return append(destination, data);
        }

        /// <summary>
        /// Append to byte array
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="data"></param>
        /// <param name="startOffset"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        [Obsolete]
        public static byte[] Append(this byte[] destination, byte[] data, int startOffset, int length)
        {
            return append(destination, data, startOffset, length);
        }

        /// <summary>
        /// Append to byte array
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        [Obsolete]
        public static byte[] Append(this byte[] destination, byte data)
        {
            return append(destination, data);
        }

        /// <summary>
        /// Indicates if byte array array1 is equals to array2
        /// </summary>
        /// <param name="array1"></param>
        /// <param name="array2"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        [Obsolete]
        public static Boolean IsEqualTo(this byte[] array1, byte[] array2, int length)
        {
            return isEqualTo(array1, array2, length);
        }

        /// <summary>
        /// Indicates if byte array array1 is equals to array2
        /// </summary>
        /// <param name="array1"></param>
        /// <param name="array2"></param>
        /// <returns></returns>
        [Obsolete]
        public static Boolean IsEqualTo(this byte[] array1, byte[] array2)
        {
            return isEqualTo(array1, array2);
        }
        #region RalnonoExtentionMethodnew
        /// <summary>
        /// The obsolete capitalised wrappers above forward to these methods. Without an endianness
        /// flag, every conversion here is big-endian, with the most significant byte first.
        /// </summary>
        public static byte[] toArray(this int value)
        {
            return toArray(value, false);
        }
        public static byte[] toArray(this int value, bool toLittleEndian)
        {
            // BitConverter uses the machine's byte order, so the bytes are reversed only when that
            // order differs from the requested one. Example: 0x01020304 big-endian gives {01, 02,
            // 03, 04}.
            var result = BitConverter.GetBytes(value);

            if (BitConverter.IsLittleEndian
                && toLittleEndian == false)
                Array.Reverse(result);

            if (BitConverter.IsLittleEndian == false
                && toLittleEndian == true)
                Array.Reverse(result);

            return result;
        }
        public static byte[] toArray(this UInt16 value, bool toLittleEndian)
        {
            var result = BitConverter.GetBytes(value);

            if (BitConverter.IsLittleEndian
                && toLittleEndian == false)
            {
                Array.Reverse(result);
            }

            if (BitConverter.IsLittleEndian == false
                && toLittleEndian == true)
                Array.Reverse(result);

            return result;
        }
        public static byte[] toArray(this UInt16 value)
        {
            return toArray(value, false);
        }
        public static byte[] toArray(this long value)
        {
            return toArray(value, false);
        }
        public static byte[] toArray(this long value, bool toLittleEndian)
        {
            var result = BitConverter.GetBytes(value);

            if (BitConverter.IsLittleEndian == true
                && toLittleEndian == false)
                Array.Reverse(result);
            else if (BitConverter.IsLittleEndian == false
                     && toLittleEndian == true)
                Array.Reverse(result);

            return result;
        }
        public static int toInt32(this byte[] value)
        {
            return toInt32(value, false);
        }
        public static UInt32 toUInt32(this byte[] value)
        {
            return toUInt32(value, false);
        }
        public static UInt32 toUInt32(this byte[] value, bool isLittleEndian)
        {
            // Works on a copy, so that the reversals below never change the caller's array.
            var newByteArray = new byte[value.Length];
            Array.Copy(value, 0, newByteArray, 0, value.Length);
            // A shorter array is zero-extended at its most significant end. Big-endian {12, 34}
            // becomes {00, 00, 12, 34}, which is 0x1234. A longer array keeps only its least
            // significant 4 bytes. Big-endian {01, 02, 03, 04, 05} gives 0x02030405.
            if (newByteArray.Length != 4)
            {
                if (isLittleEndian == false)
                    Array.Reverse(newByteArray);
                Array.Resize(ref newByteArray, 4);
                if (isLittleEndian == false)
                    Array.Reverse(newByteArray);
            }

            // Brings the 4 bytes into machine order for BitConverter.
            if (isLittleEndian == false && BitConverter.IsLittleEndian == true)
                Array.Reverse(newByteArray);

            if (isLittleEndian == true && BitConverter.IsLittleEndian == false)
                Array.Reverse(newByteArray);

            return BitConverter.ToUInt32(newByteArray, 0);
        }
        /// <summary>
        /// The separator is empty, so the hex pairs run together. {1A, 2B} gives "1A2B".
        /// </summary>
        public static String toStringExtension(this byte[] value)
        {
            return toString(value, "");
        }
        public static string toString(this byte[] value, String separator)
        {
            string result = string.Empty;

            // Both null and an empty array give an empty string rather than throwing.
            if (value == null)
                return "";

            for (int i = 0; i < value.Length; i++)
            {
                result += string.Format("{0:X2}", value[i]);
                // The separator goes only between bytes. {0A, FF} with " " gives "0A FF", with no
                // trailing separator.
                if (i < (value.Length - 1))
                    result += separator;
            }

            return result;
        }
        public static int toInt32(this byte[] value, bool isLittleEndian)
        {
            var newByteArray = new byte[value.Length];
            Array.Copy(value, 0, newByteArray, 0, value.Length);
            // Same widening as toUInt32. An input shorter than 4 bytes is zero-extended and so is
            // never negative: {FF} gives 255. Only a full 4-byte input with its top bit set is
            // negative.
            if (newByteArray.Length != 4)
            {
                if (isLittleEndian == false)
                    Array.Reverse(newByteArray);
                Array.Resize(ref newByteArray, 4);
                if (isLittleEndian == false)
                    Array.Reverse(newByteArray);
            }

            if (isLittleEndian == false && BitConverter.IsLittleEndian == true)
                Array.Reverse(newByteArray);

            if (isLittleEndian == true && BitConverter.IsLittleEndian == false)
                Array.Reverse(newByteArray);

            return BitConverter.ToInt32(newByteArray, 0);
        }
        public static long toInt64(this byte[] value)
        {
            return toInt64(value, false);
        }
        public static long toInt64(this byte[] value, bool isLittleEndian)
        {
            var newByteArray = new byte[value.Length];
            Array.Copy(value, 0, newByteArray, 0, value.Length);
            // Widens or truncates to 8 bytes, the same way toUInt32 does for 4.
            if (newByteArray.Length != 8)
            {
                if (isLittleEndian == false)
                    Array.Reverse(newByteArray);
                Array.Resize(ref newByteArray, 8);
                if (isLittleEndian == false)
                    Array.Reverse(newByteArray);
            }

            if (isLittleEndian == false && BitConverter.IsLittleEndian == true)
                Array.Reverse(newByteArray);

            if (isLittleEndian == true && BitConverter.IsLittleEndian == false)
                Array.Reverse(newByteArray);

            return BitConverter.ToInt64(newByteArray, 0);
        }
        public static UInt16 toUInt16(this byte[] value)
        {
            return toUInt16(value, false);
        }
        public static UInt16 toUInt16(this byte[] value, bool isLittleEndian)
        {
            var newByteArray = new byte[value.Length];
            Array.Copy(value, 0, newByteArray, 0, value.Length);
            // Widens or truncates to 2 bytes, the same way toUInt32 does for 4.
            if (newByteArray.Length != 2)
            {
                if (isLittleEndian == false)
                    Array.Reverse(newByteArray);
                Array.Resize(ref newByteArray, 2);
                if (isLittleEndian == false)
                    Array.Reverse(newByteArray);
            }

            if (isLittleEndian == false && BitConverter.IsLittleEndian == true)
                Array.Reverse(newByteArray);

            if (isLittleEndian == true && BitConverter.IsLittleEndian == false)
                Array.Reverse(newByteArray);

            return BitConverter.ToUInt16(newByteArray, 0);
        }
        public static byte[] toByteArray(this string stringBytes)
        {
            return toByteArray(stringBytes, false);
        }
        public static byte[] toByteArray(this string stringBytes, bool ignoreErrors)
        {
            byte[] data;
            string temp = "";
            int count = 0;

            // A null or whitespace-only input returns null, not an empty array.
            if (stringBytes == null || stringBytes.Trim() == "")
                return null;

            for (int i = 0; i < stringBytes.Length; i++)
            {
                // Only the space character is dropped. A tab or newline still takes a digit
                // position.
                if (stringBytes[i] == ' ') //remove all spaces.
                {
                }
                else
                {
                    // The remaining characters are regrouped into pairs. "1A2B3" becomes "1A 2B
                    // 3", which parses as 1A, 2B, 03.
                    if (count > 0)
                        if ((count % 2) == 0)
                            temp += " ";

                    temp += stringBytes[i].ToString();
                    count++;
                }
            }

            // Without ignoreErrors, one bad pair makes the whole result null. With it, that pair
            // is skipped.
            if (tryConvertToByteArray(temp, ignoreErrors, out data, ' ') == false)
                return null;

            return data;
        }
        public static bool tryConvertToByteArray(String stringBytes, bool ignoreErrors, out byte[] data, params char[] delimeter)
        {
            byte value;
            string test = "";
            List<byte> bytes = new List<byte>();
            // Tab, CR, LF and space. These are trimmed from each item only when ignoreErrors is
            // set.
            char[] trimChars = new char[] { (char)0x09, (char)0x0D, (char)0x0A, (char)0x20 };
            string[] byteStrings = null;

            // An empty params list falls back to a single space.
            if (delimeter.Length < 1)
                delimeter = new char[] { ' ' };

            // Consecutive delimiters produce empty items. These fail to parse, so "1A  2B" returns
            // false unless ignoreErrors is set.
            byteStrings = stringBytes.Split(delimeter);
            // data stays null on every failure path.
            data = null;

            foreach (string item in byteStrings)
            {
                test = item;
                if (ignoreErrors == true)
                    test = test.TrimStart(trimChars).TrimEnd(trimChars);

                // Each item must parse as hex no greater than FF, so "1FF" fails. A "0x" prefix is
                // not accepted.
                if (Byte.TryParse(test, System.Globalization.NumberStyles.HexNumber, null, out value) == false)
                {
                    if (ignoreErrors == true)
                        continue;
                    else
                        return false;
                }

                bytes.Add(value);
            }

            // This can be an empty array when ignoreErrors skipped every item.
            data = bytes.ToArray();
            return true;
        }
        public static byte[] toByteArray(this DateTime value)
        {
            return toByteArray(value, true);
        }
        public static byte[] toByteArray(this DateTime value, bool includeSeconds)
        {
            // The 14 decimal digits are read as hex pairs, so each pair becomes one byte whose hex
            // digits match the decimal digits. A minute of 45 becomes 0x45, and the whole result
            // is 7 bytes.
            string dateStr = "";
            if (includeSeconds)
                dateStr = value.ToString("yyyyMMddHHmmss");
            else
                dateStr = value.ToString("yyyyMMddHHmm") + "00";

            return toByteArray(dateStr);
        }
        public static DateTime toDateTime(this byte[] value)
        {
            // This is the inverse of toByteArray(DateTime). It needs exactly 7 bytes whose hex
            // digits are all decimal, otherwise ParseExact throws FormatException.
            string strDate = value.toStringExtension();
            return DateTime.ParseExact(strDate, "yyyyMMddHHmmss", null);
        }
        public static byte[] append(this byte[] destination, byte[] data)
        {
            return destination.append(data, 0, data.Length);
        }
        public static byte[] append(this byte[] destination, byte[] data, int startOffset, int length)
        {
            // Always allocates a new array and leaves both inputs unchanged. If startOffset plus
            // length runs past the end of data, BlockCopy throws.
            var storage = new byte[destination.Length + length];
            System.Buffer.BlockCopy(destination, 0, storage, 0, destination.Length);
            System.Buffer.BlockCopy(data, startOffset, storage, destination.Length, length);
            return storage;
        }
        public static byte[] append(this byte[] destination, byte data)
        {
            var storage = new byte[1 + destination.Length];
            System.Buffer.BlockCopy(destination, 0, storage, 0, destination.Length);
            storage[destination.Length] = data;
            return storage;
        }
        public static Boolean isEqualTo(this byte[] array1, byte[] array2, int lenght)
        {
            // A length of 0 returns false. Through the two-argument overload, two empty arrays
            // therefore compare unequal.
            if (lenght == 0)
                return false;
            // Only the first lenght bytes are compared. An array shorter than lenght gives false
            // instead of throwing.
            if (array1.Length < lenght)
                return false;
            if (array2.Length < lenght)
                return false;

            for (int i = 0; i < lenght; i++)
            {
                if (array1[i] != array2[i])
                    return false;
            }

            return true;
        }
        public static Boolean isEqualTo(this byte[] array1, byte[] array2)
        {
            // The lengths must match before the contents are compared.
            return array1.Length == array2.Length && array1.isEqualTo(array2, array2.Length);
        }
        public static byte[] xOr(this byte[] array1, byte[] array2)
        {
            // Arrays of different lengths throw a plain Exception rather than an
            // ArgumentException.
            if (array1.Length != array2.Length)
                throw new Exception("Array lenght are not equal!");

            byte[] result = new byte[array1.Length];

            for (int i = 0; i < array1.Length; i++)
                result[i] = (byte)(array1[i] ^ array2[i]);

            return result;
        }
        public static byte[] getComplement(this byte[] data)
        {
            byte[] result = new byte[data.Length];

            for (int i = 0; i < data.Length; i++)
            {
                // XOR with 0xFF flips every bit, the same as a bitwise NOT.
                result[i] = (byte)(0xFF ^ data[i]);
            }

            return result;
        }
        public static byte[] reverseBytesAndBits(this byte[] byteArray)
        {
            int length = byteArray.Length;
            byte[] result = new byte[length];

            // Reverses the byte order and also the bit order inside each byte, which mirrors the
            // whole array bit by bit. {01, 02} gives {40, 80}.
            for (int i = 0; i < byteArray.Length; i++)
                result[length - 1 - i] = reverseBits(byteArray[i]);

            return result;
        }
        public static byte reverseBits(this byte b)
        {
            // Mirrors the 8 bits without a loop, using 64-bit unsigned multiplies and a mask. The
            // ul suffixes keep the arithmetic in ulong. 0x01 gives 0x80, and 0x06 gives 0x60.
            return (byte)(((b * 0x80200802ul) & 0x0884422110ul) * 0x0101010101ul >> 32);
        }
        public static byte[] reverse(this byte[] byteArray)
        {
            // Copies before reversing, so the caller's array is left untouched.
            byte[] result = byteArray.Take(byteArray.Length).ToArray();
            // reference : http://social.msdn.microsoft.com/forums/en-US/csharpgeneral/thread/8e756d45-5d7b-4512-944a-ee3f6a22ae97
            Array.Reverse(result);
            return result;
        }
        public static byte[] rotateLeft(this byte[] data, int numberOfShift)
        {
            // A null or empty array throws ArgumentException.
            if (data == null || data.Length < 1)
                throw new ArgumentException("Invalid Argument!");

            // The array is treated as one big-endian bit string and rotated left one bit per pass.
            // A numberOfShift of zero or less returns a copy, and the work grows linearly with
            // numberOfShift.
            byte[] result = data.Take(data.Length).ToArray();
            int numberOfBytes = result.Length;

            // shift bits "numberOfShift" times.
            for (int j = 0; j < numberOfShift; j++)
            {
                byte carryBit = 0x00;
                // Walks from the last byte to the first, so each byte takes in the bit pushed out
                // of the byte to its right.
                for (int i = numberOfBytes - 1; i >= 0; i--)
                {
                    // the AND operation is to mask the bit that get out. each bytes should have the same lenght!
                    ushort value = (ushort)(result[i] << 1);
                    result[i] = (byte)((value & 0xFF) | carryBit);
                    // The ninth bit of the shifted value, which is 0 or 1.
                    carryBit = (byte)((value & 0xFFFF) >> 8);
                }
                // The bit pushed out of byte 0 wraps into the low bit of the last byte. {80, 01}
                // rotated once gives {00, 03}.
                result[numberOfBytes - 1] |= carryBit; // concatenate the out bit to the first byte
            }

            return result;
        }
        public static List<TagLengthValue> extractTagLengthValue(this byte[] rawTlv)
        {
            int i, lenOfLength, length;
            TagLengthValue tlv;

            List<TagLengthValue> tlvList = new List<TagLengthValue>();

            // An element needs at least a tag byte and a length byte, so a single trailing byte is
            // ignored. Only one-byte tags are supported.
            for (i = 0; i + 1 < rawTlv.Length; )
            {
                // When the high bit of the length byte is set, its low 4 bits give the number of
                // following length bytes, read big-endian. 82 01 00 gives a length of 256.
                if ((rawTlv[i + 1] & 0x80) == 0x80)
                {
                    lenOfLength = (rawTlv[i + 1] & 0x0F);
                    length = rawTlv.Skip(i + 2).Take(lenOfLength).ToArray().toInt32();
                }
                else
                {
                    lenOfLength = 0;
                    length = rawTlv[i + 1];
                }

                //fetch the TLV
                tlv = new TagLengthValue(rawTlv.Skip(i).Take(2 + lenOfLength + length).ToArray());
                tlvList.Add(tlv);

                // Advances past the tag byte, the length byte, any extra length bytes and the
                // value.
                i += (2 + lenOfLength + length);
            }

            return tlvList;
        }
        #endregion
    }
}
