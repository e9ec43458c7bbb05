using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.IO;
using System.Security.Cryptography;
using System.IO.Packaging;
using System.Linq;
using Microsoft.Win32;

namespace Ralnono
{
    /// <summary>
    /// This class contains helper functions.
    /// </summary>
    public class RalnonoHelper
    {
        /// <summary>
        /// Converts a sequence of hex values into an array of bytes. Values should be separated by delimeter.
        /// </summary>
        /// <param name="stringBytes">Bytes in string values. Ex. 11:22:33</param>
        /// <param name="delimeter">Delimeter that separates the byte values. ':' is the delimeter in the example</param>
        /// <returns>An array of bytes. null if conversion fails.</returns>
        public static byte[] getBytes(string stringBytes, char delimeter)
        {
            // The single delimiter overload is strict: any field that is not valid hex makes the
            // whole result null.
            return getBytes(stringBytes, false, delimeter);
        }

        /// <summary>
        /// Each field between delimiters must parse as one hex byte, so "1F:A" gives { 0x1F, 0x0A }
        /// and "123" fails. With ignoreErrors, whitespace is trimmed and bad fields are skipped;
        /// otherwise the first bad field returns null.
        /// </summary>
        public static byte[] getBytes(string stringBytes, bool ignoreErrors, params char[] delimeter)
        {
            byte tempByteValue;
            string tempString = "";

            // Splitting leaves empty fields for doubled or trailing delimiters ("11::22"), which
            // fail to parse and so make the strict mode return null.
            string[] arrBytes = stringBytes.Split(delimeter);
            List<byte> data = new List<byte>();
            char[] trimChars = new char[] { '\t', '\r', '\n', ' ' };
            foreach (string byteValues in arrBytes)
            {
                tempString = byteValues;

                if (ignoreErrors)
                    tempString = tempString.TrimStart(trimChars).TrimEnd(trimChars);

                if (byte.TryParse(tempString, System.Globalization.NumberStyles.HexNumber, null, out tempByteValue))
                {
                    data.Add(tempByteValue);
                }
                else
                {
                    if (ignoreErrors)
                       continue;
                    else
                       return null;
                }
            }
            return data.ToArray(); 
        }

        /// <summary>
        /// Get an array of bytes from a string
        /// </summary>
        /// <param name="stringBytes">String of bytes</param>
        /// <returns>An array of bytes</returns>
        public static byte[] getBytes(string stringBytes)
        {
            // An empty or all-space string gives null rather than an empty array. A null string
            // throws on Trim.
            if (stringBytes.Trim() == "")
                return null;

            string newValue = "";
            int count = 0;
            // Spaces are dropped and a space is put after every second remaining character, so
            // "1122 33" becomes "11 22 33". An odd count leaves a last single digit as its own
            // byte, so "123" becomes 0x12, 0x03.
            for (int i = 0; i < stringBytes.Length; i++)
            {
                if (stringBytes[i] == ' ')
                    continue;

                if (count > 0)
                    if (count % 2 == 0)
                        newValue += " ";
                newValue += stringBytes[i];
                count++;
            }
            return getBytes(newValue, ' ');
        }

        /// <summary>
        /// Convert a 32-bit byte array to an integer
        /// </summary>
        /// <param name="data">The array of bytes</param>
        /// <param name="isLittleEndian">True - 32-bit array is little endian, False - 32-bit array is big endian</param>
        /// <returns>Integer value from the 32-bit byte array</returns>
        public static int byteToInt(byte[] data, bool isLittleEndian)
        {
            // The input is copied so that resizing never changes the caller's array.
            byte[] tempData = new byte[data.Length];
            Array.Copy(data, tempData, tempData.Length);
            // Shorter arrays are padded to 4 bytes with zeros on the high-order side. For little
            // endian the zeros go at the end, and for big endian they go at the front: big endian
            // { 0x01, 0x02 } becomes 00 00 01 02 = 258. Longer arrays are cut to 4 bytes in the
            // same way, keeping the low-order bytes.
            if (tempData.Length != 4)
            {
                if (isLittleEndian)
                    Array.Resize<byte>(ref tempData, 4);
                else
                {
                    Array.Reverse(tempData);
                    Array.Resize<byte>(ref tempData, 4);
                    Array.Reverse(tempData);
                }
            }
            // A high byte of 0x80 or above shifted left by 24 makes the result negative, so FF FF
            // FF FF gives -1.
            if (isLittleEndian)
                return (tempData[3] << 24) + (tempData[2] << 16) + (tempData[1] << 8) + tempData[0];
            else
                return (tempData[0] << 24) + (tempData[1] << 16) + (tempData[2] << 8) + tempData[3];
        }

