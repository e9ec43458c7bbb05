using System;
using System.Security.Cryptography;

namespace Ralnono
{
    /// <summary>
    /// Chain 3DES and DES
    /// </summary>
    public class Chain3DES
    {
        /// <summary>
        /// Encrypt with 3DES 
        /// </summary>
        /// <param name="Data">Input message</param>
        /// <param name="Key">Key</param>
        /// <param name="encryptLength">Length of the input to be encrypted</param>
        /// <param name="mode">Mode</param>
        /// <param name="outputLength">Desired length of the output</param>
        /// <returns></returns>
        public static byte[] Encrypt_3DES(byte[] Data, byte[] Key, int encryptLength, CipherMode mode, int outputLength)
        {
            // Uses an all-zero 8-byte IV, which is one DES block.
            return Encrypt_3DES(Data, Key, new byte[8], encryptLength, mode, outputLength);
        }

        /// <summary>
        /// Encrypt with 3DES
        /// </summary>
        /// <param name="Data">Input message</param>
        /// <param name="Key">Key</param>
        /// <param name="initVector">The initialization Vector for the encryption method</param>
        /// <param name="encryptLength">Length of the input to be encrypted</param>
        /// <param name="mode">Mode</param>
        /// <param name="outputLength">Desired length of the output</param>
        /// <returns></returns>
        public static byte[] Encrypt_3DES(byte[] Data, byte[] Key, byte[] initVector, int encryptLength, CipherMode mode, int outputLength)
        {
            SymmetricAlgorithm tdes = new TripleDESCryptoServiceProvider();
            // A 192-bit key size means Key is expected to be 24 bytes.
            tdes.KeySize = 192;
            tdes.Mode = mode;
            // TransformBlock below never applies padding, so Data.Length must be a whole multiple
            // of 8.
            tdes.Padding = PaddingMode.Zeros;

            // Looks up a non-public factory on the provider. When it is found, it is invoked with
            // the raw key; otherwise the public CreateEncryptor is used.
            System.Reflection.MethodInfo mi = tdes.GetType().GetMethod("_NewEncryptor",
                  System.Reflection.BindingFlags.Instance |
                  System.Reflection.BindingFlags.NonPublic);

            // The element order must match the parameters of the reflected method. The final
            // element selects the direction.
            object[] arg = { Key, tdes.Mode, initVector, tdes.FeedbackSize, 0 }; // 0 = enc; 1 = dec

            ICryptoTransform encryptor = mi != null ?
                  mi.Invoke(tdes, arg) as ICryptoTransform : tdes.CreateEncryptor(Key, initVector);

            // Must hold at least Data.Length bytes, otherwise TransformBlock throws. encryptLength
            // does not limit how much of Data is processed.
            byte[] e = new byte[encryptLength];
            encryptor.TransformBlock(Data, 0, Data.Length, e, 0);
            encryptor.Dispose();
            tdes.Dispose();

            var newE = new byte[outputLength];
            // outputLength must not exceed encryptLength, or Array.Copy throws. Example: with 16
            // bytes of Data, encryptLength 16 and outputLength 8, only the first cipher block is
            // returned.
            Array.Copy(e, 0, newE, 0, outputLength);
            return newE;

        }

        /// <summary>
        /// Encrypt with DES 
        /// </summary>
        /// <param name="Data">Input message</param>
        /// <param name="Key">Key</param>	
        /// <param name="encryptLength">Length of the input to be encrypted</param>
        /// <param name="mode">Mode</param>
        /// <returns></returns>
        public static byte[] Encrypt_DES(byte[] Data, byte[] Key, int encryptLength, CipherMode mode)
        {
            // Uses an all-zero 8-byte IV.
            return Encrypt_DES(Data, Key, new byte[8], encryptLength, mode);
        }

        /// <summary>
        /// Encrypt with DES
        /// </summary>
        /// <param name="Data">Input message</param>
        /// <param name="Key">Key</param>
        /// <param name="initVector">The initialization Vector for the encryption method</param>
        /// <param name="encryptLength">Length of the input to be encrypted</param>
        /// <param name="mode">Mode</param>
        /// <returns></returns>
        public static byte[] Encrypt_DES(byte[] Data, byte[] Key, byte[] initVector, int encryptLength, CipherMode mode)
        {
            SymmetricAlgorithm des;
            byte[] correctKey;

            des = new DESCryptoServiceProvider();
            des.KeySize = 64;
            // Padding is left at the provider default, PKCS7. When encryptLength is a multiple of
            // 8, a full pad block is therefore appended, but it is cut off below.
            des.Mode = mode;

            correctKey = new byte[des.KeySize / 8];
            // Only the first 8 bytes of Key are used, so a 16- or 24-byte key contributes just its
            // leading 8 bytes. A Key shorter than 8 bytes makes Array.Copy throw.
            Array.Copy(Key, 0, correctKey, 0, correctKey.Length);

            System.Reflection.MethodInfo mi = des.GetType().GetMethod("_NewEncryptor",
                  System.Reflection.BindingFlags.Instance |
                  System.Reflection.BindingFlags.NonPublic);

            object[] arg = { correctKey, des.Mode, initVector, des.FeedbackSize, 0 }; // 0 = enc; 1 = dec

            ICryptoTransform encryptor = mi != null ?
                  mi.Invoke(des, arg) as ICryptoTransform : des.CreateEncryptor(correctKey, initVector);

            // Only the first encryptLength bytes of Data are encrypted.
            byte[] arrOutput = encryptor.TransformFinalBlock(Data, 0, encryptLength);
            encryptor.Dispose();
            des.Dispose();

            // The result is always the first 8-byte cipher block, whatever the input length.
            byte[] result = new byte[8];

            Array.Copy(arrOutput, 0, result, 0, 8);

            return result;
        }

