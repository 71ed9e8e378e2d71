/*
 * Converts objects to and from AES-encrypted XML bytes, using one key and one IV held in the
 * class. SerializeAndEncrypt serializes with XmlSerializer, decodes the bytes as UTF-8, strips a
 * leading byte-order mark and passes the text to Encrypt. DecryptAndDeserialize runs the same
 * chain in reverse. Encrypt and Decrypt turn the key and IV strings into ASCII bytes for the
 * stream helpers, which use PKCS7 padding and the default cipher mode of Aes.Create. Data
 * encrypted earlier can be read back only while the same key and IV strings are in place.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.IO;


namespace ElreTec.Controller
{
    public class Crypto
    {
        /// <summary>
        /// ASCII gives one byte per character, so the key's length must be 16, 24 or 32 characters,
        /// or assigning Key throws.
        /// </summary>
        private static string key = "PLACEHOLDER_KEY_24_CHARS";
        /// <summary>
        /// Must give exactly 16 ASCII bytes, the AES block size, or assigning IV throws.
        /// </summary>
        private static string initVector = "PLACEHOLDER_IV16";

        public static byte[] SerializeAndEncrypt(Object obj, Type type)
        {
            XmlSerializer serializer = new XmlSerializer(type);
            byte[] encrypted = new byte[0];
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, obj);
                byte[] bytesObj = stream.ToArray();
                // The serializer may write a UTF-8 byte-order mark. Trimming it keeps U+FEFF out
                // of the encrypted text.
                string s = Encoding.UTF8.GetString(bytesObj).TrimStart('\uFEFF');
                encrypted = Crypto.Encrypt(s);
            }
            return encrypted;
        }

        /// <summary>
        /// The caller must cast the returned object. Null or empty input decrypts to an empty
        /// string, which the serializer cannot parse, so it throws.
        /// </summary>
        public static Object DecryptAndDeserialize(Type type, byte[] raw)
        {
            XmlSerializer serializer = new XmlSerializer(type);
            string decrypted = Crypto.Decrypt(raw);
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(decrypted)))
            {
                var newobj = serializer.Deserialize(stream);
                return newobj;

            }
        }

        public static byte[] Encrypt(string input)
        {
            byte[] encrypted = new byte[0];
            // This instance only carries the key and IV; the helper creates its own Aes object to
            // do the work.
            using (var aesAlg = Aes.Create())
            {
                aesAlg.Key = ASCIIEncoding.ASCII.GetBytes(key);
                aesAlg.IV = ASCIIEncoding.ASCII.GetBytes(initVector);
                encrypted = EncryptStringToBytes_Aes(input, aesAlg.Key, aesAlg.IV);
            }
            return encrypted;
        }

        public static string Decrypt(byte[] input)
        {
            string decrypted = "";
            // Empty input returns an empty string before reaching the helper, which would throw on
            // it.
            if ((input == null) || (input.Length == 0))
                return decrypted;
            using (var aesAlg = Aes.Create())
            {
                aesAlg.Key = ASCIIEncoding.ASCII.GetBytes(key);
                aesAlg.IV = ASCIIEncoding.ASCII.GetBytes(initVector);
                decrypted = DecryptStringFromBytes_Aes(input, aesAlg.Key, aesAlg.IV);
            }
            return decrypted;
        }

        /// <summary>
        /// Null or empty text gives an empty array without encrypting, and Decrypt turns that back
        /// into an empty string, so an empty value survives the round trip.
        /// </summary>
        static byte[] EncryptStringToBytes_Aes(string plainText, byte[] Key, byte[] IV)
        {
            // Check arguments.
            if (plainText == null || plainText.Length <= 0)
                return new byte[0];
            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("IV");
            byte[] encrypted;

            using (Aes aes = Aes.Create())
            {
                // Create encryptor    
                aes.Key = Key;
                aes.IV = IV;
                aes.Padding = PaddingMode.PKCS7;
                ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);
                // Create MemoryStream    
                using (MemoryStream ms = new MemoryStream())
                {
                    // Create crypto stream using the CryptoStream class. This class is the key to encryption    
                    // and encrypts and decrypts data from any given stream. In this case, we will pass a memory stream    
                    // to encrypt    
                    using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                    {
                        // Create StreamWriter and write data to a stream
                        using (StreamWriter sw = new StreamWriter(cs))
                            sw.Write(plainText);
                        // Reading the array after the StreamWriter is disposed matters: disposing
                        // it closes the CryptoStream, which writes the final padded block. Reading
                        // earlier would miss that block.
                        encrypted = ms.ToArray();
                    }
                }
            }

            // Return encrypted bytes from the memory stream.    
            return encrypted;
        }

        /// <summary>
        /// A wrong key, a wrong IV or damaged data usually fails the PKCS7 padding check, and
        /// ReadToEnd throws CryptographicException.
        /// </summary>
        static string DecryptStringFromBytes_Aes(byte[] cipherText, byte[] Key, byte[] IV)
        {
            // Check arguments.    
            if (cipherText == null || cipherText.Length == 0)
                throw new ArgumentNullException("cipherText");
            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("IV");

            // Declare the string used to hold    
            // the decrypted text.    
            string plaintext = null;
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                aes.IV = IV;
                aes.Padding = PaddingMode.PKCS7;
                // Create a decrytor to perform the stream transform.    
                ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);
                // Create the streams used for decryption.
                using (MemoryStream ms = new MemoryStream(cipherText))
                {
                    // Create crypto stream    
                    using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                    {
                        // Read crypto stream    
                        using (StreamReader reader = new StreamReader(cs))
                            plaintext = reader.ReadToEnd();
                    }
                }
            }
            return plaintext;
        }


    }

}
