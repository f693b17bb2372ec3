/*
 * Encrypts and decrypts strings with Rijndael through streams, using one encryptor and one
 * decryptor built once in the static constructor and shared by every call. Mode and padding stay
 * at the defaults (CBC, PKCS7), unlike AESHelper's ECB, so the two classes' outputs are not
 * generally interchangeable.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security;
using System.Security.Cryptography;

namespace GalraNix.Helper
{
    public class AESHelper1
    {
        private const int BufferSize = 1024;
        private static ICryptoTransform encryptor;
        private static ICryptoTransform decryptor;
        private static string m_key = "REPLACE_WITH_32_BYTE_SECRET_KEY!";

        static AESHelper1()
        {
            // If creation throws, the error is logged and both transforms stay null, so later
            // Encrypt and Decrypt calls fail.
            try
            {
                SymmetricAlgorithm algorithm = SymmetricAlgorithm.Create("Rijndael");
                algorithm.Key = Encoding.UTF8.GetBytes(m_key);
                // The IV is a fixed 16 bytes, matching the 128-bit block, so equal plaintexts
                // always give equal ciphertexts.
                algorithm.IV = new byte[16];
                encryptor = algorithm.CreateEncryptor();
                decryptor = algorithm.CreateDecryptor();
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
            }
        }

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="clearText">加密前内容</param>
        public static string Encrypt(string clearText)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(clearText);
            MemoryStream stream = new MemoryStream(bytes);
            MemoryStream toStream = new MemoryStream();
            CryptoStream stream3 = new CryptoStream(toStream, encryptor, CryptoStreamMode.Write);
            int num = 0;
            byte[] buffer = new byte[1024];
            do
            {
                // Copies in 1024-byte chunks; e.g. 2500 bytes read as 1024, 1024, 452, then 0,
                // which ends the loop after an empty write.
                num = stream.Read(buffer, 0, 1024);
                stream3.Write(buffer, 0, num);
            }
            while (num > 0);
            // FlushFinalBlock adds PKCS7 padding, so 2500 bytes become 2512 cipher bytes and 3352
            // Base64 characters.
            stream3.FlushFinalBlock();
            buffer = toStream.ToArray();
            string str = Convert.ToBase64String(buffer);
            return str;
        }
        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="encryptedText">需要解密内容</param>
        public static string Decrypt(string encryptedText)
        {
            byte[] buffer = Convert.FromBase64String(encryptedText);
            Stream stream = new MemoryStream(buffer);
            MemoryStream stream2 = new MemoryStream();
            CryptoStream stream3 = new CryptoStream(stream, decryptor, CryptoStreamMode.Read);
            int num = 0;
            byte[] buffer2 = new byte[1024];
            do
            {
                num = stream3.Read(buffer2, 0, 1024);
                stream2.Write(buffer2, 0, num);
            }
            while (num > 0);
            // GetBuffer can return an array longer than the data, so only the first Length bytes
            // are decoded.
            buffer2 = stream2.GetBuffer();
            string str = Encoding.UTF8.GetString(buffer2, 0, (int)stream2.Length);
            return str;
        }
    }
}
