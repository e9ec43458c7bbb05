using System;

namespace Ralnono
{
    /// <summary>
    /// This class represent error if no smart card found
    /// </summary>
    public class NoCardFoundException : Exception
    {
        /// <summary>
        /// Message returns this field rather than the base text. The default constructor sets it to
        /// an empty string.
        /// </summary>
        protected string _Message;

        /// <summary>
        /// Message
        /// </summary>
        public override string Message
        {
            get { return _Message; }
        }

        /// <summary>
        /// default constructor
        /// </summary>
        public NoCardFoundException()
        {
            _Message = "";
        }

        /// <summary>
        /// Constructor with message parameter
        /// </summary>
        /// <param name="message"></param>
        public NoCardFoundException(string message)
        {
            _Message = message;
        }
    }
}
