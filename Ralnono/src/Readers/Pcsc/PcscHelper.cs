using System;

namespace Ralnono.Readers.Pcsc
{
    /// <summary>
    /// Driver details of a reader as PC/SC reports them.
    /// </summary>
    public class DriverDetails
    {
        private string _version;

        /// <summary>
        /// Driver version as "major.minor.build"
        /// </summary>
        public string version
        {
            get { return _version; }
            set { _version = value; }
        }
    }

    /// <summary>
    /// This class contains PC/SC helper functions.
    /// </summary>
    public class PcscHelper
    {
        /// <summary>
        /// Read the reader's driver version, SCARD_ATTR_VENDOR_IFD_VERSION, over a direct connection.
        /// </summary>
        /// <param name="readerName">PC/SC name of the reader</param>
        /// <returns>The driver details</returns>
        public static DriverDetails getDriverDetails(string readerName)
        {
            Acr1251U_Acr39U reader = new Acr1251U_Acr39U();
            reader.readerName = readerName;
            try
            {
                reader.connectDirect();
                // A little endian DWORD 0xMMmmbbbb: major, minor and build number.
                uint version = reader.getAttribute(WinScard.SCARD_ATTR_VENDOR_IFD_VERSION).toUInt32(true);
                DriverDetails driverDetails = new DriverDetails();
                driverDetails.version = String.Format("{0}.{1}.{2}", version >> 24, (version >> 16) & 0xFF, version & 0xFFFF);
                return driverDetails;
            }
            finally
            {
                reader.disconnect();
            }
        }
    }
}
