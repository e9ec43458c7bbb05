using System;
using System.Runtime.InteropServices;

namespace Ralnono.Readers.Pcsc
{
    /// <summary>
    /// The PC/SC calls of winscard.dll. Under Mono, Ralnono.dll.config maps the DLL to pcsclite,
    /// whose DWORD and handles are as wide as a pointer on 64-bit Linux, so they are IntPtr here.
    /// </summary>
    internal static class WinScard
    {
        internal const int SCARD_SCOPE_SYSTEM = 2;
        internal const int SCARD_SHARE_DIRECT = 3;
        internal const int SCARD_PROTOCOL_UNDEFINED = 0;
        internal const int SCARD_LEAVE_CARD = 0;
        internal const int SCARD_ATTR_VENDOR_IFD_VERSION = 0x00010102;

        [DllImport("winscard.dll")]
        internal static extern IntPtr SCardEstablishContext(IntPtr dwScope, IntPtr pvReserved1, IntPtr pvReserved2, out IntPtr phContext);

        [DllImport("winscard.dll")]
        internal static extern IntPtr SCardReleaseContext(IntPtr hContext);

        [DllImport("winscard.dll", CharSet = CharSet.Ansi)]
        internal static extern IntPtr SCardListReaders(IntPtr hContext, string mszGroups, byte[] mszReaders, ref IntPtr pcchReaders);

        [DllImport("winscard.dll", CharSet = CharSet.Ansi)]
        internal static extern IntPtr SCardConnect(IntPtr hContext, string szReader, IntPtr dwShareMode, IntPtr dwPreferredProtocols, out IntPtr phCard, out IntPtr pdwActiveProtocol);

        [DllImport("winscard.dll")]
        internal static extern IntPtr SCardDisconnect(IntPtr hCard, IntPtr dwDisposition);

        [DllImport("winscard.dll")]
        internal static extern IntPtr SCardControl(IntPtr hCard, IntPtr dwControlCode, byte[] pbSendBuffer, IntPtr cbSendLength, byte[] pbRecvBuffer, IntPtr cbRecvLength, out IntPtr lpBytesReturned);

        [DllImport("winscard.dll")]
        internal static extern IntPtr SCardGetAttrib(IntPtr hCard, IntPtr dwAttrId, byte[] pbAttr, ref IntPtr pcbAttrLen);

        /// <summary>
        /// SCARD_CTL_CODE as the platform's PC/SC defines it.
        /// </summary>
        internal static IntPtr controlCode(int code)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                return (IntPtr)(0x310000 | code << 2);
            return (IntPtr)(0x42000000 + code);
        }

        /// <summary>
        /// Throws PcscException unless the call returned SCARD_S_SUCCESS. A Windows LONG is 32 bits,
        /// so only the low 32 bits of the return value count.
        /// </summary>
        internal static void check(IntPtr returnValue, string function)
        {
            int returnCode = unchecked((int)returnValue.ToInt64());
            if (returnCode != 0)
                throw new PcscException(String.Format("{0} failed: 0x{1:X8}", function, returnCode), returnCode);
        }
    }
}
