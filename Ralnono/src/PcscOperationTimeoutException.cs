using System;

namespace Ralnono
{
    /// <summary>
    /// Operation Timeout Exceptions
    /// </summary>
    public class PcscOperationTimeoutException : Exception
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public PcscOperationTimeoutException()
            : base()
        {
            //No code
        }
    }
}
