using System;
using System.Collections.Generic;
using System.Drawing;

namespace LorreNor
{
    /// <summary>
    /// 报表网格配置：按板块类型与报表类型从 Report\ReportGridConfig.xml 取列布局（ReportGridConfigAdapter），
    /// 按市场取列的显示格式（ReportFieldFormat.xml）。板块类型逗号分隔可列多个；找不到板块类型时取同报表类型的第一个配置。
    /// </summary>
    public class ReportConfigMananger : PersistableObject
    {
        private static readonly string _ConfigFile = PathUtilities.CfgPath + @"Report\ReportGridConfig.xml";
        private static ReportConfigMananger _Instance;
        private static readonly object _Locker = new object();
        private readonly List<IMemento> _Reports = new List<IMemento>();
        // 已取出的列布局（板块类型_报表类型），各网格与栏目设置窗体共用同一对象
        private readonly Dictionary<string, ReportGridConfigAdapter> _Adapters = new Dictionary<string, ReportGridConfigAdapter>();

        private ReportConfigMananger()
        {
        }

        public static ReportConfigMananger GetInstance()
        {
            lock (_Locker)
            {
                if (_Instance == null)
                {
                    _Instance = new ReportConfigMananger();
                    _Instance.ReloadConfig();
                }
                return _Instance;
            }
        }

        /// <summary>重读配置文件</summary>
        public void ReloadConfig()
        {
            new XmlFileSerializer(_ConfigFile).Deserialization(this);
        }

        public override void SaveState(IMemento memento)
        {
        }

        public override void LoadState(IMemento memento)
        {
            lock (_Reports)
            {
                _Reports.Clear();
                _Adapters.Clear();
                for (int i = 0; i < memento.ChildCount; i++)
                {
                    _Reports.Add(memento.GetChild(i));
                }
            }
        }

