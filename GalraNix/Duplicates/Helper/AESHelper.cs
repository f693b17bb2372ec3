/*
 * Encrypts and decrypts strings with AES (Rijndael) under the fixed key in m_key. Text goes in and
 * out as UTF-8, and ciphertext as Base64. Each call builds a fresh RijndaelManaged with the same
 * key, ECB mode and PKCS7 padding, so Decrypt accepts output from Encrypt.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace GalraNix.Helper
{
    public class AESHelper
    {
        private static string m_key = "YOUR_32_CHARACTER_AES_KEY_HERE__";

        /// <summary>
        /// AES加密
        /// </summary>
        /// <param name="toEncrypt">待加密字串</param>
        /// <returns>密文字串</returns>
        public static string Encrypt(string toEncrypt)
        {
            // RijndaelManaged accepts only 16-, 24- or 32-byte keys, so the UTF-8 length of m_key
            // sets the key size, and any other length throws when Key is assigned.
            byte[] keyArray = System.Text.UTF8Encoding.UTF8.GetBytes(m_key);
            byte[] toEncryptArray = System.Text.UTF8Encoding.UTF8.GetBytes(toEncrypt);
            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;
            ICryptoTransform cTransform = rDel.CreateEncryptor();
            // PKCS7 always adds padding, so 5 bytes of text become one 16-byte block and exactly
            // 16 bytes become 32.
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        /// <summary>
        /// AES解密
        /// </summary>
        /// <param name="toDecrypt">待解密字串</param>
        /// <returns>明文字串</returns>
        public static string Decrypt(string toDecrypt)
        {
            byte[] keyArray = System.Text.UTF8Encoding.UTF8.GetBytes(m_key);
            // Input that is not valid Base64 throws FormatException here, before any decryption is
            // tried.
            byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);
            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;
            ICryptoTransform cTransform = rDel.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            return System.Text.UTF8Encoding.UTF8.GetString(resultArray);
        }
    }
}
