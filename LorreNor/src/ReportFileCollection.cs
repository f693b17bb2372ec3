/*
 * Keeps one shared index from report configuration name to the ReportFile that holds it, built
 * from a top-level XML file. GetInstance creates the instance on first use and deserializes that
 * file into it. Reload deserializes the file into the same instance again. LoadState treats each
 * child memento as a file entry: its Name is a file under the report directory, which is
 * deserialized on its own into a new ReportFile. Each grandchild names a configuration that is
 * mapped to that file, so several keys share one ReportFile object.
 */
using System.Collections.Generic;
using System.Text;

namespace LorreNor
{
    /// <summary>
    /// 报表文件集合类
    /// </summary>
    public class ReportFileCollection : PersistableObject
    {
        #region 字段
        private static ReportFileCollection _Instance;

        /// <summary>
        /// Keys are configuration names, not file names, and values repeat when a file holds
        /// several configurations.
        /// </summary>
        private Dictionary<string, ReportFile> _reportFiles;
        #endregion

        #region 属性
        /// <summary>
        /// 获取报表文件字典
        /// </summary>
        public Dictionary<string, ReportFile> ReportFiles
        {
            get { return _reportFiles; }
            set { _reportFiles = value; }
        }
        #endregion  

        #region 构造
        private ReportFileCollection()
        {
            this.ReportFiles = new Dictionary<string, ReportFile>();
        }

        private static readonly string _ConfigFile = PathUtilities.CfgPath + @"Report\ReportFile.xml";
        /// <summary>
        /// Prefix joined to each child's Name in LoadState to find that report's own XML file.
        /// </summary>
        private static readonly string _ReportDir = PathUtilities.CfgPath + @"Report\";
        #endregion

        #region 方法
        /// <summary>
        /// 获取报表文件集合实例
        /// </summary>
        /// <returns></returns>
        public static ReportFileCollection GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new ReportFileCollection();
                XmlFileSerializer xmlSerializer = new XmlFileSerializer(_ConfigFile);
                xmlSerializer.Deserialization(_Instance);
            }
            return _Instance;
        }

        /// <summary>
        /// 保存状态
        /// </summary>
        /// <param name="memento"></param>
        public override void SaveState(IMemento memento)
        {
           
        }

        /// <summary>
        /// 加载状态
        /// </summary>
        /// <param name="memento"></param>
        public override void LoadState(IMemento memento)
        {
            // Clearing before the refill means a reload drops configurations no longer listed. A
            // configuration name listed under two files maps to the later file.
            ReportFiles.Clear();
            for (int i = 0; i < memento.ChildCount; i++)
            {
                IMemento childMemento = memento.GetChild(i);
                string childName = childMemento.GetString("Name");
                ReportFile file = new ReportFile();
                // For example, a child named "Sales.xml" opens CfgPath + "Report\Sales.xml".
                // Nothing is appended, so Name must include any extension.
                XmlFileSerializer xmlSerializer = new XmlFileSerializer(_ReportDir + childName);
                xmlSerializer.Deserialization(file);

                //加载时，将一个报表文件下的所有报表配置全部归属该报表文件
                for (int j = 0; j < childMemento.ChildCount; j++)
                {
                    IMemento childChildMemento = childMemento.GetChild(j);
                    string childChildName = childChildMemento.GetString("Name");
                    // The keys come from the grandchildren in the index file, not from the
                    // ReportConfigs that the loaded ReportFile itself holds.
                    this.ReportFiles[childChildName] = file;
                }
            }
        }

        /// <summary>
        /// 重新加载报表文件集合配置文件
        /// </summary>
        public void Reload()
        {
            XmlFileSerializer xmlSerializer = new XmlFileSerializer(_ConfigFile);
            xmlSerializer.Deserialization(_Instance);
        } 
        #endregion
    }
}