        /// <summary>板块类型与报表类型的列布局；没有这种报表类型返回 null。同一板块类型与报表类型返回同一对象。</summary>
        public ReportGridConfigAdapter GetReportConfig(string sectorType, string reportType)
        {
            IMemento report = null;
            lock (_Reports)
            {
                ReportGridConfigAdapter cached;
                if (_Adapters.TryGetValue(sectorType + "_" + reportType, out cached))
                {
                    return cached;
                }
                foreach (IMemento m in _Reports)
                {
                    if (!string.Equals(m.GetString("Type"), reportType, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    if (report == null)
                    {
                        report = m;
                    }
                    if (Array.IndexOf((m.GetString("Sector") ?? string.Empty).Split(','), sectorType) >= 0)
                    {
                        report = m;
                        break;
                    }
                }
            }
            if (report == null)
            {
                return null;
            }
            ReportGridConfigAdapter cfg = new ReportGridConfigAdapter(sectorType, reportType);
            cfg.ReportCaption = report.GetString("Caption");
            cfg.SortCol = report.GetString("SortCol");
            EStorType storType;
            cfg.StorType = Enum.TryParse(report.GetString("StorType"), out storType) ? storType : EStorType.Null;
            cfg.ColumnSequenceCanChange = report.GetString("SequenceCanChange") != "false";
            cfg.Localized = report.GetString("Localized") == "true";
            for (int i = 0; i < report.ChildCount; i++)
            {
                IMemento child = report.GetChild(i);
                GridColumn column = CreateColumn(child);
                if (child.GetString("Hidden") == "true")
                {
                    cfg.ColExpand.Add(column);
                }
                else
                {
                    cfg.ColSelected.Add(column);
                }
            }
            ApplyCustomerLayout(cfg);
            lock (_Reports)
            {
                _Adapters[sectorType + "_" + reportType] = cfg;
            }
            return cfg;
        }

        /// <summary>丢弃用户改动，重读文件后返回默认布局</summary>
        public ReportGridConfigAdapter ResetReportConfig(string sectorType, string reportType)
        {
            CustomerLayouts.Remove(sectorType + "_" + reportType);
            ReloadConfig();
            return GetReportConfig(sectorType, reportType);
        }

        /// <summary>市场下某格式名（列名）的显示格式；没有返回 null</summary>
        public ReportColumnFormat GetReportColumnFormat(MarketType market, string format)
        {
            Dictionary<string, ReportColumnFormat> formats;
            ReportColumnFormat fm;
            if (format != null && ReportColumnFormatCollection.GetInstance().ColFormatCollection.TryGetValue(market, out formats)
                && formats.TryGetValue(format, out fm))
            {
                return fm;
            }
            return null;
        }

        private static GridColumn CreateColumn(IMemento m)
        {
            ReportField field = new ReportField();
            field.LoadState(m);
            GridColumn column = new GridColumn();
            column.Name = field.Name;
            column.Caption = field.Caption;
            column.BindIndex = field.BindIndex;
            column.Width = field.Width;
            column.ReportFieldConfig = field;
            column.Format = m.GetString("Format") ?? field.Name;
            column.ColumnWidth = QuoteFontManager.Caculate_Dpi_PX(field.Width);
            // 表头高度（缺省 24）；有子列时子列表头占 SubHeight（缺省 20）
            int height;
            column.ColumnHeight = QuoteFontManager.Caculate_Dpi_PX(int.TryParse(m.GetString("Height"), out height) ? height : 24);
            column.SubColumnsHeight = m.ChildCount > 0 ? QuoteFontManager.Caculate_Dpi_PX(int.TryParse(m.GetString("SubHeight"), out height) ? height : 20) : 0;
            int widthPx;
            column.WidthPx = int.TryParse(m.GetString("WidthPx"), out widthPx) ? widthPx : 0;
            column.Frozen = m.GetString("Frozen") == "true";
            column.CanOrder = m.GetString("CanOrder") != "false";
            column.CheckNull = m.GetString("CheckNull") == "true";
            column.HelpButtonID = m.GetString("HelpButtonID");
            StringAlignment align;
            column.Align = Enum.TryParse(m.GetString("Align"), out align) ? align : StringAlignment.Far;
            for (int i = 0; i < m.ChildCount; i++)
            {
                column.SubColumns.Add(CreateColumn(m.GetChild(i)));
            }
            return column;
        }

        private static string CustomerConfigFile
        {
            get { return PathUtilities.UserPath + @"Report\CustomerReportConfig.xml"; }
        }

        // 用户存过的列布局（板块类型_报表类型 -> Report 备忘录），首次用到时从用户目录读
        private Dictionary<string, IMemento> _CustomerLayouts;
        private Dictionary<string, IMemento> CustomerLayouts
        {
            get
            {
                if (_CustomerLayouts == null)
                {
                    CustomerConfig cc = new CustomerConfig();
                    new XmlFileSerializer(CustomerConfigFile).Deserialization(cc);
                    _CustomerLayouts = cc.Layouts;
                }
                return _CustomerLayouts;
            }
        }

        /// <summary>
        /// 保存用户的列布局（已取出的各报表：显示列的顺序和宽度、隐藏列、排序列）到用户目录 Report\CustomerReportConfig.xml，
        /// 下次 GetReportConfig 取同一板块类型与报表类型时按它排列。
        /// </summary>
        public void SaveCustomerConfig()
        {
            CustomerConfig cc = new CustomerConfig();
            lock (_Reports)
            {
                foreach (KeyValuePair<string, IMemento> pair in CustomerLayouts)
                {
                    cc.Layouts[pair.Key] = pair.Value;
                }
                foreach (KeyValuePair<string, ReportGridConfigAdapter> pair in _Adapters)
                {
                    Memento m = new Memento();
                    m.Name = "Report";
                    m.SetString("Key", pair.Key);
                    m.SetString("SortCol", pair.Value.SortCol);
                    m.SetString("StorType", pair.Value.StorType.ToString());
                    foreach (GridColumn col in pair.Value.ColSelected)
                    {
                        IMemento c = m.CreateChild("Col");
                        c.SetString("Name", col.Name);
                        c.SetString("Width", col.ColumnWidth.ToString());
                    }
                    foreach (GridColumn col in pair.Value.ColExpand)
                    {
                        IMemento c = m.CreateChild("Col");
                        c.SetString("Name", col.Name);
                        c.SetString("Hidden", "true");
                    }
                    cc.Layouts[pair.Key] = m;
                }
                _CustomerLayouts = cc.Layouts;
            }
            try
            {
                new XmlFileSerializer(CustomerConfigFile).Serialization(cc);
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage("保存用户报表配置失败: " + ex.Message);
            }
        }

        /// <summary>按用户布局排列：存过的显示列按存的顺序和宽度，存为隐藏的列移到隐藏列表；新加的配置列保持原位</summary>
        private void ApplyCustomerLayout(ReportGridConfigAdapter cfg)
        {
            IMemento m;
            if (!CustomerLayouts.TryGetValue(cfg.ReportIdentity, out m))
            {
                return;
            }
            List<GridColumn> all = new List<GridColumn>(cfg.ColSelected);
            all.AddRange(cfg.ColExpand);
            List<GridColumn> shown = new List<GridColumn>();
            List<GridColumn> hidden = new List<GridColumn>();
            for (int i = 0; i < m.ChildCount; i++)
            {
                IMemento c = m.GetChild(i);
                GridColumn col = all.Find(x => x.Name == c.GetString("Name"));
                if (col == null)
                {
                    continue;
                }
                all.Remove(col);
                int width;
                if (int.TryParse(c.GetString("Width"), out width) && width > 0)
                {
                    col.ColumnWidth = width;
                }
                (c.GetString("Hidden") == "true" ? hidden : shown).Add(col);
            }
            foreach (GridColumn col in all)
            {
                (cfg.ColSelected.Contains(col) ? shown : hidden).Add(col);
            }
            cfg.ColSelected.Clear();
            cfg.ColSelected.AddRange(shown);
            cfg.ColExpand.Clear();
            cfg.ColExpand.AddRange(hidden);
            if (!string.IsNullOrEmpty(m.GetString("SortCol")))
            {
                cfg.SortCol = m.GetString("SortCol");
            }
            EStorType storType;
            if (Enum.TryParse(m.GetString("StorType"), out storType))
            {
                cfg.StorType = storType;
            }
        }

        /// <summary>用户报表布局文件：根下每个 Report 一个报表</summary>
        private class CustomerConfig : PersistableObject
        {
            public readonly Dictionary<string, IMemento> Layouts = new Dictionary<string, IMemento>();

            public override void SaveState(IMemento memento)
            {
                memento.Name = "CustomerReportConfig";
                foreach (IMemento m in Layouts.Values)
                {
                    IMemento r = memento.CreateChild("Report");
                    CopyTo(m, r);
                }
            }

            public override void LoadState(IMemento memento)
            {
                for (int i = 0; i < memento.ChildCount; i++)
                {
                    IMemento r = memento.GetChild(i);
                    if (!string.IsNullOrEmpty(r.GetString("Key")))
                    {
                        Layouts[r.GetString("Key")] = r;
                    }
                }
            }

            private static void CopyTo(IMemento from, IMemento to)
            {
                foreach (string key in new[] { "Key", "SortCol", "StorType", "Name", "Width", "Hidden" })
                {
                    if (from.GetString(key) != null)
                    {
                        to.SetString(key, from.GetString(key));
                    }
                }
                for (int i = 0; i < from.ChildCount; i++)
                {
                    CopyTo(from.GetChild(i), to.CreateChild(from.GetChild(i).Name));
                }
            }
        }
    }
}
