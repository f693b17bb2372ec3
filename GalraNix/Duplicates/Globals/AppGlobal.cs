/*
 * Shared application helper, reached through the Singleton base, that wraps the host IApp service,
 * image loading and cropping, directory paths, JSON pass-through calls, DES string encoding and
 * decoding, and starting the DraviNix server. The static App property is the common entry: the log
 * config path and every directory property read from it, and its first read runs host
 * initialization. Image helpers load files with Image.FromFile and crop them by pixel copy,
 * logging errors and returning null instead of throwing. Encode and Decode share one key and IV,
 * so Decode reverses Encode.
 */
using System.Data;
using System;
using System.IO;
using GalraNix.Enumerate;
using GalraNix.Helper;
using System.Text;
using System.Drawing;
using System.Security.Cryptography;
using GalraNix.Entity;
using DraviNix;
using CyriTo;

namespace GalraNix.Globals
{
    /// <summary>
    /// 全局常量类
    /// </summary>
    public class AppGlobal : Singleton<AppGlobal>
    {
        /// <summary>
        /// 日志配置文件路径
        /// </summary>
        public static String LogconfigPath = AppGlobal.App.AppDir + "\\config\\Log\\log4start.xml";

        /// <summary>
        /// 服务是否启动
        /// </summary>
        public static bool isHostStart = false;

        /// <summary>
        /// Cached IApp; it stays null while initialization fails, so each later read of App tries
        /// again.
        /// </summary>
        private static IApp _appInstance;
        public static IApp App
        {
            get
            {
                if (_appInstance == null)
                {
                    try
                    {
                        // Host initialization runs before IApp is resolved from ServiceHelper; a
                        // failure in either step is logged and App returns null.
                        AppHost.InitializeForOffice();
                        _appInstance = ServiceHelper.GetService<IApp>();
                    }
                    catch (Exception ex)
                    {

                        LogHelper.Error(ex);
                    }
                }
                return _appInstance;
            }
        }

        /// <summary>
        /// Sprite sheet loaded once by GetExcelBtnImage and reused for every later button crop.
        /// </summary>
        public Image RibbonBtnImage;

        #region 右键加载Icon项
        public Icon GetFormIcon(String path)
        {
            Icon icon = null;
            // Looks only for a file named favicon.ico inside the given directory and returns null
            // when it is absent.
            String filePath = Path.Combine(path, "favicon.ico");
            if (File.Exists(filePath))
            {
                icon = Icon.ExtractAssociatedIcon(filePath);
            }
            return icon;
        }
        #endregion

        #region GetImage
        /// <summary>
        /// 获取界面图片
        /// </summary>
        public Image GetImage(String path, Point picPoint, Size picSize)
        {
            return ClientCallBack.GetInstance().UIService.GetImage(path, picPoint, picSize);
        }

        /// <summary>
        /// 裁剪图片
        /// </summary>
        public Image CutImage(System.Drawing.Image source, Point startPos, Size size)
        {
            // Copies at 1:1 scale into a new bitmap: for example startPos (16,0) with size 16x16
            // takes source pixels x 16–31, y 0–15.
            System.Drawing.Image result = new Bitmap(size.Width, size.Height);
            Graphics grap = System.Drawing.Graphics.FromImage(result);
            grap.DrawImage(source, new Rectangle(0, 0, size.Width, size.Height),
                new Rectangle(startPos.X, startPos.Y, size.Width, size.Height), GraphicsUnit.Pixel);
            grap.Dispose();

            return result;
        }

        /// <summary>
        /// 获取图片信息
        /// </summary>
        public Image GetExcelImage(String path)
        {
            try
            {
                Image img = Image.FromFile(path);
                // Cropping from (0,0) at the image's own size returns a full-size copy as a new
                // Bitmap.
                return CutImage(img, new Point(0, 0), new Size(img.Width, img.Height));
            }
            catch (Exception ex)
            {
                // Any load or crop error, such as a missing file, is logged and turned into a null
                // result.
                LogHelper.Error(ex);
                return null;

            }
        }

        /// <summary>
        /// 获取图片信息
        /// </summary>
        public Image GetExcelImage(String path, Point startPos, Size size)
        {
            try
            {
                Image img = Image.FromFile(path);
                return CutImage(img, startPos, size);
            }
            catch(Exception ex)
            {
                LogHelper.Error(ex);
                return null;
            }
        }

