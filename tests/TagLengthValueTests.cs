/*
 * Checks the tag-length-value encoder and both parsers against each other. Lengths up to 0x7F take
 * one byte, and longer ones take a 0x8n prefix followed by n length bytes. A buffer built from one
 * short and one long TLV is parsed by the static helper and by the byte-array extension, and each
 * must give the same two entries. Malformed input must throw.
 */
using System;
using System.Linq;
using Ralnono;
using Xunit;

namespace Tests
{
    public class TagLengthValueTests
    {
        [Fact]
        public void generateAndParseShortAndLongForms()
        {
            byte[] shortValue = { 1, 2, 3 };
            byte[] longValue = Enumerable.Repeat((byte)0xAA, 300).ToArray();
            Assert.Equal(new byte[] { 0x5A, 0x03, 1, 2, 3 }, RalnonoHelper.generateTagLengthValue(0x5A, shortValue));
            byte[] longTlv = RalnonoHelper.generateTagLengthValue(0x6F, longValue);
            // 300 is 0x012C, which needs two length bytes, so the prefix is 0x82 followed by 0x01
            // 0x2C.
            Assert.Equal(new byte[] { 0x6F, 0x82, 0x01, 0x2C }, longTlv.Take(4).ToArray());
            // 200 is above 0x7F but fits in one byte, so the length is encoded as 0x81 then 0xC8.
            Assert.Equal(new byte[] { 0x81, 0xC8 }, RalnonoHelper.generateTagLengthValue(0x01, new byte[200]).Skip(1).Take(2).ToArray());

            byte[] raw = RalnonoHelper.generateTagLengthValue(0x5A, shortValue).append(longTlv);
            foreach (var tlvs in new[] { RalnonoHelper.parseTagLengthValue(raw), raw.extractTagLengthValue() })
            {
                Assert.Equal(2, tlvs.Count);
                Assert.Equal(0x5A, tlvs[0].tag);
                Assert.Equal(shortValue, tlvs[0].value);
                Assert.Equal(0x6F, tlvs[1].tag);
                Assert.Equal(300, tlvs[1].length);
            }
            Assert.Equal(longValue, new TagLengthValue(longTlv).value);

            // Returns the length itself when it fits the short form, and the 0x8n byte otherwise;
            // 0x10000 needs three bytes and 0x1000000 needs four.
            Assert.Equal(0x7F, RalnonoHelper.getLengthFormat(0x7F));
            Assert.Equal(0x81, RalnonoHelper.getLengthFormat(200));
            Assert.Equal(0x82, RalnonoHelper.getLengthFormat(300));
            Assert.Equal(0x83, RalnonoHelper.getLengthFormat(0x10000));
            Assert.Equal(0x84, RalnonoHelper.getLengthFormat(0x1000000));
        }

        [Fact]
        public void invalidTagLengthValueIsRefused()
        {
            // A zero length must throw exactly the base Exception type, since Assert.Throws does
            // not accept derived types.
            Assert.Throws<Exception>(() => RalnonoHelper.parseTagLengthValue(new byte[] { 0x5A, 0x00 }));
            // The value runs past the end, or the long length bytes are missing.
            Assert.Throws<ArgumentException>(() => RalnonoHelper.parseTagLengthValue(new byte[] { 0x5A, 0x05, 1, 2 }));
            Assert.Throws<ArgumentException>(() => RalnonoHelper.parseTagLengthValue(new byte[] { 0x5A, 0x84, 1 }));
            // The constructor applies the same checks: a value one byte short, and a 0x84 prefix
            // followed by only one of its four length bytes.
            Assert.Throws<ArgumentException>(() => new TagLengthValue(new byte[] { 0x5A, 0x01 }));
            Assert.Throws<ArgumentException>(() => new TagLengthValue(new byte[] { 0x5A, 0x84, 0x01 }));
        }
    }
}