        /// <summary>
        /// Convert a 32-bit byte array to an integer
        /// </summary>
        /// <param name="data">The array of bytes</param>
        /// <returns>Integer value of the 32-bit byte array</returns>
        public static int byteToInt(byte[] data)
        {
            // With no byte order given, the data is read as big endian.
            return byteToInt(data, false);
        }

        /// <summary>
        /// Convert an integer into a 32-bit byte array
        /// </summary>
        /// <param name="num">Integer value</param>
        /// <returns>A 32bit byte array</returns>
        public static byte[] intToByte(int num)
        {
            // The output is always big endian, most significant byte first: 258 gives 00 00 01 02.
            return new byte[] { (byte)((num >> 24) & 0xFF), (byte)((num >> 16) & 0xFF), (byte)((num >> 8) & 0xFF), (byte)(num & 0xFF) };
        }

        /// <summary>
        /// Convert an integer into a 32-bit byte array
        /// </summary>
        /// <param name="num">Unsigned integer value</param>
        /// <returns>A 32bit byte array</returns>
        public static byte[] intToByte(UInt32 num)
        {
            return new byte[] { (byte)((num >> 24) & 0xFF), (byte)((num >> 16) & 0xFF), (byte)((num >> 8) & 0xFF), (byte)(num & 0xFF) };
        }

        /// <summary>
        /// Get a string hex representation of the bytes. Bytes are separated by space. (Ex. 1122334455)
        /// </summary>
        /// <param name="b">An array of bytes</param>
        /// <param name="startIndx">Offset</param>
        /// <param name="len">Length</param>
        /// <param name="spaceinbetween">True - space is added in between bytes, False - no pacing in between bytes</param>
        /// <returns>String representation of the bytes</returns>
        public static String byteAsString(byte[] b, int startIndx, int len, bool spaceinbetween)
        {
            // If the range runs past the end of the array, the missing bytes are zero-filled and
            // printed as "00" on a local copy. The caller's array is not resized.
            if (b.Length < startIndx + len)
                Array.Resize<byte>(ref b, startIndx + len);

            byte[] tmpbytes = new byte[len];
            Array.Copy(b, startIndx, tmpbytes, 0, len);
            return byteAsString(tmpbytes, spaceinbetween);
        }

        /// <summary>
        /// Get a string hex representation of the bytes. Bytes are separated by space. (Ex. 1122334455)
        /// </summary>
        /// <param name="tmpbytes">An array of bytes</param>
        /// <param name="spaceinbetween">True - space is added in between bytes, False - no pacing in between bytes</param>
        /// <returns>String representation of the bytes</returns>
        public static String byteAsString(byte[] tmpbytes, bool spaceinbetween)
        {
            if (tmpbytes == null)
                return "";

            String tmpbyte = String.Empty;
            for (int i = 0; i < tmpbytes.Length; i++)
            {
                // Each byte becomes two upper-case hex digits. With spacing on, a space also
                // follows the last byte, so { 0x1A, 0x02 } gives "1A 02 ".
                tmpbyte += String.Format("{0:X2}", tmpbytes[i]);
                if (spaceinbetween)
                    tmpbyte += " ";
            }
            return tmpbyte;
        }

        /// <summary>
        /// Convert a byte to its string hex representation.
        /// </summary>
        /// <param name="byteValue">Byte value</param>
        /// <returns>String hex representation</returns>
        public static string byteAsString(byte byteValue)
        {
            return String.Format("{0:X2}", byteValue);
        }

        /// <summary>
        /// Adds an array of bytes to another array of bytes
        /// </summary>
        /// <param name="arr1">An array of bytes</param>
        /// <param name="arr2">An array of bytes to append</param>
        /// <returns>The merged array of bytes</returns>
        public static byte[] appendArrays(byte[] arr1, byte[] arr2)
        {
            // Neither argument may be null. The result is always a new array, and both inputs are
            // left unchanged.
            byte[] result = new byte[arr1.Length + arr2.Length];
            System.Buffer.BlockCopy(arr1, 0, result, 0, arr1.Length);
            System.Buffer.BlockCopy(arr2, 0, result, arr1.Length, arr2.Length);
            return result;
        }

