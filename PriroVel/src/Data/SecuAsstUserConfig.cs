using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace PriroVel.Data
{
    /// <summary>
    /// 键盘精灵一个证券分类(页签)的用户配置
    /// </summary>
    public class SecuAsstUserConfig
    {
        /// <summary>
        /// 分类名称，如“沪深股票”
        /// </summary>
        public string SecuCategoryName { get; set; }

        /// <summary>
        /// 分类页签的键，如“tabHS”
        /// </summary>
        public string SecuCategoryKey { get; set; }

        /// <summary>
        /// 排列顺序(小的在前)
        /// </summary>
        public int SecuCategorySortNo { get; set; }

        /// <summary>
        /// 是否显示(参与检索)
        /// </summary>
        public bool IsVisiable { get; set; }
    }

    /// <summary>
    /// 键盘精灵用户配置文件(SecuAsstUserConfig.xml)
    /// </summary>
    public class SecuAsstUserConfigInfo
    {
        private List<SecuAsstUserConfig> _lstSecuAsstUserConfig = new List<SecuAsstUserConfig>();

        /// <summary>
        /// 各分类的配置
        /// </summary>
        public List<SecuAsstUserConfig> LstSecuAsstUserConfig
        {
            get { return _lstSecuAsstUserConfig; }
            set { _lstSecuAsstUserConfig = value; }
        }

        /// <summary>
        /// 读配置文件；文件不存在或格式不对时抛出异常
        /// </summary>
        public static SecuAsstUserConfigInfo Load(string fileName)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(SecuAsstUserConfigInfo));
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                return (SecuAsstUserConfigInfo)serializer.Deserialize(fs);
            }
        }

        /// <summary>
        /// 写配置文件(UTF-8)
        /// </summary>
        public static void Save(string fileName, SecuAsstUserConfigInfo configInfo)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(SecuAsstUserConfigInfo));
            using (StreamWriter writer = new StreamWriter(fileName, false, Encoding.UTF8))
            {
                serializer.Serialize(writer, configInfo);
            }
        }
    }
}
