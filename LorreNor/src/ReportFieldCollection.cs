/*
 * Keeps one shared dictionary of report fields, keyed by field name and read from an XML
 * configuration file. GetInstance creates the instance on its first call and passes it to
 * XmlFileSerializer.Deserialization for that file. Reload repeats the deserialization into the
 * same instance. LoadState turns each child memento into a ReportField.
 */
using System.Collections.Generic;

namespace LorreNor
{
    /// <summary>
    /// 报表字段集合类
    /// </summary>
    public class ReportFieldCollection : PersistableObject
    {
        #region 字段
        //实例
        private static ReportFieldCollection _Instance;

        /// <summary>
        /// Created once in the constructor; after that it is only cleared and refilled, so the
        /// reference handed out by ReportFields stays the same.
        /// </summary>
        private Dictionary<string, ReportField> _reportfields;
        #endregion

        #region 属性
        /// <summary>
        /// 获取报表字段字典
        /// </summary>
        public Dictionary<string, ReportField> ReportFields
        {
            get { return _reportfields; }
            private set { _reportfields = value; }
        }
        #endregion

        #region 构造
        private ReportFieldCollection()
        {
            this._reportfields = new Dictionary<string, ReportField>();
        }

        private static readonly string _ConfigFile = PathUtilities.CfgPath + @"Report\ReportFieldCollection-new.xml";
        #endregion

        #region 方法
        /// <summary>
        /// 获取报表字段集合的实例
        /// </summary>
        /// <returns></returns>
        public static ReportFieldCollection GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new ReportFieldCollection();
                XmlFileSerializer xmlSerializer = new XmlFileSerializer(_ConfigFile);
                xmlSerializer.Deserialization(_Instance);
            }
            return _Instance;
        }

        /// <summary>
        /// 保存状体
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
            // Clearing first makes a reload replace the entries instead of merging them. Children
            // with a repeated Name overwrite earlier ones, so the last child wins.
            ReportFields.Clear();
            for (int i = 0; i < memento.ChildCount; i++)
            {
                IMemento childMemento = memento.GetChild(i);
                ReportField field = new ReportField();
                field.LoadState(childMemento);

                // The key is the name the field read from its own memento, so LoadState must run
                // before the entry is stored.
                ReportFields[field.Name] = field;
            }
        }

        /// <summary>
        /// 重新加载报表字段集合配置文件
        /// </summary>
        public void Reload()
        {
            XmlFileSerializer xmlSerializer = new XmlFileSerializer(_ConfigFile);
            // The constructor is private, so any instance comes from GetInstance and _Instance is
            // the same object as this.
            xmlSerializer.Deserialization(_Instance);
        }
        #endregion
    }
}
