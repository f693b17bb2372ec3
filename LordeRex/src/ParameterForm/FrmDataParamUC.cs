using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LanraVel;
using LordeRex.CommData;
using LordeRex.Entity;
using LordeRex.Util;

namespace LordeRex.ParameterForm
{
    /// <summary>
    /// 一个指标的参数面板：按参数类型代码为每个显示的参数生成编辑控件（自上而下排列），
    /// 指标有单位类型时末尾加单位下拉框。编辑的是参数列表的副本，由 CurrentList / UnitCodeItem 取回。
    /// </summary>
    public class FrmDataParamUC : UserControl
    {
        /// <summary>
        /// 报告期（285 也是报告期：取数与列标题按 100/285 解析报告期）
        /// </summary>
        public const string ReportDateType = "118";

        /// <summary>
        /// 单位参数（值为 "单位类型:基准单位名:单位名"）
        /// </summary>
        public const string UnitType = "261";

        /// <summary>
        /// 行业分类（"标准:代码"）
        /// </summary>
        public const string IndustryCategoryType = "217";

        /// <summary>
        /// 机构
        /// </summary>
        public const string BrokerType = "287";

        /// <summary>
        /// 日期类参数：区间日期、截止日期、交易日期
        /// </summary>
        public static readonly List<string> DateTypes = new List<string> { "100", "101", "102", "119", "121", "260", "264", "265", "266", "267", "272", "273", "283", "284", "310" };

        private Panel pnlScroll;
        private TableLayoutPanel tlpParams;
        private List<ObjectParamter> currentList = new List<ObjectParamter>();
        private UnitCodeItem unitCodeItem;
        private readonly List<BaseUserControl> editors = new List<BaseUserControl>();

        public FrmDataParamUC()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.pnlScroll = new Panel();
            this.tlpParams = new TableLayoutPanel();
            this.pnlScroll.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlScroll
            // 
            this.pnlScroll.AutoScroll = true;
            this.pnlScroll.Controls.Add(this.tlpParams);
            this.pnlScroll.Dock = DockStyle.Fill;
            this.pnlScroll.Name = "pnlScroll";
            // 
            // tlpParams
            // 
            this.tlpParams.AutoSize = true;
            this.tlpParams.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tlpParams.ColumnCount = 1;
            this.tlpParams.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tlpParams.Dock = DockStyle.Top;
            this.tlpParams.Location = new Point(0, 0);
            this.tlpParams.Name = "tlpParams";
            // 
            // FrmDataParamUC
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.pnlScroll);
            this.Name = "FrmDataParamUC";
            this.Size = new Size(450, 40);
            this.pnlScroll.ResumeLayout(false);
            this.pnlScroll.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 编辑后的参数列表（InitParamFrmSetting 所给列表的副本）
        /// </summary>
        public List<ObjectParamter> CurrentList
        {
            get { return currentList; }
        }

        /// <summary>
        /// 编辑后的单位（InitParamFrmSetting 所给单位的副本）；没有单位时为null
        /// </summary>
        public UnitCodeItem UnitCodeItem
        {
            get { return unitCodeItem; }
        }

        /// <summary>
        /// 按参数列表生成编辑控件
        /// </summary>
        public void InitParamFrmSetting(List<ObjectParamter> objParaList, UnitCodeItem unitCode)
        {
            currentList = new List<ObjectParamter>();
            if (objParaList != null)
            {
                foreach (ObjectParamter p in objParaList)
                {
                    currentList.Add(Copy(p));
                }
            }
            unitCodeItem = unitCode == null ? null : Copy(unitCode);

            tlpParams.SuspendLayout();
            foreach (ObjectParamter p in currentList)
            {
                if (p == null || p.IsHide)
                {
                    continue;
                }
                AddEditor(CreateEditor(p));
            }
            List<UnitDropDownItem> units = GetIndicatorUnits(unitCodeItem);
            if (units.Count > 0)
            {
                DropDownParamFrm unitFrm = new DropDownParamFrm();
                unitFrm.InitializeUnitData(units, unitCodeItem);
                AddEditor(unitFrm);
            }
            tlpParams.ResumeLayout(true);

            int width = 0;
            int height = 0;
            foreach (BaseUserControl editor in editors)
            {
                width = Math.Max(width, editor.Width + editor.Margin.Horizontal);
                height += editor.Height + editor.Margin.Vertical;
            }
            this.Size = new Size(Math.Max(width, 300), Math.Max(height, 40));
        }

        private void AddEditor(BaseUserControl editor)
        {
            editors.Add(editor);
            tlpParams.RowCount = editors.Count;
            tlpParams.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tlpParams.Controls.Add(editor, 0, editors.Count - 1);
        }

