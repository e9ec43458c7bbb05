using System;
using System.Linq;

namespace Ralnono
{
    /// <summary>
    /// This class will signal device operations error.
    /// </summary>
    public class DeviceOperationException : Exception
    {
        /// <summary>
        /// Stays null after the default constructor.
        /// </summary>
        private byte[] _returnData;
        private string _message = "";

        /// <summary>
        /// Default constructor
        /// </summary>
        public DeviceOperationException()
            : base()
        { }

        /// <summary>
        /// Constructor with parameter.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="returnData"></param>
        public DeviceOperationException(string message, byte[] returnData)
        {
            // The text is kept locally and reported through the Message override below, not
            // through the base Exception.
            _message = message;
            _returnData = returnData;
        }

        /// <summary>
        /// message property from base
        /// </summary>
        public override string Message
        {
            get { return _message; }
        }

        /// <summary>
        /// return Data
        /// </summary>
        public virtual byte[] returnDate
        {
            // Returns the caller's array by reference, or null when the default constructor was
            // used.
            get { return _returnData; }
        }
    }
}