        /// <summary>
        /// Decrypt with 3DES
        /// </summary>
        /// <param name="Data">Input message</param>
        /// <param name="Key">Key</param>	
        /// <param name="encryptLength">Length of the input to be encrypted</param>
        /// <param name="mode">Mode</param>
        /// <param name="outputLength">Desired length of the output</param>
        /// <returns></returns>
        public static byte[] Decrypt_3DES(byte[] Data, byte[] Key, int encryptLength, CipherMode mode, int outputLength)
        {
            // Uses an all-zero 8-byte IV.
            return Decrypt_3DES(Data, Key, new byte[8], encryptLength, mode, outputLength);
        }

        /// <summary>
        /// Decrypt with 3DES
        /// </summary>
        /// <param name="Data">Input message</param>
        /// <param name="Key">Key</param>
        /// <param name="initVector">The initialization Vector for the encryption method</param>
        /// <param name="encryptLength">Length of the input to be encrypted</param>
        /// <param name="mode">Mode</param>
        /// <param name="outputLength">Desired length of the output</param>
        /// <returns></returns>
        public static byte[] Decrypt_3DES(byte[] Data, byte[] Key, byte[] initVector, int encryptLength, CipherMode mode, int outputLength)
        {
            SymmetricAlgorithm tdes = new TripleDESCryptoServiceProvider();
            tdes.KeySize = 192;
            tdes.Mode = mode;
            tdes.Padding = PaddingMode.Zeros;

            System.Reflection.MethodInfo mi = tdes.GetType().GetMethod("_NewEncryptor",
                  System.Reflection.BindingFlags.Instance |
                  System.Reflection.BindingFlags.NonPublic);

            // The final element 1 selects decryption. The fallback uses the public
            // CreateDecryptor.
            object[] arg = { Key, tdes.Mode, initVector, tdes.FeedbackSize, 1 }; // 0 = enc; 1 = dec

            ICryptoTransform decryptor = mi != null ?
                  mi.Invoke(tdes, arg) as ICryptoTransform : tdes.CreateDecryptor(Key, initVector);

            // The same sizing rules apply as in Encrypt_3DES. Data.Length must be a multiple of 8
            // and must not exceed encryptLength, and outputLength must not exceed encryptLength.
            byte[] e = new byte[encryptLength];
            decryptor.TransformBlock(Data, 0, Data.Length, e, 0);
            decryptor.Dispose();
            tdes.Dispose();


            var newE = new byte[outputLength];
            Array.Copy(e, 0, newE, 0, outputLength);
            return newE;
        }

        /// <summary>
        /// Decrypt with DES
        /// </summary>
        /// <param name="Data">Input message</param>
        /// <param name="Key">Key</param>	
        /// <param name="encryptLength">Length of the input to be encrypted</param>
        /// <param name="mode">Mode</param>
        /// <returns></returns>
        public static byte[] Decrypt_DES(byte[] Data, byte[] Key, int encryptLength, CipherMode mode)
        {
            // Uses an all-zero 8-byte IV.
            return Decrypt_DES(Data, Key, new byte[8], encryptLength, mode);
        }

        /// <summary>
        /// Decrypt with DES
        /// </summary>
        /// <param name="Data">Input message</param>
        /// <param name="Key">Key</param>
        /// <param name="initVector">The initialization Vector for the encryption method</param>
        /// <param name="encryptLength">Length of the input to be encrypted</param>
        /// <param name="mode">Mode</param>
        /// <returns></returns>
        public static byte[] Decrypt_DES(byte[] Data, byte[] Key, byte[] initVector, int encryptLength, CipherMode mode)
        {
            SymmetricAlgorithm des;

            byte[] correctKey;

            des = new DESCryptoServiceProvider();
            des.KeySize = 64;
            des.Mode = mode;
            // With zero padding nothing is stripped after decryption, so encryptLength must be a
            // whole number of 8-byte blocks.
            des.Padding = PaddingMode.Zeros;

            correctKey = new byte[des.KeySize / 8];
            // Only the first 8 bytes of Key are used.
            Array.Copy(Key, 0, correctKey, 0, correctKey.Length);

            System.Reflection.MethodInfo mi = des.GetType().GetMethod("_NewEncryptor",
                  System.Reflection.BindingFlags.Instance |
                  System.Reflection.BindingFlags.NonPublic);

            object[] arg = { correctKey, des.Mode, initVector, des.FeedbackSize, 1 }; // 0 = enc; 1 = dec

            ICryptoTransform decryptor = mi != null ?
                  mi.Invoke(des, arg) as ICryptoTransform : des.CreateDecryptor(correctKey, initVector);


            byte[] arrOutput = decryptor.TransformFinalBlock(Data, 0, encryptLength);
            decryptor.Dispose();
            des.Dispose();

            // Returns only the first 8 decrypted bytes.
            byte[] result = new byte[8];

            Array.Copy(arrOutput, 0, result, 0, 8);

            return result;
        }
    }
}
