/*
 * Checks the hashing and cipher helpers. SHA-1 is taken of a file, of a file another stream holds
 * open, and of a byte range. The tests also cover a password-and-salt encrypt and decrypt round
 * trip with a wrong password, and known-answer and round-trip checks for triple DES in ECB and CBC
 * and for single DES.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Ralnono;
using Xunit;

namespace Tests
{
    public class CryptoTests
    {
        /// <summary>
        /// Expected digest of the three ASCII bytes "abc", which every SHA-1 case below hashes.
        /// </summary>
        private static readonly byte[] _sha1Abc = "A9993E364706816ABA3E25717850C26C9CD0D89D".toByteArray();

        [Fact]
        public void sha1OfFileAndByteRange()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "abc");
            Assert.Equal(_sha1Abc, RalnonoHelper.computeSHA1(file, 20));
            // A file that another reader holds open, sharing it for reading only.
            using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                Assert.Equal(_sha1Abc, RalnonoHelper.computeSHA1(file, 20));
            // A length argument of 0 yields null rather than a digest.
            Assert.Null(RalnonoHelper.computeSHA1(file, 0));
            // Offset 1 and count 3 pick "abc" out of "xabcx".
            Assert.Equal(_sha1Abc, RalnonoHelper.computeSHA1(Encoding.ASCII.GetBytes("xabcx"), 1, 3));
            File.Delete(file);
            // A file that no longer exists must fail with a plain Exception.
            Assert.Throws<Exception>(() => RalnonoHelper.computeSHA1(file, 20));
        }

        [Fact]
        public void aesRoundTripAndWrongPassword()
        {
            byte[] plain = Encoding.ASCII.GetBytes("twenty bytes of data");
            byte[] cipher = RalnonoHelper.encrypt(plain, "salt1234", "secret");
            // 20 plain bytes come out as 32, the next multiple of 16.
            Assert.Equal(32, cipher.Length);
            Assert.Equal(plain, RalnonoHelper.decrypt(cipher, "salt1234", "secret"));
            Assert.Throws<CryptographicException>(() => RalnonoHelper.decrypt(cipher, "salt1234", "wrong"));
        }

        [Fact]
        public void desAndTripleDesKnownAnswers()
        {
            // Spaces are ignored, so the key is 24 bytes in three groups of 8.
            byte[] key = "0123456789ABCDEF 23456789ABCDEF01 456789ABCDEF0123".toByteArray();
            byte[] plain = Encoding.ASCII.GetBytes("The qufck brown fox jump");
            byte[] cipher = "A826FD8CE53B855F CCE21C8112256FE6 68D5C05DD9B6B900".toByteArray();
            // A 24-byte plain text, three 8-byte blocks, gives 24 cipher bytes in ECB with no
            // extra padding block.
            Assert.Equal(cipher, Chain3DES.Encrypt_3DES(plain, key, 24, CipherMode.ECB, 24));
            Assert.Equal(plain, Chain3DES.Decrypt_3DES(cipher, key, 24, CipherMode.ECB, 24));
            byte[] iv = "1122334455667788".toByteArray();
            byte[] cbc = "D9DA2D29B4B07DC3 681C146D283220D4".toByteArray();
            Assert.Equal(cbc, Chain3DES.Encrypt_3DES(plain, key, iv, 24, CipherMode.CBC, 16));
            Assert.Equal(plain, Chain3DES.Decrypt_3DES(Chain3DES.Encrypt_3DES(plain, key, iv, 24, CipherMode.CBC, 24), key, iv, 24, CipherMode.CBC, 24));

            byte[] desKey = "133457799BBCDFF1".toByteArray();
            // A single 8-byte block under single DES in ECB.
            Assert.Equal("85278D7EC514744A".toByteArray(), Chain3DES.Encrypt_DES("0123456789ABCDEF".toByteArray(), desKey, 8, CipherMode.ECB));
            Assert.Equal("0123456789ABCDEF".toByteArray(), Chain3DES.Decrypt_DES("85278D7EC514744A".toByteArray(), desKey, 8, CipherMode.ECB));
            // A padded 16-byte DES block decrypts back to the first 8 bytes.
            Assert.Equal("0123456789ABCDEF".toByteArray(), Chain3DES.Decrypt_DES("85278D7EC514744A FDF2E174492922F8".toByteArray(), desKey, 16, CipherMode.ECB));
        }
    }
}
