/*
 * Loads unit definitions once from every "Um_*.xml" file in AppCommon.ConfigFilePath and keeps
 * them in a static Hashtable keyed by TypeCode, with IndexUnitObj values. GetName, GetDataType and
 * GetFormatString all go through the Config property, which triggers the load on first use and
 * then serves the cached table. The load builds a new table from all files and assigns it to
 * _config only after every file has parsed. If no file matches, the table stays empty and every
 * later access scans the folder again.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using IxreBex.Core.Common;
using IxreBex.Domain;

namespace IxreBex.Core.Config
{
    /// <summary>
    /// 单位常量
    /// </summary>
    public class UnitConfigGetter
    {
        /// <summary>
        /// Starts empty; an empty table is what ReadLoadConfig takes to mean "not loaded yet".
        /// </summary>
        static Hashtable _config = Hashtable.Synchronized(new Hashtable());

        public static Hashtable Config
        {
            get
            {
                // Loading happens here, so every lookup method pays for it only on the first call
                // that finds a non-empty result.
                ReadLoadConfig();
                return _config;
            }      
        }

        public static string GetName(string code)
        {
            if (Config.Contains(code))
            {
                // Unknown codes fall through to an empty string rather than null.
                return ((IndexUnitObj) Config[code]).Name;
            }
            return "";
        }

        public static Type GetDataType(string code)
        {
            if (Config.Contains(code))
            {
                // The stored DataType text is resolved with Type.GetType, which returns null when
                // the name cannot be resolved, so callers get null both for an unknown code and
                // for an unresolvable type name.
                return  Type.GetType(((IndexUnitObj)Config[code]).DataType);
            }
            return null;
        }

        public static string GetFormatString(string code)
        {
            if (Config.Contains(code))
            {
                return ((IndexUnitObj)Config[code]).FormatString;
            }
            return "";
        }


        /// <summary>
        /// 读取加载配置文件
        /// </summary>
        private static void ReadLoadConfig()
        {
            // A non-empty table means an earlier call already loaded the files, so the folder is
            // not scanned again.
            if (_config != null && _config.Count > 0)
                return;
            var ht = new Hashtable();
            var xmdoc = new XmlDocument();
            string filePath = AppCommon.ConfigFilePath + "\\";
            // Only files whose names start with "Um_" and end in ".xml" are read; files from all
            // of them merge into one table.
            string[] filePathArray = Directory.GetFiles(filePath, "Um_*.xml");
            // Entries go into the local table first, so a failure in any file leaves _config
            // unchanged.
            ParseConfig(ht, xmdoc, filePathArray);
            _config = ht;
        }

        /// <summary>
        /// 解析配置
        /// </summary>
        /// <param name="ht"></param>
        /// <param name="xmdoc"></param>
        private static void ParseConfig(Hashtable ht, XmlDocument xmdoc, string[] filePathArray)
        {
            try
            {
                foreach (string path in filePathArray)
                {
                    // One XmlDocument is reused; each Load replaces the previous file's content
                    // before its units are read.
                    xmdoc.Load(path);
                    ReadLoadConfig(ht, xmdoc);
                }
            }
            catch (ArgumentException ex)
            {
                // Hashtable.Add raises ArgumentException when a TypeCode is already present,
                // including one added from an earlier file, and that is reported as a duplicate
                // ID.
                throw new ArgumentException("配置文件ID重复！", ex);
            }
            catch (Exception ex)
            {
                // Any other failure, such as malformed XML or a Unit element missing one of the
                // four attributes, is rewrapped with a generic configuration error and the
                // original as inner exception.
                throw new Exception("配置文件错误，请检配置文件是否符合要求！", ex);
            }
        }

        #region ReadConfig

        private static void ReadLoadConfig(Hashtable ht, XmlDocument xmdoc)
        {
            if (xmdoc != null)
            {
                foreach (XmlNode node in xmdoc.SelectNodes("/Units/Unit"))
                {
                    XmlElement myNode = (XmlElement)node;
                    var unitObj = new IndexUnitObj();
                    // All four attributes are required; each value has CRLF pairs removed and is
                    // trimmed, so " kg\r\n" is stored as "kg".
                    unitObj.Name = Convert.ToString(myNode.Attributes["Name"].Value).Replace("\r\n", string.Empty).Trim();
                    unitObj.TypeCode = Convert.ToString(myNode.Attributes["TypeCode"].Value).Replace("\r\n", string.Empty).Trim();
                    unitObj.DataType = Convert.ToString(myNode.Attributes["DataType"].Value).Replace("\r\n", string.Empty).Trim();
                    unitObj.FormatString = Convert.ToString(myNode.Attributes["FormatString"].Value).Replace("\r\n", string.Empty).Trim();
                    // TypeCode is the lookup key used by GetName, GetDataType and GetFormatString.
                    ht.Add(unitObj.TypeCode, unitObj);
                }

            }
        }
        #endregion
    }
}
