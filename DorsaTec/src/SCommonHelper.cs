/*
 * Loads an assembly by file name from the executing assembly's directory and caches it in a static
 * field, so types in a fixed namespace can be looked up by name. It also reads the current time
 * from a configured web page and falls back to the local clock on any failure.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;

namespace DorsaTec
{
    /// <summary>
    /// 将通用方法定义为静态方法,为隔离服务层调用
    /// </summary>
    public class SCommonHelper
    {
        private const string BI_ASSEMBLY_DLL = "LanraVel.dll";
        private const string BI_NAMESPACE = "LanraVel";
        private static Assembly _biAssembly;

        /// <summary>
        /// Loaded on first access and reused after that.
        /// </summary>
        private static Assembly BiAssembly
        {
            get
            {
                if (_biAssembly == null)
                {
                    _biAssembly = GetAssembly(BI_ASSEMBLY_DLL);
                }
                return _biAssembly;
            }
        }

        /// <summary>
        /// 获取实体的类型
        /// </summary>
        /// <param name="entityName"></param>
        /// <returns></returns>
        public static Type GetTypeByName(string entityName)
        {
            try
            {
                // Assembly.GetType with only a name returns null, not an exception, when no such
                // type exists.
                return BiAssembly.GetType(BI_NAMESPACE + "." + entityName);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取程序集
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static Assembly GetAssembly(string path)
        {
            try
            {
                // The file is looked up next to the executing assembly, not in the current working
                // directory.
                path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), path);
                return System.Reflection.Assembly.LoadFile(path);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取北京时间
        /// </summary>
        /// <returns></returns>
        public static System.DateTime GetChineseDateTime()
        {
            DateTime ret;
            HttpWebRequest wr = null;
            WebResponse ws = null;
            try
            {
                // The time page comes from the app setting ServerTimeUrl; without it this machine is asked.
                wr = (HttpWebRequest)WebRequest.Create(System.Configuration.ConfigurationManager.AppSettings["ServerTimeUrl"] ?? "http://127.0.0.1/time.asp");
                wr.KeepAlive = false;
                ws = wr.GetResponse();
                string strResult = string.Empty;
                using (Stream objStream = ws.GetResponseStream())
                {
                    using (StreamReader sr = new StreamReader(objStream, Encoding.UTF8))
                    {
                        strResult = sr.ReadToEnd();
                    }
                }

                // The page is read as ';'-separated fields. Fields 1, 2, 3, 5, 6 and 7 hold year,
                // month, day, hours, minutes and seconds after their markers; fields 0 and 4 are
                // not read.
                string[] temp = strResult.Split(';');
                for (int i = 0; i < temp.Length; i++)
                {
                    temp[i] = temp[i].Replace("\r\n", "");
                }
                // Each Substring starts right after its marker, e.g. IndexOf plus 6 skips the six
                // characters of "nyear=".
                string year = temp[1].Substring(temp[1].IndexOf("nyear=") + 6);
                string month = temp[2].Substring(temp[2].IndexOf("nmonth=") + 7);
                string day = temp[3].Substring(temp[3].IndexOf("nday=") + 5);
                string hrs = temp[5].Substring(temp[5].IndexOf("nhrs=") + 5);
                string min = temp[6].Substring(temp[6].IndexOf("nmin=") + 5);
                string sec = temp[7].Substring(temp[7].IndexOf("nsec=") + 5);
                ret = DateTime.Parse(year + "-" + month + "-" + day + " " + hrs + ":" + min + ":" + sec);
                return ret;
            }
            catch (Exception)
            {
                // Any failure, whether in the request, a missing field or the parse, returns the
                // local DateTime.Now.
                return DateTime.Now;
            }
            finally
            {
                // Closing the response and aborting the request in every case frees the
                // connection.
                if (ws != null) { ws.Close(); }
                if (wr != null) { wr.Abort(); }
            }
        }
    }
}
