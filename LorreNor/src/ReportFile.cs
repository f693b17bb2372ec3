/*
 * Represents one report file: a name, a caption and its report configurations, keyed by each
 * configuration's Name. LoadState fills it by reading the two strings and building a ReportConfig
 * from every child memento. The properties have private setters, so LoadState is the only way
 * shown for them to change.
 */
using System.Text;
using System.Collections.Generic;

namespace LorreNor
{
    /// <summary>
    /// 报表文件类
    /// </summary>
    public class ReportFile : PersistableObject
    {
        #region 字段
        private string _name;

        private string _caption;

        /// <summary>
        /// Created in the constructor and only cleared and refilled by LoadState, so the dictionary
        /// object handed out stays the same.
        /// </summary>
        private Dictionary<string, ReportConfig> _reportConfigs;
        #endregion

        #region 属性
        /// <summary>
        /// 获取报表文件名
        /// </summary>
        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        /// <summary>
        /// 获取报表文件标题
        /// </summary>
        public string Caption
        {
            get { return _caption; }
            private set { _caption = value; }
        }

        /// <summary>
        /// 获取报表配置字典
        /// </summary>
        public Dictionary<string, ReportConfig> ReportConfigs
        {
            get { return _reportConfigs; }
            private set { _reportConfigs = value; }
        }
        #endregion

        #region 构造
        public ReportFile()
        {
            this._reportConfigs = new Dictionary<string, ReportConfig>();
        }
        #endregion

        #region 方法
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
            Name = memento.GetString("Name");
            Caption = memento.GetString("Caption");
            // Clearing drops configurations from an earlier load. A child with a duplicate Name
            // replaces the earlier one.
            ReportConfigs.Clear();
            for (int i = 0; i < memento.ChildCount; i++)
            {
                IMemento childMemento = memento.GetChild(i);
                // The key is read from the child memento, not from the loaded ReportConfig, so the
                // dictionary key matches the XML attribute exactly.
                string childName = childMemento.GetString("Name");
                ReportConfig config = new ReportConfig();
                config.LoadState(childMemento);
                ReportConfigs[childName] = config;
            }           
        } 
        #endregion
    }
}
