/*
 * Process-wide helper singleton: it lazily starts the host application service, derives program
 * directories from it, and offers image loading and cropping, JSON serialization through a helper
 * library, DES string encryption, and start-up of a callback server. App is resolved on first use
 * and cached in a static field; BaseDir, ImageDir, SDataDir and the LogconfigPath initializer all
 * read it, so the first touch of the class starts the host. Image methods log load errors and
 * return null. Encode and Decode share one key and IV and work as a pair.
 */
using System;
using System.Drawing;
using GalraNix.Entity;
using GalraNix.Helper;

namespace GalraNix.Globals
{
    public class AppGlobal : Singleton<AppGlobal>
    {
        /// <summary>
        /// This static initializer reads App, so loading the class already runs host
        /// initialization; the path is fixed at that moment.
        /// </summary>
        public static string LogconfigPath = App.AppDir + "\\config\\Log\\log4start.xml";
        private static CyriTo.IApp _appInstance;
        public static CyriTo.IApp App
        {
            get
            {
                // If initialization or lookup throws, the error is logged and null returned; since
                // the field stays null, the next access tries again.
                if (null == _appInstance)
                {
                    try
                    {
                        CyriTo.AppHost.InitializeForOffice();
                        _appInstance = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
                    }
                    catch (Exception e)
                    {
                        LogHelper.Error(e);
                    }
                }
                return _appInstance;
            }
        }
        /// <summary>
        /// Shared by every GetExcelBtnImage call: once loaded it is never reloaded, so a later call
        /// with a different path still crops the first file.
        /// </summary>
        public Image RibbonBtnImage = null;

        #region Methods

        public Icon GetFormIcon(string path)
        {
            Icon icon = null;
            // Looks only for a file named favicon.ico directly inside path; returns null when it
            // is absent.
            string iconFileName = System.IO.Path.Combine(path, "favicon.ico");
            if (System.IO.File.Exists(iconFileName))
                icon = Icon.ExtractAssociatedIcon(iconFileName);

            return icon;
        }

        public Image GetImage(string path, Point picPoint, Size picSize)
        {
            // Passes all three arguments straight to the callback client's UI service.
            return DraviNix.ClientCallBack.GetInstance().UIService.GetImage(path, picPoint, picSize);
        }

        public Image CutImage(Image source, Point startPos, Size size)
        {
            // New bitmap sized to the region; DrawImage copies the source rectangle at startPos to
            // 0,0 without scaling, e.g. startPos (32,0) with size 16x16 copies source pixels x 32
            // to 47, y 0 to 15.
            Image image = new System.Drawing.Bitmap(size.Width, size.Height);
            Graphics g = Graphics.FromImage(image);
            g.DrawImage(source, new Rectangle(0, 0, size.Width, size.Height)
                , new Rectangle(startPos.X, startPos.Y, size.Width, size.Height), GraphicsUnit.Pixel);
            g.Dispose();
            return image;
        }
        /// <summary>
        /// 获取EXCEL全部图片
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public Image GetExcelImage(string path)
        {
            try
            {
                // Crops from 0,0 at the image's own size, so the result is a full-size copy in a
                // new Bitmap.
                Image image = Image.FromFile(path);
                return CutImage(image, new Point(0, 0), new Size(image.Width, image.Height));
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
                return null;
            }
        }

        public Image GetExcelImage(string path, Point startPos, Size size)
        {
            try
            {
                Image image = Image.FromFile(path);
                return CutImage(image, startPos, size);
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
                return null;
            }
        }

        public Image GetExcelBtnImage(string path, Point startPos, Size size)
        {
            try
            {
                if (RibbonBtnImage == null)
                {
                    RibbonBtnImage = Image.FromFile(path);
                }

                return CutImage(RibbonBtnImage, startPos, size);
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
                return null;
            }
        }

        public Image CopyImage(string path, Point startPos, Size size)
        {
            // Unlike GetExcelImage, checks the file first and disposes the loaded source after
            // copying; a missing file or any load or draw error yields null.
            if (System.IO.File.Exists(path))
            {
                try
                {
                    Image ato = Image.FromFile(path);
                    if (ato != null)
                    {
                        Image image = new Bitmap(size.Width, size.Height);
                        Graphics g = Graphics.FromImage(image);
                        g.DrawImage(ato
                            , new Rectangle(0, 0, size.Width, size.Height)
                            , new Rectangle(startPos.X, startPos.Y, size.Width, size.Height), GraphicsUnit.Pixel);
                        g.Dispose();
                        ato.Dispose();
                        return image;
                    }
                }
                catch (System.Exception e)
                {
                    LogHelper.Error(e);
                }
            }

            return null;
        }
        #endregion Methods

        public string BaseDir 
        {
            get
            {
                return App.AppDir;
            }
        }
        public string ImageDir 
        {
            get
            {
                // Ends with a directory separator so a file name can be appended directly.
                return System.IO.Path.Combine(App.ResourceDir, "Images") + System.IO.Path.DirectorySeparatorChar;
            }
        }

