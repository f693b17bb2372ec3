/*
 * Builds a lazily loaded Hashtable of settings from every XML file in the application's config
 * folder whose name starts with the subclass's prefix. The actual parsing is left to an
 * overridable hook. The first read of Config scans the folder. ParseConfig then loads each
 * matching file into one shared XmlDocument and passes it, with the shared table, to
 * ReadLoadConfig(Hashtable, XmlDocument), which subclasses override to add entries.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace IxreBex.Core.Config
{
    public class ConfigGetterBase
    {
        /// <summary>
        /// Null unless a subclass sets it, in which case the search pattern formats to "_*.xml".
        /// </summary>
        private string _configFilePrefix;
        /// <summary>
        /// 配置文件名格式"xxxx_yyy.xml"
        /// </summary>
        protected virtual string ConfigFilePrefix
        {
            get { return _configFilePrefix; }
            set { _configFilePrefix = value; }
        }

        private Hashtable _config;

        public Hashtable Config
        {
            get
            {
                if (_config == null)
                {
                    ReadLoadConfig();
                }
                return _config;
            }
        }

        private void ReadLoadConfig()
        {
            // Guards against a second load once a non-empty table exists.
            if (_config != null && _config.Count > 0)
            {
                return;
            }

            Hashtable ht = new Hashtable();
            XmlDocument xmdoc = new XmlDocument();
            // With no resolver, external DTDs or entities that the files reference are not
            // fetched.
            xmdoc.XmlResolver = null;
            string curFunFolder = Core.Common.AppCommon.ConfigFilePath + @"\";
            string[] filePathArray = Directory.GetFiles(curFunFolder, string.Format("{0}_*.xml", ConfigFilePrefix));
            ParseConfig(ht, xmdoc, filePathArray);
            // Assigned only after every file parsed, so a failure leaves _config null and the next
            // Config read retries the whole scan.
            _config = ht;
        }

        private void ParseConfig(Hashtable ht, XmlDocument xmdoc, string[] filePathArray)
        {
            try
            {
                foreach (var filePath in filePathArray)
                {
                    xmdoc.Load(filePath);
                    ReadLoadConfig(ht, xmdoc);
                }
            }
            catch (ArgumentException e)
            {
                // Hashtable.Add raises ArgumentException on a repeated key, so a key added twice
                // across any of the files surfaces here.
                throw new ArgumentException("配置文件ID重复！", e);
            }
            catch (Exception ex)
            {
                throw new Exception("配置文件错误，请检配置文件是否符合要求！", ex);
            }
        }

        /// <summary>
        /// Empty by default, so without an override Config is an empty table.
        /// </summary>
        protected virtual void ReadLoadConfig(Hashtable hashtable, XmlDocument document)
        {

        }
    }
}
