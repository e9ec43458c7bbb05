/*
 * Checks the RalnonoHelper and extension helpers for byte arrays: appending, comparing, XOR,
 * complement, bit and byte reversal and rotation. It also checks their errors on mismatched or
 * empty input.
 */
using System;
using Ralnono;
using Xunit;

namespace Tests
{
    public class ByteArrayTests
    {
        [Fact]
        public void byteArrayOperations()
        {
            byte[] a = { 0x01, 0x02 };
            Assert.Equal(new byte[] { 1, 2, 3 }, RalnonoHelper.appendArrays(a, new byte[] { 3 }));
            Assert.Equal(new byte[] { 1, 2, 4 }, RalnonoHelper.appendArrays(a, (byte)4));
            // The ref overload replaces a with the longer array, so a is { 1, 2, 3 } from here on.
            RalnonoHelper.appendArrays(ref a, (byte)3);
            Assert.Equal(new byte[] { 1, 2, 3 }, a);
            Assert.Equal(new byte[] { 1, 2, 3, 8, 9 }, a.append(new byte[] { 7, 8, 9 }, 1, 2));
            Assert.Equal(new byte[] { 1, 2, 3, 7 }, a.append((byte)7));
            Assert.True(a.isEqualTo(new byte[] { 1, 2, 3 }));
            // A longer array is not equal to its own first bytes.
            Assert.False(a.isEqualTo(new byte[] { 1, 2 }));
            Assert.False(a.isEqualTo(new byte[] { 1, 3 }));
            // Each byte is XORed with its partner: 0xF0 ^ 0x0E = 0xFE and 0xFF ^ 0xF0 = 0x0F.
            Assert.Equal(new byte[] { 0xFE, 0x0F }, new byte[] { 0xF0, 0xFF }.xOr(new byte[] { 0x0E, 0xF0 }));
            Assert.Equal(new byte[] { 0xF0, 0x00 }, new byte[] { 0x0F, 0xFF }.getComplement());
            Assert.Equal((byte)0x80, ((byte)0x01).reverseBits());
            // The byte order is reversed to { 0x02, 0x01 }, then each byte's bits: 0x02 becomes
            // 0x40 and 0x01 becomes 0x80.
            Assert.Equal(new byte[] { 0x40, 0x80 }, new byte[] { 0x01, 0x02 }.reverseBytesAndBits());
            Assert.Equal(new byte[] { 3, 2, 1 }, a.reverse());
            Assert.Equal(new byte[] { 1, 2, 3 }, a);
            // The bit shifted out of the first byte comes back into the last one.
            Assert.Equal(new byte[] { 0x00, 0x03 }, new byte[] { 0x80, 0x01 }.rotateLeft(1));
        }

        [Fact]
        public void byteArrayOperationErrors()
        {
            // Throws.Exception matches only the exact type, so a mismatched length must throw a
            // plain Exception.
            Assert.Throws<Exception>(() => new byte[] { 1 }.xOr(new byte[] { 1, 2 }));
            Assert.Throws<ArgumentException>(() => new byte[0].rotateLeft(1));
            // A compare length of zero counts as not equal.
            Assert.False(new byte[] { 1 }.isEqualTo(new byte[] { 1 }, 0));
            Assert.False(new byte[] { 1 }.isEqualTo(new byte[] { 1, 2 }));
        }
    }
}
