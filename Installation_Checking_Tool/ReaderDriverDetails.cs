namespace Installation_Checking_Tool
{
    /// <summary>
    /// One row of the readers check: the reader, its firmware and its driver version.
    /// </summary>
    public class ReaderDriverDetails
    {
        private string _readerName;
        private string _firmwareVersion;
        private string _driverVersion;

        /// <summary>
        /// Reader name
        /// </summary>
        public string readerName
        {
            get { return _readerName; }
            set { _readerName = value; }
        }

        /// <summary>
        /// Firmware version
        /// </summary>
        public string firmwareVersion
        {
            get { return _firmwareVersion; }
            set { _firmwareVersion = value; }
        }

        /// <summary>
        /// Driver version
        /// </summary>
        public string driverVersion
        {
            get { return _driverVersion; }
            set { _driverVersion = value; }
        }
    }
}
