/*
 * Looks up the value mapped to an item name in a key/value settings file picked by the xmlfile
 * argument, and keeps one settings object per file name for reuse. ReturnIndicator gets that
 * object through GetInstance, scans its configuration entries and returns the first value whose
 * key matches, or the item name itself when none does.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using GalraNix;
using GaldaLix.OfficeData;

namespace RenreLin.OfficeData
{
    /// <summary>
    /// 关联指标信息管理器
    /// </summary>
    public class WindItemEmIndicatorMapping:XmlConfigData.OfficeSettingsOperator 
    {

        private static XmlConfigData.OfficeSettingsOperator _DefaultInstance;

        private static readonly Dictionary<string, XmlConfigData.OfficeSettingsOperator> _Instances = new Dictionary<string, XmlConfigData.OfficeSettingsOperator>();

        /// <summary>
        /// The lock guards both the lookup and the insert. A null xmlfile is stored under the
        /// empty-string key, and _DefaultInstance records whichever instance was returned last.
        /// </summary>
        private static XmlConfigData.OfficeSettingsOperator GetInstance(string xmlfile)
        {
            // Each mapping file is built once and reused by later calls that pass the same xmlfile.
            lock (_Instances)
            {
                XmlConfigData.OfficeSettingsOperator instance;
                if (!_Instances.TryGetValue(xmlfile ?? string.Empty, out instance))
                {
                    // The file name is put into the mapping path template, and the object comes
                    // from the base class's Instance factory, not from this class's constructor.
                    instance = XmlConfigData.OfficeSettingsOperator.Instance(GalraNix.Helper.RuntimeHelper.MapRootPath(string.Format(GalraNix.Const.ConstPath.WindItemGAIndicatorMapping,xmlfile)));
                    _Instances[xmlfile ?? string.Empty] = instance;
                }
                _DefaultInstance = instance;
                return instance;
            }
        }

        public WindItemEmIndicatorMapping(string filePath) : base(filePath)
        {
            xmlDocument.Load(filePath);
            xmlFilePath = filePath;
        }

        /// <summary>
        /// 根据黑匣子项目的名字在映射关系集合WindItemGAIndicatorMapping中得到对应的统计指标
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string ReturnIndicator(string item,string xmlfile)
        {
            IEnumerable<XmlConfigData.ConfigurationAdd> allOfSettings = GetInstance(xmlfile).GetConfigurations();
            foreach(var sets in allOfSettings)
            {
                // Keys are compared case-insensitively and the first matching entry wins; with no
                // match the item name comes back unchanged, so the caller cannot tell a missing
                // mapping from one that maps to itself.
                if(0 == string.Compare(sets.Key, item, true))
                {
                    return sets.Value;
                }
            }
           
            return item;
        }
    }
}
