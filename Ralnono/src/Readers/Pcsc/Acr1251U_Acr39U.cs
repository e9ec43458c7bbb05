using System;
using System.Text;

namespace Ralnono.Readers.Pcsc
{
    /// <summary>
    /// PC/SC access to the ACR1251U and ACR39U reader models.
    /// </summary>
    public class Acr1251U_Acr39U
    {
        private IntPtr _context = IntPtr.Zero;
        private IntPtr _card = IntPtr.Zero;
        private string _readerName;

        /// <summary>
        /// Default constructor; nothing is connected until connectDirect.
        /// </summary>
        public Acr1251U_Acr39U()
        { }

        /// <summary>
        /// PC/SC name of the reader that connectDirect connects to
        /// </summary>
        public string readerName
        {
            get { return _readerName; }
            set { _readerName = value; }
        }

        /// <summary>
        /// Get the names of the readers that PC/SC knows now.
        /// </summary>
        /// <returns>The reader names</returns>
        public string[] getReaderList()
        {
            IntPtr context;
            WinScard.check(WinScard.SCardEstablishContext((IntPtr)WinScard.SCARD_SCOPE_SYSTEM, IntPtr.Zero, IntPtr.Zero, out context), "SCardEstablishContext");
            try
            {
                // The first call gives the length of the multi-string, the second fills it.
                IntPtr length = IntPtr.Zero;
                WinScard.check(WinScard.SCardListReaders(context, null, null, ref length), "SCardListReaders");
                byte[] readers = new byte[length.ToInt64()];
                WinScard.check(WinScard.SCardListReaders(context, null, readers, ref length), "SCardListReaders");
                return Encoding.ASCII.GetString(readers, 0, (int)length).Split(new char[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
            }
            finally
            {
                WinScard.SCardReleaseContext(context);
            }
        }

        /// <summary>
        /// Connect to readerName directly, with no protocol, so that no card is needed.
        /// </summary>
        public void connectDirect()
        {
            IntPtr protocol;
            if (_context == IntPtr.Zero)
                WinScard.check(WinScard.SCardEstablishContext((IntPtr)WinScard.SCARD_SCOPE_SYSTEM, IntPtr.Zero, IntPtr.Zero, out _context), "SCardEstablishContext");
            WinScard.check(WinScard.SCardConnect(_context, _readerName, (IntPtr)WinScard.SCARD_SHARE_DIRECT,
                (IntPtr)WinScard.SCARD_PROTOCOL_UNDEFINED, out _card, out protocol), "SCardConnect");
        }

        /// <summary>
        /// Ask the connected ACR1251U for its firmware with the escape command E0 00 00 18 00.
        /// </summary>
        /// <returns>The reader's answer: E1 00 00 00, the firmware's length and its ASCII bytes</returns>
        public byte[] getAcr1251UFirmwareVersion()
        {
            byte[] command = { 0xE0, 0x00, 0x00, 0x18, 0x00 };
            byte[] response = new byte[262];
            IntPtr length;
            WinScard.check(WinScard.SCardControl(_card, WinScard.controlCode(3500), command, (IntPtr)command.Length,
                response, (IntPtr)response.Length, out length), "SCardControl");
            Array.Resize(ref response, (int)length);
            return response;
        }

        /// <summary>
        /// Get a reader attribute of the connected reader.
        /// </summary>
        internal byte[] getAttribute(int attributeId)
        {
            byte[] value = new byte[64];
            IntPtr length = (IntPtr)value.Length;
            WinScard.check(WinScard.SCardGetAttrib(_card, (IntPtr)attributeId, value, ref length), "SCardGetAttrib");
            Array.Resize(ref value, (int)length);
            return value;
        }

        /// <summary>
        /// End the connection and release the PC/SC context.
        /// </summary>
        public void disconnect()
        {
            if (_card != IntPtr.Zero)
                WinScard.SCardDisconnect(_card, (IntPtr)WinScard.SCARD_LEAVE_CARD);
            if (_context != IntPtr.Zero)
                WinScard.SCardReleaseContext(_context);
            _card = IntPtr.Zero;
            _context = IntPtr.Zero;
        }
    }
}
