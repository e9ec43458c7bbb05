using System;

namespace Ralnono.Readers.Pcsc
{
    /// <summary>
    /// This exception will be signalled when a PC/SC call fails.
    /// </summary>
    public class PcscException : Exception
    {
        private int _returnCode;
        private string _message = "";

        /// <summary>
        /// Constructor with parameter.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="returnCode">PC/SC return code of the failed call</param>
        public PcscException(string message, int returnCode)
        {
            _message = message;
            _returnCode = returnCode;
        }

        /// <summary>
        /// message property from base
        /// </summary>
        public override string Message
        {
            get { return _message; }
        }

        /// <summary>
        /// PC/SC return code of the failed call, e.g. 0x8010002E when no reader is available.
        /// </summary>
        public int returnCode
        {
            get { return _returnCode; }
        }
    }
}
