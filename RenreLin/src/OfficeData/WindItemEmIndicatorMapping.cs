/*
 * Maps an item code to an indicator code using one of several mapping XML files chosen by name.
 * GetInstance resolves the file path and keeps one OfficeSettingsOperator per path under a lock.
 * It also records the last one used. ReturnIndicator scans that instance's configuration entries
 * and returns the matched value, or the item unchanged when nothing matches.
 */
using System.Collections.Generic;
using System.Xml.Xsl;
using GaldaLix;
using BrisaTia.Entity;
using GalraNix.Const;
using QuateMex;
using GalraNix.Entity;
using BrisaTia.Utils;
using GalraNix.Helper;
using GaldaLix.OfficeData;
using GalraNix.XmlConfigData;

namespace RenreLin.OfficeData
{
    /// <summary>
    /// Wind指标号、EM指标号对照表
    /// </summary>
    public class WindItemEmIndicatorMapping : OfficeSettingsOperator
    {
        /// <summary>
        /// The instance most recently returned; instances are cached per xml file name.
        /// </summary>
        private static OfficeSettingsOperator _DefaultInstance;

        /// <summary>
        /// Keyed by the full resolved path, so different names that resolve to one path share an
        /// instance.
        /// </summary>
        private static readonly Dictionary<string, OfficeSettingsOperator> _Instances = new Dictionary<string, OfficeSettingsOperator>();

        private static OfficeSettingsOperator GetInstance(string xmlfile)
        {

            string path = RuntimeHelper.MapRootPath(
                    string.Format(ConstPath.WindItemGAIndicatorMapping, xmlfile));
            lock (_Instances)
            {
                OfficeSettingsOperator instance;
                if (!_Instances.TryGetValue(path, out instance))
                {
                    instance = Instance(path);
                    _Instances[path] = instance;
                }
                _DefaultInstance = instance;
                return instance;
            }
        }

        public WindItemEmIndicatorMapping(string filePath)
            : base(filePath)
        {
            xmlDocument.Load(filePath);
            xmlFilePath = filePath;
        }

        /// <summary>
        /// 获取指标号
        /// </summary>
        public static string ReturnIndicator(string item, string xmlfile)
        {
            var list = GetInstance(xmlfile).GetConfigurations();
            foreach (ConfigurationAdd add in list)
            {
                // Keys compare case-insensitively and the first matching entry wins.
                if (string.Compare(add.Key, item, true) == 0)
                {
                    return add.Value;
                }
            }

            return item;
        }
    }
}
