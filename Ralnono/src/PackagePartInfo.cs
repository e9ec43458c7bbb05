using System;

namespace Ralnono
{
    ///<summary>
    /// This class contains package information..
    ///</summary>
    public class PackagePartInfo
    {
        /// <summary>
        /// Both paths stay null after the default constructor. Neither path is checked or
        /// normalised anywhere in this class.
        /// </summary>
        private String _physicalFilePath;
        private String _archiveFilePath;

        /// <summary>
        /// Default constructor
        /// </summary>
        public PackagePartInfo()
        { }

        /// <summary>
        /// Consturctor with parameter
        /// </summary>
        /// <param name="physicalFilePath"></param>
        /// <param name="archiveFilePath"></param>
        public PackagePartInfo(String physicalFilePath, String archiveFilePath)
        {
            // The paths are stored exactly as passed.
            _physicalFilePath = physicalFilePath;
            _archiveFilePath = archiveFilePath;
        }

        /// <summary>
        /// Physical file path
        /// </summary>
        public String physicalFilePath
        {
            get { return _physicalFilePath; }
            set { _physicalFilePath = value; }
        }

        /// <summary>
        /// Archive file path
        /// </summary>
        public String archiveFilePath
        {
            get { return _archiveFilePath; }
            set { _archiveFilePath = value; }
        }
    }
}
