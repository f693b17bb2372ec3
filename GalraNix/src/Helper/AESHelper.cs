/*
 * Encrypts and decrypts strings with Rijndael: text goes UTF-8, then cipher bytes, then Base64,
 * and Decrypt reverses each step. Each call builds its own RijndaelManaged instance, so no state
 * is shared between calls.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace GalraNix.Helper
{
    public class AESHelper
    {
        /// <summary>
        /// Key bytes are this string's UTF-8 encoding; Rijndael accepts only 16, 24 or 32 bytes,
        /// else the Key setter throws.
        /// </summary>
        private static string m_key = "REPLACE_WITH_32_BYTE_SECRET_KEY!";

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="toEncrypt">待加密的字符串</param>
        public static string Encrypt(string toEncrypt)
        {
            byte[] keyArray = Encoding.UTF8.GetBytes(m_key);
            byte[] toEncryptArray = Encoding.UTF8.GetBytes(toEncrypt);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            // Example: a 5-byte input pads to one 16-byte block, giving 16 cipher bytes and a
            // 24-character Base64 string.
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="toDecrypt">待解密的字符串</param>
        public static string Decrypt(string toDecrypt)
        {
            byte[] keyArray = Encoding.UTF8.GetBytes(m_key);
            byte[] toDecryptArray = Convert.FromBase64String(toDecrypt);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateDecryptor();
            // Invalid Base64 throws FormatException above; a wrong key or altered text usually
            // fails the PKCS7 padding check here.
            byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);

            return Encoding.UTF8.GetString(resultArray);
        }
    }
}
