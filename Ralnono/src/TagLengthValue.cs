using System;
using System.Linq;

namespace Ralnono
{
    /// <summary>
    /// This class represent the Tag Length value.
    /// </summary>
    public class TagLengthValue
    {
        private byte _tag;
        private byte[] _value;

        /// <summary>
        /// Constructor which takes in raw TLV
        /// </summary>
        /// <param name="rawTlv"></param>
        public TagLengthValue(byte[] rawTlv)
        {
            // At least 3 bytes are required: tag, length and one more. An element with an empty
            // value is therefore rejected.
            if (rawTlv == null || rawTlv.Length < 3)
            {
                throw new ArgumentException("Invalid TLV!");
            }

            // Only one tag byte is read.
            _tag = rawTlv[0];

            int lenOfLength;
            int length;

            //Check if first bit is '1' whioch indicate more length byte.
            if((rawTlv[1] & 0x80) == 0x80)
            {
                // The low 4 bits count the length bytes that follow. 81 C8 gives a length of 200.
                lenOfLength = (rawTlv[1] & 0xF);

                // Makes sure the announced length bytes are present. The value bytes themselves
                // are not checked.
                if (rawTlv.Length < (lenOfLength + 2))
                {
                    throw new ArgumentException("Invalid TLV!");
                }

                byte[] lengthBytes = rawTlv.Skip(2).Take(lenOfLength).ToArray();
                length = lengthBytes.toInt32();
            }
            else //normal tlv
            {
                lenOfLength = 0;
                length = rawTlv[1];
            }

            //Create value holder
            _value = rawTlv.Skip(2 + lenOfLength).Take(length).ToArray();
        }

        /// <summary>
        /// Actual length 
        /// </summary>
        public int length
        {
            // This is the number of value bytes actually held. It can be smaller than the encoded
            // length when rawTlv was truncated, because Take stops at the end.
            get { return _value.Length; }
        }

        /// <summary>
        /// Tag value
        /// </summary>
        public byte tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        /// <summary>
        /// Value
        /// </summary>
        public byte[] value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