        /// <summary>
        /// 按参数类型代码选编辑控件
        /// </summary>
        internal static BaseUserControl CreateEditor(ObjectParamter p)
        {
            string type = p.Type ?? string.Empty;
            string title = p.Description ?? p.Name;
            if (p.DefaultValue == null)
            {
                p.DefaultValue = string.Empty;
            }
            if (type == ReportDateType || type == "285")
            {
                ReportDateParaFrm frm = new ReportDateParaFrm();
                frm.InitializeData(p);
                return frm;
            }
            if (DateTypes.Contains(type))
            {
                StartDateParaFrm frm = new StartDateParaFrm();
                frm.InitializeData(p);
                return frm;
            }
            if (type == IndustryCategoryType)
            {
                FundIndustryCategory frm = new FundIndustryCategory();
                frm.InitializeData(p);
                return frm;
            }
            List<DropDownItem> items = null;
            if (type == BrokerType)
            {
                items = ParameterMethod.GetIndBrokerComs();
            }
            else if (title == "无风险收益率")
            {
                items = ParameterMethod.GetRfinRate();
            }
            else if (type == UnitType)
            {
                items = GetUnitItems(p.DefaultValue.ToString());
            }
            List<NameValue> custom = CreateParameter.GetCustomValues(type);
            if (items == null && custom != null && custom.Exists(x => x.NameValues != null && x.NameValues.Count > 0))
            {
                Dictionary<DropDownItem, List<DropDownItem>> dict = new Dictionary<DropDownItem, List<DropDownItem>>();
                foreach (NameValue group in custom)
                {
                    dict[new DropDownItem { Name = group.Name, Value = group.Value }] = ToItems(group.NameValues);
                }
                CascadeParamFrm frm = new CascadeParamFrm();
                // InitializeData 选中第一项时会改写默认值，加载时按原值还原选择
                object stored = p.DefaultValue;
                frm.InitializeData(p, dict, null);
                p.DefaultValue = stored;
                return frm;
            }
            if (items == null && CreateParameter.IsDropDownSet(type))
            {
                // 默认值为带选择的列表，未设时取类型的默认选择
                List<NameValue> values = null;
                try
                {
                    values = JSONHelper.DeserializeObject<List<NameValue>>(p.DefaultValue.ToString());
                }
                catch (Exception)
                {
                }
                if (values == null || values.Count == 0)
                {
                    values = custom;
                    p.DefaultValue = JSONHelper.SerializeObject(custom);
                }
                items = ToItems(values);
            }
            if (items == null && custom != null)
            {
                items = ToItems(custom);
            }
            if (items != null)
            {
                DropDownParamFrm frm = new DropDownParamFrm();
                frm.InitializeData(p, items);
                frm.SetDropDownTitle(title);
                return frm;
            }
            TextBoxParamFrm text = new TextBoxParamFrm();
            text.InitializeData(p);
            text.SetTitle(title);
            return text;
        }

        private static List<DropDownItem> ToItems(List<NameValue> values)
        {
            List<DropDownItem> items = new List<DropDownItem>();
            if (values != null)
            {
                foreach (NameValue v in values)
                {
                    items.Add(new DropDownItem { Name = v.Name, Value = v.Value });
                }
            }
            return items;
        }

        /// <summary>
        /// 单位参数的选项：同一单位类型的各单位，值为 "单位类型:基准单位名:单位名"
        /// </summary>
        private static List<DropDownItem> GetUnitItems(string unitValue)
        {
            List<DropDownItem> items = new List<DropDownItem>();
            Unit.UnitItem unitItem = Unit.UnitDataHandle.GetUnitItem(unitValue);
            Unit.UnitNameValue baseUnit = Unit.UnitDataHandle.GetBaseUnit(unitValue);
            if (unitItem != null && baseUnit != null)
            {
                foreach (Unit.UnitNameValue unit in unitItem.Units)
                {
                    items.Add(new DropDownItem { Name = unit.Name, Value = unitItem.Code + ":" + baseUnit.Name + ":" + unit.Name });
                }
            }
            return items;
        }

        /// <summary>
        /// 指标显示单位的选项：单位明细表中与指标同一单位类型的各单位
        /// </summary>
        private static List<UnitDropDownItem> GetIndicatorUnits(UnitCodeItem unitCode)
        {
            List<UnitDropDownItem> list = new List<UnitDropDownItem>();
            if (unitCode == null || string.IsNullOrEmpty(unitCode.UnitType))
            {
                return list;
            }
            DataTable details;
            try
            {
                details = new ParameterTypeHelper().GetUnitDetails();
            }
            catch (Exception ex)
            {
                LogWriter.Write("读取单位明细失败", ex.Message, LogScope.Error);
                return list;
            }
            if (!details.Columns.Contains("UNITTYPE"))
            {
                return list;
            }
            DataView view = new DataView(details);
            view.Sort = "UNITCOEFFICIENT";
            foreach (DataRowView row in view)
            {
                double type;
                if (!double.TryParse(Convert.ToString(row["UNITTYPE"]), out type) || type.ToString() != unitCode.UnitType)
                {
                    continue;
                }
                list.Add(new UnitDropDownItem
                {
                    UnitCodeItemProperty = new UnitCodeItem
                    {
                        OriginalUnitCode = unitCode.OriginalUnitCode,
                        ShowUnitCode = Convert.ToString(row["UNITRELATIONCODE"]),
                        UnitCoefficient = Convert.ToInt32(row["UNITCOEFFICIENT"]),
                        UnitName = Convert.ToString(row["UNITNAME"]),
                        UnitRelationDesc = Convert.ToString(row["UNITRELATIONDESC"]),
                        UnitRelationName = Convert.ToString(row["UNITRELATIONNAME"]),
                        UnitType = unitCode.UnitType
                    }
                });
            }
            return list;
        }

        private static ObjectParamter Copy(ObjectParamter p)
        {
            if (p == null)
            {
                return null;
            }
            return new ObjectParamter
            {
                Name = p.Name,
                ParaType = p.ParaType,
                Type = p.Type,
                Sign = p.Sign,
                Description = p.Description,
                DefaultValue = p.DefaultValue,
                DataType = p.DataType,
                IsHide = p.IsHide
            };
        }

        private static UnitCodeItem Copy(UnitCodeItem u)
        {
            return new UnitCodeItem
            {
                OriginalUnitCode = u.OriginalUnitCode,
                ShowUnitCode = u.ShowUnitCode,
                UnitCoefficient = u.UnitCoefficient,
                UnitName = u.UnitName,
                UnitRelationDesc = u.UnitRelationDesc,
                UnitRelationName = u.UnitRelationName,
                UnitType = u.UnitType
            };
        }
    }
}
