using System;
using System.Linq;
using System.IO;

namespace Ralnono
{
    /// <summary>
    /// This exception will be signalled when specific ISO error occured.
    /// </summary>
    public class CardOperationException : Exception
    {
        /// <summary>
        /// Holds the status word as given: an empty array after the default constructor, otherwise
        /// the caller's array by reference, which may be null.
        /// </summary>
        private byte[] _statusWord;
        private byte[] _command;
        private string _reader;
        /// <summary>
        /// Starts as an empty string so that Message returns "" rather than null after the default
        /// constructor.
        /// </summary>
        private string _message = "";

        /// <summary>
        /// Default constructor
        /// </summary>
        public CardOperationException()
        {
            // Only the status word is set here. command and readerName stay null.
            _statusWord = new byte[] { };
        }

        /// <summary>
        /// Consturctor with additional parameter
        /// </summary>
        /// <param name="message"></param>
        /// <param name="statusWord"></param>
        public CardOperationException(string message, byte[] statusWord)
        {
            _message = message;
            _statusWord = statusWord;
        }

        /// <summary>
        /// Constructor with parameter
        /// </summary>
        /// <param name="command"></param>
        /// <param name="statusWord"></param>
        /// <param name="readerName"></param>
        /// <param name="message"></param>
        public CardOperationException(byte[] command, byte[] statusWord, string readerName, string message)
        {
            // None of the constructors pass the message to the base Exception. Message is
            // overridden below so that it reports this field instead.
            _message = message;
            _reader = readerName;
            _statusWord = statusWord;
            _command = command;
        }

        /// <summary>
        /// Command property
        /// </summary>
        public byte[] command
        {
            get { return _command; }
            set { _command = value; }
        }

        /// <summary>
        /// readername property
        /// </summary>
        public string readerName
        {
            get { return _reader; }
            set { _reader = value; }
        }

        /// <summary>
        /// Exception mesage from base
        /// </summary>
        public override string Message
        {
            // Returns only the locally stored text. A null message passed to a constructor comes
            // back as null.
            get { return _message; }
        }

        /// <summary>
        /// Set error message.
        /// </summary>
        /// <param name="errorMessage"></param>
        protected void setMessage(string errorMessage)
        {
            // Protected so that a subclass can set the text after the base constructor has run.
            // FileNotFoundException relies on this because it has to format the file ID first.
            _message = errorMessage;
        }

        /// <summary>
        /// Response Status Word
        /// </summary>
        public byte[] statusWord
        {
            // Read-only. It can only be set through a constructor.
            get { return _statusWord; }
        }
    }

    /// <summary>
    /// This exception will be signaled when the requested file does not exist on the card.
    /// </summary>
    public class FileNotFoundException : CardOperationException
    {
        /// <summary>
        /// Stays an empty array when the constructor taking only a message and a status word is
        /// used.
        /// </summary>
        private byte[] _fileID = new byte[] { };

        /// <summary>
        /// Consturctor with parameter
        /// </summary>
        /// <param name="fileID"></param>
        public FileNotFoundException(byte[] fileID)
        {
            _fileID = fileID;
            // This constructor chains to the parameterless base constructor, so statusWord is an
            // empty array. The message is filled in afterwards.
            setMessage(String.Format("File ID {0} does not exist", RalnonoHelper.byteAsString(fileID, true)));
        }

        /// <summary>
        /// Constructor with message and status word passed
        /// </summary>
        /// <param name="message"></param>
        /// <param name="statusWord"></param>
        public FileNotFoundException(String message, byte[] statusWord)
            : base(message, statusWord)
        {
            //No code
        }

        /// <summary>
        /// Constructor with message and status word passed
        /// </summary>
        /// <param name="message"></param>
        /// <param name="statusWord"></param>
        /// <param name="fileID"></param>
        public FileNotFoundException(String message, byte[] statusWord, byte[] fileID)
            : base(message, statusWord)
        {
            _fileID = fileID;
        }

        /// <summary>
        /// The File ID that cannot be located on the smart card.
        /// </summary>
        public byte[] fileID
        {
            get { return _fileID; }
        }
    }

    /// <summary>
    /// This exception will be signalled when an authentication fails.
    /// </summary>
    public class AuthenticationFailedException : CardOperationException
    {
        /// <summary>
        /// Reads 0 unless a constructor supplies a count.
        /// </summary>
        private int _retriesLeft = 0;

        /// <summary>
        /// Consturctor with parameter passed.
        /// </summary>
        /// <param name="retriesLeft"></param>
        public AuthenticationFailedException(int retriesLeft)
            : base("", new byte[] { })
        {
            // The base gets an empty message and an empty status word, so only retriesLeft carries
            // information.
            _retriesLeft = retriesLeft;
        }

        /// <summary>
        /// Consturctor with parameter passed.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="statusWord"></param>
        public AuthenticationFailedException(String message, byte[] statusWord)
            : base(message, statusWord)
        {
            //No code
        }

        /// <summary>
        /// Consturctor with parameter passed.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="statusWord"></param>
        /// <param name="retriesLeft"></param>
        public AuthenticationFailedException(String message, byte[] statusWord, int retriesLeft)
            : base(message, statusWord)
        {
            _retriesLeft = retriesLeft;
        }

        /// <summary>
        /// Retries Left
        /// </summary>
        public int retriesLeft
        {
            get { return _retriesLeft; }
        }
    }


}
