/*
 * Exercises the PC/SC reader wrapper against the readers that pcscd lists. It covers listing
 * reader names, opening a direct connection to read the contactless reader's firmware through an
 * escape command, and looking up driver details by reader name. Failures in the PC/SC layer
 * surface as PcscException with the returned code.
 */
using System.Linq;
using System.Text;
using Ralnono.Readers.Pcsc;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Against the stand-in readers under pcscd (stubs/run).
    /// </summary>
    public class PcscTests
    {
        [Fact]
        public void readersFirmwareAndDriverVersion()
        {
            Acr1251U_Acr39U reader = new Acr1251U_Acr39U();
            Assert.Equal(new[] { "RALNONO ACR1251CL 00 00", "RALNONO ACR39U 00 00" }, reader.getReaderList());

            // The name has to be set before connectDirect, which connects to the reader named
            // here.
            reader.readerName = "RALNONO ACR1251CL 00 00";
            reader.connectDirect();
            byte[] answer = reader.getAcr1251UFirmwareVersion();
            reader.disconnect();
            // The fixed five-byte header ends in 15, which matches the 15 bytes of ASCII firmware
            // text read from offset 5.
            Assert.Equal(new byte[] { 0xE1, 0x00, 0x00, 0x00, 15 }, answer.Take(5));
            Assert.Equal("ACR1251CL_V1.08", Encoding.ASCII.GetString(answer, 5, 15));

            Assert.Equal("4.3.18", PcscHelper.getDriverDetails("RALNONO ACR39U 00 00").version);
        }

        [Fact]
        public void unknownReaderOrNoConnectionGivesPcscException()
        {
            Assert.Equal(unchecked((int)0x80100009), Assert.Throws<PcscException>(() => PcscHelper.getDriverDetails("RALNONO ACR1251DI 00 00")).returnCode);
            // Not connected: the escape command has no card handle to go to.
            Assert.Throws<PcscException>(() => new Acr1251U_Acr39U().getAcr1251UFirmwareVersion());
        }
    }
}
