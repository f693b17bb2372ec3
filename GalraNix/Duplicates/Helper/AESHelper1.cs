/*
 * Encrypts and decrypts strings with Rijndael under one shared key and a fixed IV. Both are set
 * once in the static constructor, which builds the encryptor and decryptor that every call then
 * reuses. The algorithm keeps its default CBC mode and PKCS7 padding. Encrypt streams UTF-8 bytes
 * through a CryptoStream in 1024-byte chunks and Base64-encodes the result, and Decrypt reverses
 * those steps. If setup throws, the error is logged and both transforms remain null.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace GalraNix.Helper
{
    /// <summary>
    /// 对称AES加密类
    /// </summary>
    public class AESHelper1
    {
        #region public SymmetricAlgorithm实例属性的说明
        //Key属性代表对称算法的密钥,字节为单位,该属性稍后设置
        //KeySize属性显示该算法支持的密钥大小.以比特为单位,这里有不同的对称算法
        //LegalKeySizes属性显示该算法支持的明文密钥大小,该值是KeySizes类型的数组 
        #endregion
        private const int BufferSize = 1024;
        #region private staic fields
        //默认的密钥字符串
        private static string m_key = "YOUR_32_CHARACTER_AES_KEY_HERE__";
     
        //声明对称算法的加密和解密接口
        private static ICryptoTransform encryptor;
        /// <summary>
        /// Both transforms are created once in the static constructor and shared by every Encrypt
        /// and Decrypt call; neither is replaced afterwards.
        /// </summary>
        private static ICryptoTransform decryptor;
        #endregion
        /// <summary>
        /// 静态构造函数进行字段初始化  
        /// </summary>
        static AESHelper1()
        {
            
            try
            {
               
                // SymmetricAlgorithm.Create("Rijndael") returns an instance whose defaults are CBC
                // mode and PKCS7 padding. The IV assigned below must match its 16-byte block size,
                // or the assignment throws.
                SymmetricAlgorithm alg;
                //创建算法匹配提供者
                alg = SymmetricAlgorithm.Create("Rijndael");
                //将默认的密钥封装成为字节数组,用于设置对称算法的密钥属性
                alg.Key = Encoding.UTF8.GetBytes(m_key);
                //声明初始化向量
                alg.IV = new byte[] { 0x12, 0x34, 0x56, 0x78, 0x90, 0xab, 0xcd, 0xef, 0x12, 0x34, 0x56, 0x78, 0x90, 0xab, 0xcd, 0xef };
                //创建加密接口
                encryptor = alg.CreateEncryptor();
                //创建解密接口
                decryptor = alg.CreateDecryptor();
            }
            catch (Exception ex)
            {
                // Logging instead of rethrowing lets the type finish initializing even if creating
                // the algorithm or setting the key or IV fails, but the transform fields then stay
                // null for later calls.
                LogHelper.Error(ex);
            }
        }
        /// <summary>
        /// 使用默认的密钥和初始化向量加密string类型的数据
        /// </summary>
        /// <param name="clearText">以string类型的数据进行加密</param>
        /// <returns>返回加密后的string类型的数据</returns>
        public static string Encrypt(string clearText)
        {
            //转换输入的string类型的数据成为字节数组
            byte[] toEncryptArray = System.Text.Encoding.UTF8.GetBytes(clearText);
            //声明内存流
            MemoryStream toEncryptStream = new MemoryStream(toEncryptArray);
            //输出内存流
            MemoryStream outputStream = new MemoryStream();
            //声明加密流CryptoStream实例,以便把工作内容由内存流写入到加密流中
            CryptoStream cStream = new CryptoStream(outputStream, encryptor, CryptoStreamMode.Write);
            //内存流每次读出来的大小
            int readLen = 0;
            //字节数组里面的
            byte[] bytes = new byte[BufferSize];
            //使用While循环把明文内容由内存流加密后写入到CryptoStream实例当中
            do
            {
                // The final zero-length read is also passed to Write, which adds nothing. For
                // example, 1500 bytes of text are written as 1024, then 476, then 0.
                readLen = toEncryptStream.Read(bytes, 0, BufferSize);
                //这里的char是和当前算法的块有关,16字节的块写到加密流里面
                cStream.Write(bytes, 0, readLen);
            } while (readLen > 0);//readlen如果等于0代表已经读完了,终止读取
            //警告,不关闭该句工作内容不会写入到加密流里面,FlushFinalBlock是无论有多少工作内容都会写入
            cStream.FlushFinalBlock();
            //加密后的内容返回到输出内存流内,下边的代码实现把字节数组复制到输出流的字节数组里
            bytes = outputStream.ToArray();
            //根据编码返回加密后的string类型
            string encrypted_data = Convert.ToBase64String(bytes);
            //返回加密后的string振荡
            return encrypted_data;
        }
        /// <summary>
        /// 解密指定的数据
        /// </summary>
        /// <param name="encryptedText">指定被加密的字符串</param>
        /// <returns>解密后的字符串</returns>
        public static string Decrypt(string encryptedText)
        {
                //把输入的string类型的数据复制到字节数组里面
                byte[] reader = Convert.FromBase64String(encryptedText);
                //声明内存流,用于把字节数组复制到内存流
                Stream instream = new MemoryStream(reader);
                //声明输出流
                MemoryStream outputStream = new MemoryStream();
                //声明解密流,该解密流的操作方式为Read,从内存流读出加密后的动作
                CryptoStream cStream = new CryptoStream(instream, decryptor, CryptoStreamMode.Read);
                //每次读出来的字节大小
                int readLen = 0;
                //以字节数组的形式存储
                byte[] bytes=new byte[BufferSize];
                //直到readlen == 0终止读取
                do
                {
                    //把解密动作从cStream这个解密流读出来写到输出内存流
                    readLen = cStream.Read(bytes, 0, BufferSize);
                    //把明文是字节形式通过明文算法  转成字节数组写到内存流里面去
                    outputStream.Write(bytes, 0, readLen);
                } while (readLen > 0);
                //指针指向输出内存流,然后把输出内存流以字节数组获取,赋值给变量Temp
                bytes = outputStream.GetBuffer();
                //字符串格式化,设置格式化属性为System.Text.Encoding.UTF8
                string temp = Encoding.UTF8.GetString(bytes, 0, (int)outputStream.Length);
                // The text is decoded from GetBuffer only up to outputStream.Length, because the
                // buffer can be longer than the data written. Decoding the whole buffer would
                // append trailing zero characters.
                return temp;
        }
    }

}
