/*
 * Checks that the package helper adds parts to a zip from a file path, from a list of part
 * descriptions or from a byte array, and extracts them again from a path or from a stream. Each
 * add reports the SHA-1 of the bytes it wrote. Each extract reports the XOR of the SHA-1s of the
 * parts it wrote, so the expected hash for a multi-part extract is built by XOR-ing per-part
 * hashes. All three adds go to one zip in a fresh temp folder, and every later step reads that
 * same archive.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Ralnono;
using Xunit;

namespace Tests
{
    public class PackageTests
    {
        /// <summary>
        /// Hashes the ASCII bytes of the text over its whole length, giving the expected hash of a
        /// part that holds that text.
        /// </summary>
        private static byte[] sha1(string text)
        {
            byte[] data = Encoding.ASCII.GetBytes(text);
            return RalnonoHelper.computeSHA1(data, 0, data.Length);
        }

        [Fact]
        public void addExtractAndHashZipParts()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string a = Path.Combine(folder, "a.txt"), b = Path.Combine(folder, "b.txt"), zip = Path.Combine(folder, "p.zip");
            File.WriteAllText(a, "abc");
            File.WriteAllText(b, "bc");
            byte[] hash;

            // The "docs" argument places the part under a docs folder, which is why its extracted
            // copy is found at out/docs/a.txt.
            RalnonoHelper.addFileToZip(zip, a, "docs", out hash);
            Assert.Equal(sha1("abc"), hash);
            RalnonoHelper.addFileToZip(zip, new List<PackagePartInfo> { new PackagePartInfo(b, "/b.txt") }, out hash);
            Assert.Equal(sha1("bc"), hash);
            RalnonoHelper.addFileToZip(zip, Encoding.ASCII.GetBytes("cd"), "/c.bin", out hash);
            Assert.Equal(sha1("cd"), hash);

            // Read once so that the stream-based extracts below start from the finished archive
            // without reopening the file.
            byte[] zipBytes = File.ReadAllBytes(zip);
            // Excluded parts are neither written nor hashed.
            string output = Path.Combine(folder, "out");
            // The exclusion is written C.BIN while the part is /c.bin, yet c.bin is still missing
            // afterwards, so excluded names match without regard to case.
            RalnonoHelper.extractZip(zip, output, new List<string> { "C.BIN" }, out hash);
            Assert.Equal(sha1("abc").xOr(sha1("bc")), hash);
            Assert.Equal("abc", File.ReadAllText(Path.Combine(output, "docs", "a.txt")));
            Assert.Equal("bc", File.ReadAllText(Path.Combine(output, "b.txt")));
            Assert.False(File.Exists(Path.Combine(output, "c.bin")));

            using (Stream stream = new MemoryStream(zipBytes))
            {
                RalnonoHelper.extractZip(stream, Path.Combine(folder, "all"), null, out hash);
                Assert.Equal(sha1("abc").xOr(sha1("bc")).xOr(sha1("cd")), hash);
            }
            using (Stream stream = new MemoryStream(zipBytes))
            {
                Assert.Equal("cd", Encoding.ASCII.GetString(RalnonoHelper.extractZipPart(stream, "/c.bin", out hash)));
            }
            // Extracting one part by name returns only its bytes and sets the hash to that part's
            // SHA-1 alone.
            Assert.Equal("bc", Encoding.ASCII.GetString(RalnonoHelper.extractZipPart(zip, "/b.txt", out hash)));
            Assert.Equal(sha1("bc"), hash);
        }
    }
}