        /// <summary>
        /// Adds a byte to an array of bytes
        /// </summary>
        /// <param name="arr1">An array of bytes</param>
        /// <param name="arr2">The byte to append</param>
        /// <returns>The merged array of bytes</returns>
        public static byte[] appendArrays(byte[] arr1, byte arr2)
        {
            byte[] result = new byte[1 + arr1.Length];
            System.Buffer.BlockCopy(arr1, 0, result, 0, arr1.Length);
            result[arr1.Length] = arr2;
            return result;
        }

        /// <summary>
        /// Adds an array of bytes to another array of bytes
        /// </summary>
        /// <param name="arr1">An array of bytes. Field also holds the merged array of bytes</param>
        /// <param name="arr2">An array of bytes to append</param>
        public static void appendArrays(ref byte[] arr1, byte[] arr2)
        {
            arr1 = appendArrays(arr1, arr2);
        }

        /// <summary>
        /// Adds a byte to an array of bytes
        /// </summary>
        /// <param name="arr1">An array of bytes. Field also holds the merged array of bytes</param>
        /// <param name="arr2">The byte to append</param>
        public static void appendArrays(ref byte[] arr1, byte arr2)
        {
            arr1 = appendArrays(arr1, arr2);
        }

        /// <summary>
        /// Calculate the 20-byte SHA-1 hash of the contents of the file
        /// </summary>
        /// <param name="filename">File</param>
        /// <param name="size">Size to read from file</param>
        /// <returns>20-byte SHA-1 value</returns>
        public static byte[] computeSHA1(string filename, int size)
        {
            if (!File.Exists(filename))
                throw new Exception("File not found");

            // If the file does not exist, this throws before size is checked. A size of zero or
            // less gives null, and any other size only chooses a buffer that is replaced. The hash
            // always covers the whole file.
            if (size <= 0)
                return null;

            byte[] SHA1result = new byte[size];
            SHA1 sha = new SHA1CryptoServiceProvider();

            using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read))
                SHA1result = sha.ComputeHash(fileStream);
            return SHA1result;
        }

        /// <summary>
        /// Calculate the 20-byte SHA-1 hash of an array of bytes
        /// </summary>
        /// <param name="data">Array of bytes</param>
        /// <param name="offset">Offset</param>
        /// <param name="length">Length</param>
        /// <returns>20-byte SHA-1 value</returns>
        public static byte[] computeSHA1(byte[] data, int offset, int length)
        {
            // The hash covers only data[offset .. offset+length). A range past the end throws
            // ArgumentException from Array.Copy.
            byte[] temp = new byte[length];
            Array.Copy(data, offset, temp, 0, length);
            SHA1 sha = new SHA1CryptoServiceProvider();
            return sha.ComputeHash(temp);
        }

        /// <summary>
        /// Encrypt an array of bytes
        /// </summary>
        /// <param name="data">Data to be encrypted</param>
        /// <param name="salt">Salt</param>
        /// <param name="password">Password used to encrypt data</param>
        /// <returns>The encrypted data</returns>
        public static byte[] encrypt(byte[] data, string salt, string password)
        {
            return crypt(data, salt, password, true); 
        }

        /// <summary>
        /// Decrype an array of bytes
        /// </summary>
        /// <param name="data">Data to be encrypted</param>
        /// <param name="salt">Salt</param>
        /// <param name="password">Password used to encrypt data</param>
        /// <returns>The decryted data</returns>
        public static byte[] decrypt(byte[] data, string salt, string password)
        {
            return crypt(data, salt, password, false);
        }

        /// <summary>
        /// Encrypt or decrypt an array of bytes
        /// </summary>
        /// <param name="data">Data to be encrypted</param>
        /// <param name="salt">Salt</param>
        /// <param name="password">Password used to encrypt data</param>
        /// <param name="EncryptThis">True - encyption, False - decryption</param>
        /// <returns></returns>
        public static byte[] crypt(byte[] data, string salt, string password, bool EncryptThis)
        {
            RijndaelManaged rijn = new RijndaelManaged();
            // The key and IV both come from one PBKDF2 stream, with the key first and the IV next.
            // Swapping these calls or changing the key size makes old ciphertext impossible to
            // decrypt. The salt is ASCII-encoded, and Rfc2898DeriveBytes rejects a salt shorter
            // than 8 bytes.
            Rfc2898DeriveBytes rfc = new Rfc2898DeriveBytes(password, Encoding.ASCII.GetBytes(salt));
            // Rijndael defaults to a 256-bit key and a 128-bit block, so this takes 32 bytes for
            // the key and then 16 bytes for the IV.
            rijn.Key = rfc.GetBytes(rijn.KeySize / 8);
            rijn.IV = rfc.GetBytes(rijn.BlockSize / 8);
            rijn.Mode = CipherMode.CBC;

            MemoryStream mem;
            CryptoStream cryp;

            if (EncryptThis)
            {
                mem = new MemoryStream();
                ICryptoTransform encryptor = rijn.CreateEncryptor();
                cryp = new CryptoStream(mem, encryptor, CryptoStreamMode.Write);
                cryp.Write(data, 0, data.Length);
                // FlushFinalBlock writes the PKCS7 padding, so the output is 1 to 16 bytes longer
                // than the input. For 20 input bytes, the output is 32 bytes.
                cryp.FlushFinalBlock();
                data = mem.ToArray();
            }
            else
            {
                mem = new MemoryStream(data);
                ICryptoTransform decryptor = rijn.CreateDecryptor();
                cryp = new CryptoStream(mem, decryptor, CryptoStreamMode.Read);
                // Plaintext is always shorter than the ciphertext, so the ciphertext buffer is
                // reused as the target and then trimmed. A wrong password or salt usually throws
                // CryptographicException because of bad padding.
                int finalLength = cryp.Read(data, 0, data.Length);
                Array.Resize<byte>(ref data, finalLength);
            }

            mem.Close();
            cryp.Close();
            return data; 
        }

        /// <summary>
        /// Gets the types within the assembly that implements and matches the generic type given
        /// </summary>
        /// <param name="type">The interface type</param>
        /// <param name="searchPath">The set of paths to search</param>
        /// <returns>The list instances within the assembly that matches the generic type</returns>
        public static List<Type> getAssemblyThatImplements(Type type, string[] searchPath)
        {
            List<Type> listofObject = new List<Type>();
            foreach (string f in searchPath)
                listofObject.AddRange(getAssemblyThatImplements(type, f));
            return listofObject;
        }

        /// <summary>
        /// The top folder and every subfolder are searched for *.dll. An assembly that fails to
        /// load or list its types is skipped without notice.
        /// </summary>
        public static List<Type> getAssemblyThatImplements(Type type, string searchPath)
        {
            List<string> files = new List<string>();
            List<Type> listofObject = new List<Type>();

            files.AddRange(Directory.GetFiles(searchPath, "*.dll"));
            string[] dirs = Directory.GetDirectories(searchPath, "*", SearchOption.AllDirectories);

            foreach (string dir in dirs)
            {
                // Interface types are left out, but abstract classes are not, and the same type
                // can appear again if its DLL is found twice.
                if (dir.Trim() == "")
                    continue;

                foreach (string file in Directory.GetFiles(dir, "*.dll"))
                    files.Add(file);
            }

            Assembly assembly;
            Type[] exportedTypes;
            foreach (string file in files)
            {
                if (file.Trim() == "")
                    continue;

                try
                {
                    // LoadFrom runs in this AppDomain, so loaded assemblies stay loaded for the
                    // life of the process.
                    assembly = Assembly.LoadFrom(file);
                    exportedTypes = assembly.GetExportedTypes();
                    foreach (Type assemblytype in exportedTypes)
                    {
                        if (!type.IsAssignableFrom(assemblytype))
                            continue;

                        if (assemblytype.IsInterface)
                            continue;

                        listofObject.Add(assemblytype);
                    }
                }
                catch (Exception)
                {
                }
            }

            return listofObject;
        }

        /// <summary>
        /// Uses the TLV concept to encode a byte array. More info can be found on ISO7816-4 specification.
        /// </summary>
        /// <param name="tag">Tag field of the TLV</param>
        /// <param name="value">Value field of the TLV</param>
        /// <returns>The TLV encoded data</returns>
        public static byte[] generateTagLengthValue(byte tag, byte[] value)
        {
            byte[] result = new byte[0];
            byte[] lengthByteArraySigned;

            int length = value.Length;

            result = result.append(tag);
            // Lengths up to 127 use one byte. Longer lengths use 0x80 | n followed by n big endian
            // length bytes: 200 gives 81 C8, and 300 gives 82 01 2C.
            if (length <= 0x7F)
            {
                result = result.append((byte)length);
            }
            else
            {
                // The int is sliced with the leading zero bytes dropped, which relies on toArray
                // giving 4 bytes in big endian order.
                lengthByteArraySigned = length.toArray();
                if (length <= Byte.MaxValue)
                    lengthByteArraySigned = lengthByteArraySigned.Skip(3).Take(1).ToArray();
                else if (length > Byte.MaxValue && length <= UInt16.MaxValue)
                    lengthByteArraySigned = lengthByteArraySigned.Skip(2).Take(2).ToArray();
                else if (length > UInt16.MaxValue && length <= 0xFFFFFF)
                    lengthByteArraySigned = lengthByteArraySigned.Skip(1).Take(3).ToArray();
                else
                    lengthByteArraySigned = lengthByteArraySigned.Take(4).ToArray();

                result = result.append((byte)(0x80 | (0x0F & lengthByteArraySigned.Length)));
                result = result.append(lengthByteArraySigned);
            }
            result = result.append(value);

            return result;
        }

        /// <summary>
        /// Uses the TLV concept to parse a byte array. More info can be found on ISO7816-4 specification.
        /// </summary>
        /// <param name="rawTlv">An array of bytes</param>
        /// <returns>A list of TagLengthValue objects</returns>
        public static List<TagLengthValue> parseTagLengthValue(byte[] rawTlv)
        {
            List<TagLengthValue> tlvs = new List<TagLengthValue>();

            // Input shorter than 3 bytes is rejected, even a valid 2-byte item with an empty
            // value.
            if (rawTlv == null || rawTlv.Length < 3)
            {
                throw new Exception("Raw TLV is invalid!");
            }

            int currentRawTlvIdx = 0;

            int lengthOfTheLength;
            int dataLength;

            // Only single-byte tags are supported. A tag byte with no length byte after it at the
            // end of the buffer throws IndexOutOfRangeException.
            while (currentRawTlvIdx < rawTlv.Length)
            {
                if ((rawTlv[currentRawTlvIdx + 1] & 0x80) == 0x80)
                {
                    //check if there is a problem with the TLV 
                    lengthOfTheLength = rawTlv[currentRawTlvIdx + 1] & 0x0F;
                    // The low nibble gives the number of length bytes that follow; for example, 82
                    // 01 2C means 300.
                    if (rawTlv.Length < currentRawTlvIdx + lengthOfTheLength + 2)
                    {
                        throw new ArgumentException("Invalid TLV!");
                    }
                    dataLength = rawTlv.Skip(currentRawTlvIdx + 2).Take(lengthOfTheLength).ToArray().toInt32();
                    // From here on, lengthOfTheLength counts the whole length field including the
                    // 0x8n byte, so the item is 1 + lengthOfTheLength + dataLength bytes.
                    lengthOfTheLength++;
                }
                else
                {
                    lengthOfTheLength = 1;
                    dataLength = rawTlv[currentRawTlvIdx + 1];
                }

                if (currentRawTlvIdx + 1 + dataLength + lengthOfTheLength > rawTlv.Length)
                {
                    throw new ArgumentException("Invalid TLV!");
                }

                // Each entry receives its full raw tag, length and value bytes.
                tlvs.Add(new TagLengthValue(rawTlv.Skip(currentRawTlvIdx).Take(lengthOfTheLength + 1 + dataLength).ToArray()));

                currentRawTlvIdx += 1 + lengthOfTheLength + dataLength;
            }

            return tlvs;
        }

        /// <summary>
        /// Get the length value of the Tag-Length-Data coding.
        /// </summary>
        /// <param name="dataLength">Length of the data in numeric format</param>
        /// <returns>Formatted length of the Length field in the Tag-Length-Data coding</returns>
        public static byte getLengthFormat(int dataLength)
        {
            // This returns only the first length byte. For lengths above 127 it gives 0x8n, and
            // the n big endian length bytes are left to the caller.
            byte lengthBits = 0;
            if (dataLength > 0xFFFFFF)
                lengthBits = 0x84;
            else if (dataLength > 0xFFFF && dataLength <= 0xFFFFFF)
                lengthBits = 0x83;
            else if (dataLength > 0xFF && dataLength <= 0xFFFF)
                lengthBits = 0x82;
            else if (dataLength > 0x7F && dataLength <= 0xFF)
                lengthBits = 0x81;
            else
                lengthBits = (byte)(dataLength & 0xFF);
            return lengthBits;
        }

        /// <summary>
        /// Check if the smart card minidriver option is disabled in the system.
        /// To access this feature, administrator privilege is needed.
        /// </summary>
        /// <returns></returns>
        public static bool checkIfSmartcardMiniDriverDisabled()
        {
            // Versions before 6.1 are reported as disabled without the registry being read.
            if (Environment.OSVersion.Version < new Version(6, 1))
                return true;

            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Policies\Microsoft\Windows\CertProp");
            if (regKey == null)
                return false;
           
            object value = regKey.GetValue("CertPropEnabled");
            // All four policy values must exist and equal 0. A value stored as a type other than
            // DWORD throws InvalidCastException when cast.
            if (value == null || (int)value != 0)
                return false;
            value = regKey.GetValue("EnableRootCertificatePropagation");
            if (value == null || (int)value != 0)
                return false;
            regKey.Close();

            regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Policies\Microsoft\Windows\SmartCardCredentialProvider");
            if (regKey == null)
                return false;
            value = regKey.GetValue("ForceReadingAllCertificates");
            if (value == null || (int)value != 0)
                return false;
            regKey.Close();

            regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Policies\Microsoft\Windows\ScPnP");
            if (regKey == null)
                return false;
            value = regKey.GetValue("EnableScPnP");
            if (value == null || (int)value != 0)
                return false;
            regKey.Close();

            return true;
        }

        /// <summary>
        /// Disable the smart card minidriver option of the windows system.
        /// To access this feature, administrator privilege is needed.
        /// </summary>
        public static void disableSmartCardMiniDriver()
        {
            // This needs write access to HKLM, so without administrator rights it throws.
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Policies\Microsoft\Windows\CertProp", true);
            if (regKey == null)
            {
                regKey = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Policies\Microsoft\Windows\CertProp");
            }
            regKey.SetValue("CertPropEnabled", 0);
            regKey.SetValue("EnableRootCertificatePropagation", 0);
            regKey.Close();


            regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Policies\Microsoft\Windows\SmartCardCredentialProvider", true);
            if (regKey == null)
            {
                regKey = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Policies\Microsoft\Windows\SmartCardCredentialProvider");
            }
            regKey.SetValue("ForceReadingAllCertificates", 0);
            regKey.Close();

            regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Policies\Microsoft\Windows\ScPnP", true);
            if (regKey == null)
            {
                regKey = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Policies\Microsoft\Windows\ScPnP");
            }
            regKey.SetValue("EnableScPnP", 0);
            regKey.Close();
        }

        /// <summary>
        /// Add a file to an aes or other supported zip file.
        /// </summary>
        /// <param name="zipFilename">Path filename of the zip file</param>
        /// <param name="fileToAdd">File to be added to the zip file</param>
        /// <param name="directory">Directory within the zip file structure</param>
        /// <param name="fileHash">SHA-1 hash of the added file</param>
        public static void addFileToZip(string zipFilename, string fileToAdd, string directory, out byte[] fileHash)
        {
            Uri uri;
            PackagePart packagePart;
            string filePath;

            using (Package package = Package.Open(zipFilename, FileMode.OpenOrCreate))
            {
                // Part names pass through PackUriHelper, so backslashes become '/' and ".\" leads
                // to a root-level part. Any existing part with the same name is replaced.
                if (directory.Trim() == "")
                    filePath = @".\" + Path.GetFileName(fileToAdd);
                else
                    filePath = directory.Trim() + @"\" + Path.GetFileName(fileToAdd);

                uri = PackUriHelper.CreatePartUri(new Uri(filePath, UriKind.Relative));
                if (package.PartExists(uri))
                {
                    package.DeletePart(uri);
                }
                packagePart = package.CreatePart(uri, "", CompressionOption.Normal);

                using (FileStream fileStream = new FileStream(fileToAdd, FileMode.Open, FileAccess.Read))
                {
                    using (Stream dest = packagePart.GetStream())
                    {
                        CopyStream(fileStream, dest, out fileHash);
                    }
                }

            }
        }

        /// <summary>
        /// Add a file to an aes or other supported zip file.
        /// </summary>
        /// <param name="zipFilename">Path filename of the zip file</param>
        /// <param name="filesToAdd">List of package parts to add. </param>
        /// <param name="archiveHash">The XOR of SHA-1 hashes of individual files.</param>
        public static void addFileToZip(string zipFilename, List<PackagePartInfo> filesToAdd, out byte[] archiveHash)
        {
            // The XOR of the per-file hashes does not depend on order, and two identical files
            // cancel each other out.
            archiveHash = new byte[20];
            Uri uri;
            PackagePart packagePart;
            byte[] fileHash;
            using (Package package = Package.Open(zipFilename, FileMode.OpenOrCreate))
            {
                foreach (PackagePartInfo p in filesToAdd)
                {
                    uri = PackUriHelper.CreatePartUri(new Uri(p.archiveFilePath, UriKind.Relative));
                    if (package.PartExists(uri))
                    {
                        package.DeletePart(uri);
                    }
                    packagePart = package.CreatePart(uri, "", CompressionOption.Normal);

                    using (FileStream fileStream = new FileStream(p.physicalFilePath, FileMode.Open, FileAccess.Read))
                    {
                        using (Stream dest = packagePart.GetStream())
                        {
                            CopyStream(fileStream, dest, out fileHash);
                            archiveHash = archiveHash.xOr(fileHash);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Extract package part of a zip into a separate file group
        /// </summary>
        /// <param name="zipFilePath">File path to the zip</param>
        /// <param name="destinationFolder">Folder where the files are to be extracted. File structure is preserved.</param>
        /// <param name="excludeFiles">List of file names to be excluded, NOT part of the file path. Set to null if no exclusion is desired.</param>
        /// <param name="sha1">XOR of all package part SHA-1 (Outputs)</param>
        public static void extractZip(string zipFilePath, string destinationFolder, List<string> excludeFiles, out byte[] sha1)
        {
            // OpenOrCreate also creates an empty file if the path is missing.
            using (Stream zipStream = File.Open(zipFilePath, FileMode.OpenOrCreate))
                extractZip(zipStream, destinationFolder, excludeFiles, out sha1);
        }

        /// <summary>
        /// Extract package part of a zip into a separate file group
        /// </summary>
        /// <param name="zipStream">Zip file stream</param>
        /// <param name="destinationFolder">Folder where the files are to be extracted. File structure is preserved.</param>
        /// <param name="excludeFiles">List of file names to be excluded, NOT part of the file path. Set to null if no exclusion is desired.</param>
        /// <param name="sha1">XOR of all package part SHA-1 (Outputs)</param>
        public static void extractZip(Stream zipStream, string destinationFolder, List<string> excludeFiles, out byte[] sha1)
        {
            int bytesRead, totalBytes;
            byte[] packagePartBuf, tempHash;
            string filePath;
            System.IO.BinaryWriter writer;
            PackagePartCollection packagePartCollection;
            Stream partStream;

            using (Package package = Package.Open(zipStream, FileMode.Open))
            {
                packagePartCollection = package.GetParts();
                sha1 = new byte[20];

                // Every part path is resolved and must stay under the destination root, otherwise
                // the whole extraction stops. The trailing separator stops a sibling such as
                // "out2" from matching "out".
                string destinationRoot = Path.GetFullPath(destinationFolder + @"\");
                if (!destinationRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    destinationRoot += Path.DirectorySeparatorChar;

                foreach (PackagePart packagePart in packagePartCollection)
                {
                    filePath = packagePart.Uri.ToString().Replace("/", @"\");
                    filePath = string.Format(@"{0}\{1}", destinationFolder, filePath);
                    if (!Path.GetFullPath(filePath).StartsWith(destinationRoot, StringComparison.OrdinalIgnoreCase))
                        throw new IOException("Package part path is outside the destination folder.");
                    FileInfo fInfo = new FileInfo(filePath);

                    // Exclusion compares only file names, ignoring case. Excluded parts are left
                    // out of the XOR hash.
                    if (excludeFiles != null && excludeFiles.Exists(x => x.ToLower() == fInfo.Name.ToLower()))
                        continue;

                    partStream = packagePart.GetStream(FileMode.Open);
                    packagePartBuf = new byte[partStream.Length];
                    totalBytes = 0;
                    // Read may return fewer bytes than asked, so the loop runs until the buffer is
                    // full or the stream ends.
                    do
                    {
                        bytesRead = partStream.Read(packagePartBuf, totalBytes, packagePartBuf.Length - totalBytes);
                        totalBytes += bytesRead;
                    }
                    while (totalBytes < partStream.Length && bytesRead > 0);

                    if (!fInfo.Directory.Exists)
                    {
                        fInfo.Directory.Create();
                    }

                    using (writer = new System.IO.BinaryWriter(System.IO.File.Open(filePath, FileMode.Create)))
                    {
                        writer.Write(packagePartBuf);
                    }

                    tempHash = computeSHA1(packagePartBuf, 0, packagePartBuf.Length);
                    sha1 = sha1.xOr(tempHash);
                }
            }
        }

        /// <summary>
        /// Extract the contents of the zip part.
        /// </summary>
        /// <param name="zipStream">Zip file stream</param>
        /// <param name="zipPartKey">Zip part key</param>
        /// <param name="sha1">SHA-1 hash of the contents of the zip stream (output)</param>
        /// <returns>Contents of the zip part</returns>
        public static byte[] extractZipPart(Stream zipStream, string zipPartKey, out byte[] sha1)
        {
            int bytesRead, totalBytes;
            byte[] packagePartBuf;
            PackagePart packagePart;
            Stream partStream;
            using (Package package = Package.Open(zipStream, FileMode.OpenOrCreate))
            {
                // The key must be a valid part URI, such as "/name.ext", or GetPart throws. If no
                // such part exists, it throws InvalidOperationException.
                packagePart = package.GetPart(new Uri(zipPartKey, UriKind.Relative));
                partStream = packagePart.GetStream(FileMode.Open);
                packagePartBuf = new byte[partStream.Length];
                totalBytes = 0;
                do
                {
                    bytesRead = partStream.Read(packagePartBuf, totalBytes, packagePartBuf.Length - totalBytes);
                    totalBytes += bytesRead;
                }
                while (totalBytes < partStream.Length && bytesRead > 0);

                sha1 = computeSHA1(packagePartBuf, 0, packagePartBuf.Length);
            }
            return packagePartBuf;
        }

        /// <summary>
        /// Extract the contents of the zip part.
        /// </summary>
        /// <param name="zipFilePath">Zip file filename</param>
        /// <param name="zipPartKey">Zip part key</param>
        /// <param name="hash">SHA-1 hash of the contents of the zip file (output)</param>
        /// <returns>Contents of the zip part. This can be app file, cfg, txt, or pdf. Type to be determined by the caller.</returns>
        public static byte[] extractZipPart(string zipFilePath, string zipPartKey, out byte[] hash)
        {
            using (Stream zipStream = File.Open(zipFilePath, FileMode.OpenOrCreate))
                return extractZipPart(zipStream, zipPartKey, out hash);
        }

        /// <summary>
        /// Adds an array of bytes to a supported zip.
        /// </summary>
        /// <param name="zipFilename">Path filename of the zip file</param>
        /// <param name="binaryFile">Array of bytes</param>
        /// <param name="filename">Name of the file within the zip section (package part)</param>
        /// <param name="hash">SHA-1 hash of the contents of the file</param>
        public static void addFileToZip(string zipFilename, byte[] binaryFile, string filename, out byte[] hash)
        {
            Uri uri;
            PackagePart packagePart;

            using (Package package = Package.Open(zipFilename, FileMode.OpenOrCreate))
            {
                uri = PackUriHelper.CreatePartUri(new Uri(filename, UriKind.Relative));
                if (package.PartExists(uri))
                {
                    package.DeletePart(uri);
                }
                packagePart = package.CreatePart(uri, "", CompressionOption.Normal);
                using (Stream dest = packagePart.GetStream())
                {
                    dest.Write(binaryFile, 0, binaryFile.Length);
                }
                hash = computeSHA1(binaryFile, 0, binaryFile.Length);
            }
        }

        private static void CopyStream(FileStream inputStream, Stream outputStream, out byte[] sha1)
        {
            int bytesInStream;
            int bufferSize = 4096;
            // The buffer is no larger than the file. A zero-byte file reads nothing, and its hash
            // is the SHA-1 of empty input.
            long bufferLength = inputStream.Length < bufferSize ? inputStream.Length : bufferSize;
            byte[] buffer = new byte[bufferLength];
            byte[] hashBuffer;
            int streamLength = 0;
            long bytesStart = 0;
            sha1 = new byte[0];
            hashBuffer = new byte[0];
            do
            {
                if (inputStream.Length - bytesStart > bufferSize)
                    bytesInStream = bufferSize;
                else
                    bytesInStream = (int)(inputStream.Length - bytesStart);
                streamLength = inputStream.Read(buffer, 0, bytesInStream);
                outputStream.Write(buffer, 0, streamLength);
                // All the data is also kept in memory to be hashed, so memory use grows with the
                // file size.
                hashBuffer = hashBuffer.append(buffer.Take(streamLength).ToArray());
                bytesStart += streamLength;
            }
            while (bytesStart < inputStream.Length && streamLength > 0);

            sha1 = computeSHA1(hashBuffer, 0, hashBuffer.Length);
        }

    }

}