        public Image GetExcelBtnImage(String path, Point startPos, Size size)
        {
            try
            {
                // The path is used only on the first successful load; later calls crop the cached
                // image whatever path they pass.
                if (RibbonBtnImage == null)
                    RibbonBtnImage = Image.FromFile(path);
                return CutImage(RibbonBtnImage, startPos, size);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 复制图片
        /// </summary>
        public Image CopyImage(String path, Point startPos, Size size)
        {
            // A missing file returns null without logging; load errors are logged and also return
            // null.
            if (File.Exists(path))
            {
                try
                {
                    Image img = Image.FromFile(path);
                    if (img != null)
                    {
                        Image target = new Bitmap(size.Width, size.Height);
                        Graphics grap = Graphics.FromImage(target);
                        grap.DrawImage(img, new Rectangle(0, 0, size.Width, size.Height),
                        new Rectangle(startPos.X, startPos.Y, size.Width, size.Height), GraphicsUnit.Pixel);
                        grap.Dispose();
                        img.Dispose();

                        return target;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Error(ex);
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// 工作站所在目录
        /// </summary>
        public string BaseDir
        {
            get
            {
                return App.AppDir;
            }
        }

        /// <summary>
        /// 资源目录
        /// </summary>
        public string ImageDir
        {
            get
            {
                // ResourceDir is concatenated directly, so it must already end with a backslash
                // for this to form a valid path.
                return App.ResourceDir + "Images\\";
            }
        }

        public String SDataDir
        {
            get
            {
                return App.AppDir + "\\data\\sdata\\";
            }
        }

        #region Json操作
        public Object DeserializeObject(String value)
        {
            // JSON calls pass straight through to LanraVel.JSONHelper with no extra handling.
            return LanraVel.JSONHelper.DeserializeObject(value);
        }

        public Object DeserializeObject(Type type, String value)
        {
            return LanraVel.JSONHelper.DeserializeObject(type, value);
        }

        public T DeserializeObject<T>(String value)
        {
            return LanraVel.JSONHelper.DeserializeObject<T>(value);
        }

        public String SerializeObject(Object value)
        {
            return LanraVel.JSONHelper.SerializeObject(value);
        }
        #endregion

        /// <summary>
        /// 加密key
        /// </summary>
        private static String KEY_64 = "KEY64PLH";
        /// <summary>
        /// 初始化向量
        /// </summary>
        private static String IV_64 = "IV64_PLH";
        /// <summary>
        /// 加密方法
        /// </summary>
        /// <param name="data">要加密的字符</param>
        public String Encode(Object data)
        {
            // DES takes an 8-byte key and IV, here the ASCII bytes of the two constants.
            Byte[] byKey = System.Text.Encoding.ASCII.GetBytes(KEY_64);
            Byte[] byIV = System.Text.Encoding.ASCII.GetBytes(IV_64);

            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            MemoryStream ms = new MemoryStream();
            CryptoStream cst = new CryptoStream(ms, cryptoProvider.CreateEncryptor(byKey, byIV), CryptoStreamMode.Write);

            // The object is written as its ToString text, encoded by the StreamWriter's default
            // UTF-8 encoding.
            StreamWriter sw = new StreamWriter(cst);
            sw.Write(data);
            // The writer must flush its buffered characters into the crypto stream before
            // FlushFinalBlock pads and writes the last DES block; nothing written after that is
            // encrypted.
            sw.Flush();
            cst.FlushFinalBlock();
            sw.Flush();
            // GetBuffer returns the whole backing array, which can be longer than the data, so
            // only ms.Length bytes are Base64-encoded.
            return Convert.ToBase64String(ms.GetBuffer(), 0, (int)ms.Length);
        }

        /// <summary>
        /// 解密
        /// </summary>
        public String Decode(String data)
        {
            Byte[] byKey = System.Text.Encoding.ASCII.GetBytes(KEY_64);
            Byte[] byIV = System.Text.Encoding.ASCII.GetBytes(IV_64);

            Byte[] byEnc;
            try
            {
                // Input that is not valid Base64 is logged and returns null; errors during
                // decryption itself are not caught here.
                byEnc = Convert.FromBase64String(data);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                return null;
            }

            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            MemoryStream ms = new MemoryStream(byEnc);
            CryptoStream cst = new CryptoStream(ms, cryptoProvider.CreateDecryptor(byKey, byIV), CryptoStreamMode.Read);
            StreamReader sr = new StreamReader(cst);
            return sr.ReadToEnd();
        }

        /// <summary>
        /// 启动服务
        /// </summary>
        public Boolean DraviNixStart()
        {
            try
            {
                // isHostStart is set only after BeginSever returns without throwing; on failure it
                // keeps its previous value and the method returns false.
                ClientCallBack.GetInstance().BeginSever();
                isHostStart = true;
                return true;
            }
            catch(Exception ex)
            {
                LogHelper.Error(ex);
                return false;
            }
        }
    }
}
