using System;

namespace Ralnono
{
    /// <summary>
    /// Exception to be used when there are problems with the response from the card or device
    /// </summary>
    public class InvalidResponseException : Exception
    {
        /// <summary>
        /// The raw response bytes are kept as given; this may be null.
        /// </summary>
        private byte[] _response;
        public byte[] response
        {
            get
            {
                return _response;
            }
        }

        public InvalidResponseException(byte[] response)
        {
            _response = response; 
        }
    }

    /// <summary>
    /// Exception thrown when repetitive verification of PIN fails
    /// </summary>
    public class MaxFailedPinVerificationReached : CardOperationException
    {
        private int _maxPinEntry = 0;
        /// <summary>
        /// The message is empty and no response bytes are attached; only the count is kept.
        /// </summary>
        public MaxFailedPinVerificationReached(int maxPinEntry) : base("", new byte[0])
        {
            _maxPinEntry = maxPinEntry;
        }

        public int maximumPinFailedVerification
        {
            get
            {
                return _maxPinEntry;
            }
        }
    }
}