        public string SDataDir
        {
            get 
            {
                return App.AppDir + @"\data\sdata\";
            }
        }

        /// <summary>
        /// 反序列化对象
        /// </summary>
        /// <param name="value">序列化的字符串</param>
        /// <returns>Object对象</returns>
        public object DeserializeObject(string value)
        {
            return LanraVel.JSONHelper.DeserializeObject(value);
        }
        /// <summary>
        /// 反序列化对象
        /// </summary>
        /// <param name="type">类型</param>
        /// <param name="value">序列化的字符串</param>
        /// <returns>Object对象</returns>
        public object DeserializeObject(Type type, string value)
        {
            return LanraVel.JSONHelper.DeserializeObject(type, value);
        }
        /// <summary>
        /// 反序列化对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        public T DeserializeObject<T>(string value)
        {
            return LanraVel.JSONHelper.DeserializeObject<T>(value);
        }
        /// <summary>
        /// 序列化对象
        /// </summary>
        /// <param name="value">Object对象</param>
        /// <returns>序列化的字符串</returns>
        public string SerializeObject(object value)
        {
            return LanraVel.JSONHelper.SerializeObject(value);
        }
        /// <summary>
        /// DES needs exactly 8 key bytes and 8 IV bytes; both strings become bytes as ASCII, one
        /// byte per character, so each must stay 8 ASCII characters.
        /// </summary>
        private static String KEY_64 = "KEY_HERE"; // 自定义的8位长度密钥,用于加密
        private static String IV_64 = "IV__HERE";// 自定义的8位长度初始化向量（同个加密解密要相同）

        /// <summary>
        /// Writes data.ToString() through a UTF-8 StreamWriter into a DES encrypting stream over a
        /// memory stream, then returns the ciphertext as Base64.
        /// </summary>
        public String Encode(Object data)
        {
            byte[] key = System.Text.Encoding.ASCII.GetBytes(KEY_64);
            byte[] iv = System.Text.Encoding.ASCII.GetBytes(IV_64);
            System.Security.Cryptography.DESCryptoServiceProvider dsp =
            new System.Security.Cryptography.DESCryptoServiceProvider();//DES加密解密对象
            int inputByteLength = dsp.KeySize;//输出比特数
            System.IO.MemoryStream ms = new System.IO.MemoryStream();//内存流
            using (System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, dsp.CreateEncryptor(key, iv), System.Security.Cryptography.CryptoStreamMode.Write))
            {
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(cs))
                {
                    sw.Write(data);//写入数据
                    sw.Flush();
                    // FlushFinalBlock writes the last padded block; reading ms before it would
                    // miss the end of the ciphertext.
                    cs.FlushFinalBlock();
                    sw.Flush();
                    // GetBuffer returns the whole internal buffer, which can be longer than the
                    // data, so only the first ms.Length bytes are encoded.
                    return Convert.ToBase64String(ms.GetBuffer(), 0, (int)ms.Length);
                }
            }
        }

        /// <summary>
        /// Reverses Encode with the same key and IV: Base64-decodes, decrypts, and reads the bytes
        /// back as text.
        /// </summary>
        public String Decode(String data)
        {
            byte[] key = System.Text.Encoding.ASCII.GetBytes(KEY_64);
            //转为Base64字符串的byte缓存区
            byte[] byteBuff = null;
            try
            {
                // Only this step is guarded: bad Base64 logs and returns null, while errors during
                // decryption reach the caller.
                byteBuff = Convert.FromBase64String(data);
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
                return null;
            }
            byte[] iv = System.Text.Encoding.ASCII.GetBytes(IV_64);
            //实例化DES加密解密类
            System.Security.Cryptography.DESCryptoServiceProvider dsp = new System.Security.Cryptography.DESCryptoServiceProvider();
            //实例化二进制内存流
            System.IO.MemoryStream ms = new System.IO.MemoryStream(byteBuff);
            //实例化解密流（ms:二进制内存流，key：密钥，iv：初始化向量，Read：读取）
            System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, dsp.CreateDecryptor(key, iv), System.Security.Cryptography.CryptoStreamMode.Read);
            //实例化普通流（ms2读取完成后返回string）
            System.IO.StreamReader ms2 = new System.IO.StreamReader(cs);
            //返回解密后的字符串
            return ms2.ReadToEnd();
        }
        /// <summary>
        /// Hosts服务是否已经启动炒股软件启动后启动
        /// </summary>
        public static Boolean isHostStart = false;
        /// <summary>
        /// Hosts服务启动调用Post线程和接受消息的端口
        /// </summary>
        /// <returns></returns>
        public Boolean DraviNixStart()
        {
            try
            {
                // isHostStart is set only after BeginSever returns without throwing; on failure it
                // keeps its previous value.
                DraviNix.ClientCallBack.GetInstance().BeginSever();
                isHostStart = true;
                return true;
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
                return false;
            }
        }
    }
}
