using System;

namespace Ralnono
{
    /// <summary>
    /// Holds the list of supported smart card chip types
    /// </summary>
    public enum CHIP_TYPE
    {
        /// <summary>
        /// UNKNOWN is 0, so it is the default for an uninitialized value.
        /// </summary>
        UNKNOWN = 0,
        MIFARE_1K,
        MIFARE_4K,
        MIFARE_ULTRALIGHT,
        MIFARE_DESFIRE
    }

    /// <summary>
    /// Card status types
    /// </summary>
    public enum CARD_STATUS
    {
        UNKNOWN = 0,
        CARD_FOUND,
        CARD_NOT_FOUND,
        ERROR
    }

    /// <summary>
    /// Reader status types
    /// </summary>
    public enum READER_STATE
    {
        /// <summary>
        /// This enum starts at 1, so its default value 0 is not a named state.
        /// </summary>
        CONNECTED = 1,
        DISCONNECTED,
        ERROR,
        UNKNOWN
    }

    /// <summary>
    /// Select slot types of device
    /// </summary>
    public enum READER_INTERFACE
    {
        PICC,
        ICC
    }

    /// <summary>
    /// Type of implementation
    /// </summary>
    public enum IMPLEMENTATION_TYPE
    {
        PCSC,
        PROPRIETARY
    }
}
