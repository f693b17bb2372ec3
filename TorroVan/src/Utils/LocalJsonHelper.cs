using System;
using System.IO;

namespace TorroVan.Utils
{
    public class LocalJsonHelper
    {
        /// <summary>
        /// Lazily created shared instance; stays null until the first read of Instance.
        /// </summary>
        private static LocalJsonHelper _createLocalJsonHelper;
        private static readonly object obj = new object();
        private LocalJsonHelper()
        {
        }
        public static LocalJsonHelper Instance
        {
            get
            {

                if (_createLocalJsonHelper == null)
                {
                    //取锁防止多线程并发时重复创建实例对象
                    lock (obj)
                    {
                        // Checked again under the lock because another thread may have created the
                        // instance between the first check and acquiring the lock.
                        if (_createLocalJsonHelper == null)
                        {
                            _createLocalJsonHelper = new LocalJsonHelper();
                        }
                    }
                   
                }
                return LocalJsonHelper._createLocalJsonHelper;
            }
            // Replaces the shared instance; setting null makes the next read create a new one.
            set { _createLocalJsonHelper = value; }
        }

        public void SaveJsonToLocal(string jsonstring, string fileName )
        {
            try
            {
                // FileMode.Create truncates an existing file or creates a new one, so the file
                // ends up holding only jsonstring.
                FileStream fs = new FileStream(fileName, FileMode.Create);
                StreamWriter sw = new StreamWriter(fs);
                //将字符串写入文件
                sw.Write(jsonstring);
                sw.Close(); fs.Close();
            }
            catch (Exception)
            {
            }
        }
      
        /// <summary>
        /// Reads the whole file back as one string, the counterpart of SaveJsonToLocal.
        /// </summary>
        public string LoadLocalFileToJson(string fileName)
        {
            try
            {
                string jsonstring = "";
                using (FileStream fs = new FileStream(fileName, FileMode.Open))
                {
                    //读取文件
                    StreamReader sr = new StreamReader(fs);
                    jsonstring = sr.ReadToEnd(); sr.Close(); fs.Close();
                }
                return jsonstring;
            }
            catch (Exception)
            {
                // An empty file and a failed read both yield an empty string.
                return "";
            }
        }
    }
}
