using System;

namespace Ralnono
{
    /// <summary>
    /// This class represent an exception signalled when a device is not currently connected
    /// </summary>
    public class NotConnectedToDeviceException : Exception
    {
        /// <summary>
        /// Message returns this field verbatim. It is set only by the constructor and may be null.
        /// </summary>
        protected string _Message;
        /// <summary>
        /// Message property
        /// </summary>
        public override string Message
        {
            get { return _Message; }
        }

        /// <summary>
        /// default Constructor
        /// </summary>
        /// <param name="message"></param>
        public NotConnectedToDeviceException(string message)
        {
            _Message = message;
        }
    }
}
