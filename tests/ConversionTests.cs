/*
 * Checks text and number conversions. Hex text becomes bytes with or without separators, in strict
 * mode (null on any bad field) and lenient mode (bad fields skipped). Bytes become hex text again.
 * Integers become bytes and back in both byte orders, and a DateTime becomes bytes whose hex
 * digits spell its decimal fields.
 */
using System;
using Ralnono;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Hex text, numbers and dates to bytes and back.
    /// </summary>
    public class ConversionTests
    {
        [Fact]
        public void hexTextToBytesAndBack()
        {
            Assert.Equal(new byte[] { 0x11, 0x22, 0x33 }, RalnonoHelper.getBytes("11:22:33", ':'));
            // The lenient flag drops the "zz" field, and the spaces around "11" are trimmed.
            Assert.Equal(new byte[] { 0x11, 0x22 }, RalnonoHelper.getBytes(" 11 ;zz; 22", true, ';'));
            // With no separator, whitespace is ignored and the digits are paired: "112233".
            Assert.Equal(new byte[] { 0x11, 0x22, 0x33 }, RalnonoHelper.getBytes("1122 33"));
            // With true, each byte is followed by a space, including the last.
            Assert.Equal("1A 02 ", RalnonoHelper.byteAsString(new byte[] { 0x1A, 0x02 }, true));
            Assert.Equal("0F", RalnonoHelper.byteAsString((byte)0x0F));
            Assert.Equal(new byte[] { 0xAB, 0xCD }, "AB CD".toByteArray());
            Assert.Equal("AB:CD", new byte[] { 0xAB, 0xCD }.toString(":"));
            // This overload puts nothing between the bytes.
            Assert.Equal("ABCD", new byte[] { 0xAB, 0xCD }.toStringExtension());
            byte[] data;
            Assert.True(RalnonoExtensionMethod.tryConvertToByteArray("11-22", false, out data, '-'));
            Assert.Equal(new byte[] { 0x11, 0x22 }, data);
        }

        [Fact]
        public void hexTextRulesForBadAndOddInput()
        {
            // Strict parsing fails on an empty field or bad digits; lenient parsing skips them.
            Assert.Null(RalnonoHelper.getBytes("11::22", ':'));
            // Text that is only whitespace yields null, not an empty array.
            Assert.Null(RalnonoHelper.getBytes("   "));
            Assert.Null("11 zz".toByteArray());
            Assert.Equal(new byte[] { 0x11 }, "11 zz".toByteArray(true));
            byte[] data;
            Assert.False(RalnonoExtensionMethod.tryConvertToByteArray("11-2x", false, out data, '-'));
            // On failure the out array is set to null.
            Assert.Null(data);
            // An odd digit count leaves the last digit as a byte of its own.
            Assert.Equal(new byte[] { 0x12, 0x03 }, RalnonoHelper.getBytes("123"));
            // A null array prints as an empty string.
            Assert.Equal("", ((byte[])null).toString(":"));
        }

        [Fact]
        public void byteAsStringRangePastTheEndIsZeroFilled()
        {
            byte[] data = { 0x01, 0x02 };
            // Starting at index 1 and taking 3 bytes reads 0x02, then two bytes past the end,
            // which come out as "00".
            Assert.Equal("020000", RalnonoHelper.byteAsString(data, 1, 3, false));
            // The source array is not grown to fill the range.
            Assert.Equal(2, data.Length);
        }

        [Fact]
        public void numbersAndDatesToBytesAndBack()
        {
            // The default is big-endian: 0x0102 = 258.
            Assert.Equal(258, RalnonoHelper.byteToInt(new byte[] { 0x01, 0x02 }));
            Assert.Equal(258, RalnonoHelper.byteToInt(new byte[] { 0x02, 0x01 }, true));
            Assert.Equal(new byte[] { 0, 0, 1, 2 }, RalnonoHelper.intToByte(258));
            // The uint overload keeps the top bit as 0x80 without a sign issue.
            Assert.Equal(new byte[] { 0x80, 0, 0, 1 }, RalnonoHelper.intToByte(0x80000001u));
            Assert.Equal(new byte[] { 0, 0, 1, 2 }, 258.toArray());
            Assert.Equal(new byte[] { 2, 1, 0, 0 }, 258.toArray(true));
            Assert.Equal(new byte[] { 2, 1 }, ((ushort)0x0102).toArray(true));
            Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 0, 1, 2 }, 258L.toArray());
            // With true the bytes are little-endian, so { 0x01, 0x02 } reads as 0x0201 = 513.
            Assert.Equal(513, new byte[] { 0x01, 0x02 }.toInt32(true));
            Assert.Equal(uint.MaxValue, new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }.toUInt32());
            Assert.Equal(256L, new byte[] { 0x01, 0x00 }.toInt64());
            // Three bytes keep the last two, 0x0203.
            Assert.Equal((ushort)0x0203, new byte[] { 0x01, 0x02, 0x03 }.toUInt16());

            DateTime when = new DateTime(2024, 3, 5, 13, 45, 30);
            // Each field's decimal digits become hex digits: 2024 gives 0x20 0x24 and 13:45:30
            // gives 0x13 0x45 0x30.
            Assert.Equal(new byte[] { 0x20, 0x24, 0x03, 0x05, 0x13, 0x45, 0x30 }, when.toByteArray());
            // False leaves the seconds byte as 0x00.
            Assert.Equal(new byte[] { 0x20, 0x24, 0x03, 0x05, 0x13, 0x45, 0x00 }, when.toByteArray(false));
            Assert.Equal(when, when.toByteArray().toDateTime());
        }

        [Fact]
        public void byteToIntSignAndLongInput()
        {
            // All bits set gives -1, so the result is signed.
            Assert.Equal(-1, RalnonoHelper.byteToInt(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }));
            // Longer input keeps the low-order bytes.
            Assert.Equal(0x02030405, RalnonoHelper.byteToInt(new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05 }));
        }
    }
}
