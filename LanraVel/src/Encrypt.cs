/*
 * Provides string hashing, encryption and machine lookups, with all ciphertext passed around as
 * Base64 text. MD5 hashes come either as Base64 or as hex in either letter case. A DES provider is
 * created once per instance and used by EncryptString and DecryptString with a fixed key and IV,
 * so a string encrypted by one instance decrypts in any other. The static
 * SymmetricEncrypts/SymmectricDecrypts pair makes a new algorithm on each call and returns null on
 * any failure. The RSA methods make a key pair as XML strings, and those strings then feed
 * encryption and decryption. Two WMI queries read a network adapter MAC address and the C: volume
 * serial number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Management;

namespace LanraVel
{
    /// <summary>
    /// 加密解密字符串
    /// </summary>
    public class Encrypt
    {
        /// <summary>
        /// Created in the constructor and shared by EncryptString and DecryptString, which supply
        /// the key and IV on every call rather than relying on the provider's own random ones.
        /// </summary>
        private SymmetricAlgorithm mCSP;
        /// <summary>
        /// Decoded with Convert.FromBase64String on each call, and it must decode to a length DES
        /// accepts, or CreateEncryptor/CreateDecryptor throws.
        /// </summary>
        private const string CIV = "DES_IV_BASE64_PLACEHOLDER";
        private const string CKEY = "DES_KEY_BASE64_PLACEHOLDER";
        /// <summary>
        /// Its UTF-8 bytes become the key for the static symmetric pair, so its byte length must be
        /// a valid key size for the algorithm SymmetricAlgorithm.Create returns; otherwise the
        /// catch turns the failure into a null result.
        /// </summary>
        private const string ENCRYPTKEY = "ENCRYPT_KEY_HERE";

        #region ..Encrypt & Decrypt & MD5
        /// <summary>
        /// 初始化 DES 加密提供程序
        /// </summary>
        public Encrypt()
        {
            mCSP = new DESCryptoServiceProvider();
        }
        /// <summary>
        /// 对字符串进行 MD5 散列
        /// </summary>
        /// <param name="str">源字符串</param>
        /// <returns>散列后的字符串</returns>
        public static string GetMD5(string str)
        {
            // Hashes the UTF-8 bytes and Base64-encodes the 16-byte digest: 16 bytes give 24
            // characters, the last two being "=" padding.
            MD5 md5 = MD5.Create();
            byte[] inputBytes = Encoding.UTF8.GetBytes(str);
            byte[] hash = md5.ComputeHash(inputBytes);
            return Convert.ToBase64String(hash);
        }
        /// <summary>
        /// 对字符串进行DES加密.
        /// </summary>
        /// <param name="Value">字符串</param>
        public string EncryptString(string Value)
        {
            // The bytes pass through a CryptoStream into memory; FlushFinalBlock adds the final
            // padded block, so with the default PKCS7 padding a 5-byte input gives 8 bytes of
            // ciphertext and an 8-byte input gives 16.
            ICryptoTransform ct = mCSP.CreateEncryptor(Convert.FromBase64String(CKEY), Convert.FromBase64String(CIV));
            byte[] byt = System.Text.Encoding.UTF8.GetBytes(Value);
            MemoryStream ms;
            CryptoStream cs;
            ms = new MemoryStream();
            cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
            cs.Write(byt, 0, byt.Length);
            cs.FlushFinalBlock();
            cs.Close();
            // MemoryStream.ToArray works on a closed stream, so reading after cs.Close(), which
            // also closes ms, still returns all the ciphertext.
            return Convert.ToBase64String(ms.ToArray());
        }

        /// <summary>
        /// 对字符串进行DES解密.
        /// </summary>
        /// <param name="Value">字符串</param>
        public string DecryptString(string Value)
        {
            // Expects Base64 text produced by EncryptString. Malformed Base64 throws
            // FormatException, and ciphertext made with another key fails at FlushFinalBlock;
            // nothing here catches either one.
            ICryptoTransform ct = mCSP.CreateDecryptor(Convert.FromBase64String(CKEY), Convert.FromBase64String(CIV));
            byte[] byt = Convert.FromBase64String(Value);
            MemoryStream ms;
            CryptoStream cs;
            ms = new MemoryStream();
            cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
            cs.Write(byt, 0, byt.Length);
            cs.FlushFinalBlock();
            cs.Close();
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        /// <summary>
        /// 对字符串进行MD5加密
        /// </summary>
        public static string MD5Encrypts(string str, bool capsLk)
        {
            string encryptResult = string.Empty;
            // Encoding.Default follows the system code page, so for non-ASCII text this hash can
            // differ from one taken over UTF-8 bytes, such as GetMD5's.
            byte[] bytes = Encoding.Default.GetBytes(str);
            MD5 md5 = MD5.Create();
            byte[] encryptBytes = md5.ComputeHash(bytes);
            StringBuilder sb = new StringBuilder();
            // Each byte becomes two hex digits, giving 32 characters for the 16-byte digest; for
            // example, byte 0x0A becomes "0A", or "0a" when capsLk is false.
            string x2 = "X2";
            if (!capsLk)
                x2 = "x2";
            for (int i = 0; i < encryptBytes.Length; i++)
            {
                sb.Append(encryptBytes[i].ToString(x2));
            }
            encryptResult = sb.ToString();
            md5.Clear();
            return encryptResult;
        }
        #endregion

        #region 获得机器网卡地址 MAC
        /// <summary>
        /// 获取机器网卡地址 MAC
        /// </summary>
        public static string GetNetCardMacAddress()
        {
            // Goes through every adapter configuration, and each IP-enabled one overwrites str, so
            // the last enabled adapter in enumeration order wins; with none, the result is an
            // empty string.
            ManagementClass mc;
            mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc;
            moc = mc.GetInstances();
            string str = "";
            foreach (ManagementObject mo in moc)
            {
                if ((bool)mo["IPEnabled"] == true)
                    str = mo["MacAddress"].ToString();

            }
            return str;
        }
        #endregion

        #region 获得硬盘序列号
        /// <summary>
        /// 获得硬盘序列号
        /// </summary>
        public static string GetDiskVolumeSerialNumber()
        {
            ManagementObject disk =
            new ManagementObject("win32_logicaldisk.deviceid=\"c:\"");
            // Get loads the instance's properties before VolumeSerialNumber is read.
            disk.Get();
            return disk.GetPropertyValue("VolumeSerialNumber").ToString();
        }
        #endregion

        #region 对称DES加密解密
        /// <summary>
        /// 对称加密 DES
        /// </summary>
        public static string SymmetricEncrypts(string strSource)
        {
            string enStr = string.Empty;
            byte[] B_strSource = Encoding.UTF8.GetBytes(strSource);
            // Passed as the IV, so its 16-byte length must equal the block size of the created
            // algorithm, or the catch returns null.
            byte[] strKey = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            try
            {
                byte[] key = Encoding.UTF8.GetBytes(ENCRYPTKEY);
                SymmetricAlgorithm mcrypto = SymmetricAlgorithm.Create();
                MemoryStream msEn = new MemoryStream();
                CryptoStream csEn = new CryptoStream(msEn, mcrypto.CreateEncryptor(key, strKey), CryptoStreamMode.Write);
                csEn.Write(B_strSource, 0, B_strSource.Length);
                csEn.FlushFinalBlock();
                enStr = Convert.ToBase64String(msEn.ToArray());
            }
            catch (Exception)
            {
                // Any failure (key size, IV size, encoding) comes back as null instead of an
                // exception, so callers must check for null.
                return null;
            }
            return enStr;
        }

        /// <summary>
        /// 对称解密 DES
        /// </summary>
        public static string SymmectricDecrypts(string encryptStr)
        {
            string SrcStr = string.Empty;
            try
            {
                // Non-Base64 input, a different key or bad padding all end in the catch below and
                // give null.
                byte[] B_encryptStr = Convert.FromBase64String(encryptStr);
                byte[] key = Encoding.UTF8.GetBytes(ENCRYPTKEY);
                byte[] strKey = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
                SymmetricAlgorithm mcrypto = SymmetricAlgorithm.Create();
                MemoryStream msSrc = new MemoryStream();
                CryptoStream csSrc = new CryptoStream(msSrc, mcrypto.CreateDecryptor(key, strKey), CryptoStreamMode.Write);
                csSrc.Write(B_encryptStr, 0, B_encryptStr.Length);
                csSrc.FlushFinalBlock();
                SrcStr = Encoding.UTF8.GetString(msSrc.ToArray());
            }
            catch (Exception)
            {
                return null;
            }
            return SrcStr;
        }
        #endregion

        #region 非对称加密解密
        /// <summary>
        /// 产生公钥私钥
        /// </summary>
        /// <returns>key:Public key & value:private key</returns>
        public static Dictionary<string, string> GeneratePrivateKey()
        {

            // A new provider holds a freshly generated key pair; ToXmlString(true) adds the
            // private parameters, while false exports only the public modulus and exponent.
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            string priKey = rsa.ToXmlString(true);

            string pubKey = rsa.ToXmlString(false);
            Dictionary<string, string> keys = new Dictionary<string, string>();
            // The dictionary holds a single entry, keyed by the public-key XML with the
            // private-key XML as its value, so both are read by taking its only pair.
            keys.Add(pubKey, priKey);
            return keys;

        }
        /// <summary>
        /// 非对称加密
        /// </summary>
        public static string AsymmectricEncrypts(string strSource, string publicKey)
        {
            string result = string.Empty;
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            byte[] B_strSource = Encoding.UTF8.GetBytes(strSource);
            rsa.FromXmlString(publicKey);
            // The true argument selects OAEP padding, which limits the input size; for a 1024-bit
            // key that is 128 − 2·20 − 2 = 86 UTF-8 bytes, and longer text throws.
            byte[] encryptoBytes = rsa.Encrypt(B_strSource, true);
            result = Convert.ToBase64String(encryptoBytes);
            return result;
        }
        /// <summary>
        /// 非对称解密
        /// </summary>
        public static string AsymmectricDecrypts(string encryptStr, string privateKey)
        {
            string result = string.Empty;
            byte[] B_encryptStr = Convert.FromBase64String(encryptStr);
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(privateKey);
            // Needs XML that includes the private parameters and the same OAEP flag that
            // encryption used; public-only XML cannot decrypt.
            byte[] srcBytes = rsa.Decrypt(B_encryptStr, true);
            result = Encoding.UTF8.GetString(srcBytes);
            return result;
        }
        #endregion
    }
}
