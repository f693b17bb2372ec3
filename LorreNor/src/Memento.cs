using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace LorreNor
{
    /// <summary>
    /// 状态备忘录：一个 XML 元素（属性为值，子元素为子备忘录）。
    /// </summary>
    public interface IMemento
    {
        /// <summary>元素名</summary>
        string Name { get; set; }
        /// <summary>子备忘录个数</summary>
        int ChildCount { get; }
        /// <summary>第 index 个子备忘录</summary>
        IMemento GetChild(int index);
        /// <summary>新建一个子备忘录</summary>
        IMemento CreateChild(string name);
        /// <summary>读值，没有返回 null</summary>
        string GetString(string key);
        /// <summary>写值</summary>
        void SetString(string key, string value);
    }

    /// <summary>
    /// 内存中的备忘录。
    /// </summary>
    public class Memento : IMemento
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        private readonly List<string> _keys = new List<string>();
        private readonly List<Memento> _children = new List<Memento>();

        public Memento()
            : this("Root")
        {
        }

        public Memento(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public int ChildCount
        {
            get { return _children.Count; }
        }

        public IMemento GetChild(int index)
        {
            return _children[index];
        }

        public IMemento CreateChild(string name)
        {
            Memento child = new Memento(name);
            _children.Add(child);
            return child;
        }

        public string GetString(string key)
        {
            string value;
            return _values.TryGetValue(key, out value) ? value : null;
        }

        public void SetString(string key, string value)
        {
            if (!_values.ContainsKey(key))
            {
                _keys.Add(key);
            }
            _values[key] = value;
        }

        /// <summary>从 XML 元素读（属性 -> 值，子元素 -> 子备忘录）</summary>
        public static Memento FromXml(XmlElement element)
        {
            Memento memento = new Memento(element.Name);
            foreach (XmlAttribute attr in element.Attributes)
            {
                memento.SetString(attr.Name, attr.Value);
            }
            foreach (XmlNode node in element.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child != null)
                {
                    memento._children.Add(FromXml(child));
                }
            }
            return memento;
        }

        /// <summary>写成 XML 元素</summary>
        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement(Name);
            foreach (string key in _keys)
            {
                if (_values[key] != null)
                {
                    element.SetAttribute(key, _values[key]);
                }
            }
            foreach (Memento child in _children)
            {
                element.AppendChild(child.ToXml(doc));
            }
            return element;
        }
    }

    /// <summary>
    /// XML 文件序列化：文件根元素即备忘录。文件不存在或格式错时读到空备忘录。
    /// </summary>
    public class XmlFileSerializer : ISerializer
    {
        private readonly string _fileName;

        public XmlFileSerializer(string fileName)
        {
            _fileName = fileName;
        }

        public void Serialization(IPersistable persistable)
        {
            Memento memento = new Memento();
            persistable.SaveState(memento);
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            doc.AppendChild(memento.ToXml(doc));
            string dir = Path.GetDirectoryName(_fileName);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            using (XmlTextWriter writer = new XmlTextWriter(_fileName, new UTF8Encoding(false)))
            {
                writer.Formatting = Formatting.Indented;
                doc.Save(writer);
            }
        }

        public void Deserialization(IPersistable persistable)
        {
            Memento memento = new Memento();
            if (File.Exists(_fileName))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(_fileName);
                    memento = Memento.FromXml(doc.DocumentElement);
                }
                catch (XmlException ex)
                {
                    LogUtilities.LogMessage("配置文件格式错误 " + _fileName + ": " + ex.Message);
                }
            }
            else
            {
                LogUtilities.LogMessage("配置文件不存在 " + _fileName);
            }
            persistable.LoadState(memento);
        }
    }

    /// <summary>
    /// 按字符串键存放对象的集合。
    /// </summary>
    public class KeyObjectCollection<T> : Dictionary<string, T>
    {
    }

    /// <summary>
    /// 行情首页导航项（MainNavigation.config 的一个子元素）。
    /// </summary>
    public class Navigation : PersistableObject
    {
        /// <summary>导航名（container 参数）</summary>
        public string Name;
        /// <summary>显示文字</summary>
        public string Caption;
        /// <summary>页面类型（程序集限定名）</summary>
        public string Type;
        /// <summary>页面地址 EM://...</summary>
        public string Url;

        public override void SaveState(IMemento memento)
        {
            memento.SetString("Name", Name);
            memento.SetString("Caption", Caption);
            memento.SetString("Type", Type);
            memento.SetString("Url", Url);
        }

        public override void LoadState(IMemento memento)
        {
            Name = memento.GetString("Name");
            Caption = memento.GetString("Caption");
            Type = memento.GetString("Type");
            Url = memento.GetString("Url");
        }

        public Navigation DeepClone()
        {
            return (Navigation)Clone();
        }
    }

    /// <summary>
    /// 报表字段（ReportFieldCollection-new.xml 的一个子元素）。
    /// </summary>
    public class ReportField : PersistableObject
    {
        /// <summary>字段名</summary>
        public string Name;
        /// <summary>表头</summary>
        public string Caption;
        /// <summary>绑定的行情字段</summary>
        public FieldIndex BindIndex;
        /// <summary>列宽</summary>
        public int Width;
        /// <summary>值的类型名（Single、Double、Int32 ...）与导出类型名</summary>
        public string DataTypeStr;
        public string ExportTypeStr;

        public override void SaveState(IMemento memento)
        {
            memento.SetString("Name", Name);
            memento.SetString("Caption", Caption);
            memento.SetString("BindIndex", BindIndex.ToString());
            memento.SetString("Width", Width.ToString());
        }

        public override void LoadState(IMemento memento)
        {
            Name = memento.GetString("Name");
            Caption = memento.GetString("Caption");
            FieldIndex field;
            BindIndex = Enum.TryParse(memento.GetString("BindIndex"), out field) ? field : FieldIndex.Na;
            int width;
            Width = int.TryParse(memento.GetString("Width"), out width) ? width : 80;
            DataTypeStr = memento.GetString("DataType") ?? "String";
            ExportTypeStr = memento.GetString("ExportType") ?? DataTypeStr;
        }
    }

    /// <summary>
    /// 报表配置（报表文件里的一个子元素）：显示列、排序列。
    /// </summary>
    public class ReportConfig : PersistableObject
    {
        /// <summary>配置名</summary>
        public string Name;
        /// <summary>标题</summary>
        public string Caption;
        /// <summary>显示的字段名（逗号分隔的顺序）</summary>
        public List<string> Columns = new List<string>();
        /// <summary>默认排序列</summary>
        public string SortColumn;

        public override void SaveState(IMemento memento)
        {
            memento.SetString("Name", Name);
            memento.SetString("Caption", Caption);
            memento.SetString("Columns", string.Join(",", Columns.ToArray()));
            memento.SetString("SortColumn", SortColumn);
        }

        public override void LoadState(IMemento memento)
        {
            Name = memento.GetString("Name");
            Caption = memento.GetString("Caption");
            Columns.Clear();
            string columns = memento.GetString("Columns");
            if (!string.IsNullOrEmpty(columns))
            {
                foreach (string c in columns.Split(','))
                {
                    if (c.Trim().Length > 0)
                    {
                        Columns.Add(c.Trim());
                    }
                }
            }
            SortColumn = memento.GetString("SortColumn");
        }
    }

    /// <summary>
    /// 报表列。
    /// </summary>
    public class GridColumn
    {
        /// <summary>列名</summary>
        public string Name;
        /// <summary>表头</summary>
        public string Caption;
        /// <summary>绑定的行情字段</summary>
        public FieldIndex BindIndex;
        /// <summary>是否冻结（不随选择变化）</summary>
        public bool Frozen;
        /// <summary>列宽</summary>
        public int Width;
        /// <summary>显示格式名（ReadFieldInfo / ReportFieldFormat.xml 的字段名）</summary>
        public string Format;
        /// <summary>列的像素宽度；WidthPx 大于 0 时为占表宽的百分数</summary>
        public int ColumnWidth;
        public int WidthPx;
        public int ColumnHeight;
        public int SubColumnsHeight;
        public bool Display = true;
        public bool Split;
        public bool CanOrder = true;
        public bool CanWidthChange = true;
        public bool ExportFlag = true;
        public bool ShowTip;
        public bool CheckNull;
        public string HelpButtonID;
        public System.Drawing.StringAlignment Align = System.Drawing.StringAlignment.Far;
        public System.Drawing.StringAlignment VAlign = System.Drawing.StringAlignment.Center;
        /// <summary>表头左上角与左下角（绘制时定位）</summary>
        public System.Drawing.Point HeadLocation;
        public System.Drawing.Point BottomLocation;
        public List<GridColumn> SubColumns = new List<GridColumn>();
        public ReportField ReportFieldConfig;
        public bool ContainSubColumns { get { return SubColumns != null && SubColumns.Count > 0; } }
        /// <summary>导出列的类型（由字段配置的导出类型名得出）</summary>
        public Type ExportType { get { Type t = ReportFieldConfig == null ? null : Type.GetType("System." + ReportFieldConfig.ExportTypeStr); return t ?? typeof(string); } }
    }
}
