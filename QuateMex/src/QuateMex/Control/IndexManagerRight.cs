using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using CyriTo;
using LanraVel;
using QuateMex.Data;
using QuateMex.Domain;
using QuateMex.Entity;
using QuateMex.Events;
using QuateMex.Util;
using QuateMex.Window;
using ScalableExpress;
using static QuateMex.Entity.EventAndDelegate;

namespace QuateMex.Control
{
    /// <summary>
    /// 指标管理右侧的自定义指标编辑区：名称、数据类型、说明和计算表达式（表达式中的指标写作 {名称_序号}，
    /// 由左侧“可选指标”树双击插入），以及新建、编辑、保存、撤销、删除和参数设置按钮。
    /// 保存的自定义指标写入 UserInfoDir\CustomIndex\customindex.dat。
    /// </summary>
    public class IndexManagerRight : UserControl
    {
        /// <summary>
        /// 编辑区的状态
        /// </summary>
        public enum ControlStatus
        {
            /// <summary>未选中指标：只能新建</summary>
            InitialStatus,
            /// <summary>选中了一个自定义指标：可编辑、删除</summary>
            AfterSelectAnIndicator,
            /// <summary>选中了一个正被使用的自定义指标：只能查看</summary>
            AfterSelectAnOccupiedIndicator
        }

        private const string NewParameter = "设置为新指标参数";
        private const string MergeParameter = "合并至新指标参数";
        private const string ConstantParameter = "设置为常量";

        #region 事件
        /// <summary>保存了自定义指标</summary>
        public event CommEvents.SaveIndexEvent afterSaveIndicator;
        internal event delegateAfterClickNewIndicatorButton eventAfterClickNewIndicatorButton;
        internal event delegateAfterEditCustomizedIndicator eventAfterEditCustmizedIndicator;
        internal event delegateAfterSaveCustomizedIndicator eventAfterSaveCustmizedIndicator;
        internal event delegateAfterRevertCustomizedIndicator eventAfterRevertCustomizedIndicator;
        internal event delegateAfterSelectCustomizedIndicator eventAfterSelectCustomizedIndicator;
        internal event delegateAfterSelectAnOccupiedIndicator eventAfterSelectAnOccupiedIndicator;
        #endregion

        #region 属性
        /// <summary>
        /// 表达式中出现的指标，键为表达式中的写法（NO，如 {市盈率_1}）
        /// </summary>
        public Dictionary<string, Indicator> DicIndicatorsInExpress = new Dictionary<string, Indicator>();

        /// <summary>
        /// 插入过表达式的指标（同一指标插入几次就有几项）
        /// </summary>
        public List<Indicator> IndicatorsHadAppearedInExpress = new List<Indicator>();

        /// <summary>
        /// 左侧树中选中的自定义指标
        /// </summary>
        public BindingType currentBingdingType;

        private EnumIndicatorCategory indexType = EnumIndicatorCategory.STOCK;

        /// <summary>
        /// 指标系统（股票、基金、债券...）
        /// </summary>
        public EnumIndicatorCategory IndexType
        {
            get { return indexType; }
            set { indexType = value; }
        }

        /// <summary>
        /// 指标系统的编号：股票1、基金2、债券3（对应指标分类代码 101、102、103），其它为0
        /// </summary>
        public int IndicatorCategory
        {
            get
            {
                switch (indexType)
                {
                    case EnumIndicatorCategory.STOCK:
                        return 1;
                    case EnumIndicatorCategory.FUND:
                        return 2;
                    case EnumIndicatorCategory.BOND:
                        return 3;
                    default:
                        return 0;
                }
            }
        }

        private DefineIndicator modifyCsmIndex;

        /// <summary>
        /// 正在查看或修改的自定义指标；新建时为null
        /// </summary>
        public DefineIndicator ModifyCsmIndex
        {
            get { return modifyCsmIndex; }
            set { modifyCsmIndex = value; }
        }

        private GridParameterObjs gridParameter;

        /// <summary>
        /// 表达式中指标参数的处理方式（参数设置窗口的表格数据）
        /// </summary>
        public GridParameterObjs GridParameter
        {
            get { return gridParameter; }
            set { gridParameter = value; }
        }

        private IApp App
        {
            get { return ServiceHelper.GetService<IApp>(); }
        }
        #endregion

        public IndexManagerRight()
        {
            InitializeComponent();
            InitControlData();
            this.BarnewindexButton.ItemClick += new ItemClickEventHandler(BarnewindexButton_ItemClick);
            this.BareditindexButton.ItemClick += new ItemClickEventHandler(BareditindexButton_ItemClick);
            this.BarsaveindexButton.ItemClick += new ItemClickEventHandler(BarsaveindexButton_ItemClick);
            this.BarrevertindexButton.ItemClick += new ItemClickEventHandler(BarrevertindexButton_ItemClick);
            this.BarparamindexButton.ItemClick += new ItemClickEventHandler(BarparamindexButton_ItemClick);
            AddEditHandler();
        }

        private void InitControlData()
        {
            // 顺序即 DefineIndicator.DataType：0数值 1字符 2日期 3整数 4布尔
            this.cmbDataType.Properties.Items.AddRange(new object[] { "数值", "字符", "日期", "整数", "布尔" });
            this.cmbDataType.SelectedIndex = 0;
        }

        #region 编辑标志
        /// <summary>
        /// 挂上编辑事件：名称、类型、说明或表达式一改即为未保存
        /// </summary>
        public void AddEditHandler()
        {
            this.txtIndicatorName.EditValueChanged += new EventHandler(Editor_EditValueChanged);
            this.cmbDataType.SelectedIndexChanged += new EventHandler(Editor_EditValueChanged);
            this.memoDescription.EditValueChanged += new EventHandler(Editor_EditValueChanged);
            this.memoExpresstion.EditValueChanged += new EventHandler(Editor_EditValueChanged);
        }

        /// <summary>
        /// 摘下编辑事件（程序改写编辑区时不算用户的修改）
        /// </summary>
        public void RemoveEditHandler()
        {
            this.txtIndicatorName.EditValueChanged -= new EventHandler(Editor_EditValueChanged);
            this.cmbDataType.SelectedIndexChanged -= new EventHandler(Editor_EditValueChanged);
            this.memoDescription.EditValueChanged -= new EventHandler(Editor_EditValueChanged);
            this.memoExpresstion.EditValueChanged -= new EventHandler(Editor_EditValueChanged);
        }

        private void Editor_EditValueChanged(object sender, EventArgs e)
        {
            if (!this.memoExpresstion.ReadOnly)
            {
                WinParameterSetUp.NewCreateIndexSaved = false;
            }
        }
        #endregion

        #region 状态
        /// <summary>
        /// 设置编辑区状态：初始状态清空编辑区，只能新建；选中指标后只读显示，可编辑、删除（正被使用的指标不能编辑、删除）
        /// </summary>
        public void SetControlStatus(ControlStatus status)
        {
            SetEditable(false);
            this.BarnewindexButton.Enabled = true;
            this.BarsaveindexButton.Enabled = false;
            this.BarrevertindexButton.Enabled = false;
            this.BarparamindexButton.Enabled = false;
            switch (status)
            {
                case ControlStatus.InitialStatus:
                    ClearEditor();
                    modifyCsmIndex = null;
                    currentBingdingType = null;
                    this.BareditindexButton.Enabled = false;
                    this.BardelindexButton.Enabled = false;
                    break;
                case ControlStatus.AfterSelectAnIndicator:
                    this.BareditindexButton.Enabled = true;
                    this.BardelindexButton.Enabled = true;
                    if (eventAfterSelectCustomizedIndicator != null)
                    {
                        eventAfterSelectCustomizedIndicator();
                    }
                    break;
                case ControlStatus.AfterSelectAnOccupiedIndicator:
                    this.BareditindexButton.Enabled = false;
                    this.BardelindexButton.Enabled = false;
                    if (eventAfterSelectAnOccupiedIndicator != null)
                    {
                        eventAfterSelectAnOccupiedIndicator();
                    }
                    break;
            }
        }

        private void SetEditable(bool editable)
        {
            this.txtIndicatorName.ReadOnly = !editable;
            this.cmbDataType.ReadOnly = !editable;
            this.memoDescription.ReadOnly = !editable;
            this.memoExpresstion.ReadOnly = !editable;
        }

        private void ClearEditor()
        {
            RemoveEditHandler();
            this.txtIndicatorName.Text = string.Empty;
            this.cmbDataType.SelectedIndex = 0;
            this.memoDescription.Text = string.Empty;
            this.memoExpresstion.Text = string.Empty;
            AddEditHandler();
            DicIndicatorsInExpress.Clear();
            IndicatorsHadAppearedInExpress.Clear();
            gridParameter = null;
        }

        /// <summary>
        /// 在编辑区显示一个自定义指标（只读）
        /// </summary>
        public void ShowCustomizedIndicator(DefineIndicator indicator)
        {
            RemoveEditHandler();
            modifyCsmIndex = indicator;
            this.txtIndicatorName.Text = indicator.IndicatorName;
            this.cmbDataType.SelectedIndex = indicator.DataType >= 0 && indicator.DataType < this.cmbDataType.Properties.Items.Count ? indicator.DataType : 0;
            this.memoDescription.Text = indicator.IndexDescription;
            this.memoExpresstion.Text = indicator.DefaultValue;
            gridParameter = indicator.GridParameterList;
            AddEditHandler();
        }
        #endregion

        #region 按钮
        private void BarnewindexButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!WinParameterSetUp.NewCreateIndexSaved && !ConfirmDiscard())
            {
                return;
            }
            ClearEditor();
            modifyCsmIndex = null;
            currentBingdingType = null;
            SetEditing();
            WinParameterSetUp.NewCreateIndexSaved = false;
            if (eventAfterClickNewIndicatorButton != null)
            {
                eventAfterClickNewIndicatorButton();
            }
        }

        private void BareditindexButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (modifyCsmIndex == null)
            {
                return;
            }
            SetEditing();
            if (eventAfterEditCustmizedIndicator != null)
            {
                eventAfterEditCustmizedIndicator();
            }
        }

        private void SetEditing()
        {
            SetEditable(true);
            this.BarnewindexButton.Enabled = false;
            this.BareditindexButton.Enabled = false;
            this.BardelindexButton.Enabled = false;
            this.BarsaveindexButton.Enabled = true;
            this.BarrevertindexButton.Enabled = true;
            this.BarparamindexButton.Enabled = true;
        }

        private void BarsaveindexButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            SaveCustomizedIndicator();
        }

        /// <summary>
        /// 撤销修改：修改中的指标恢复原样，新建的指标放弃
        /// </summary>
        private void BarrevertindexButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            WinParameterSetUp.NewCreateIndexSaved = true;
            if (modifyCsmIndex != null)
            {
                DefineIndicator original = modifyCsmIndex;
                ShowCustomizedIndicator(original);
                DicIndicatorsInExpress.Clear();
                IndicatorsHadAppearedInExpress = original.IdList != null ? new List<Indicator>(original.IdList) : new List<Indicator>();
                foreach (Indicator ix in IndicatorsHadAppearedInExpress)
                {
                    if (!DicIndicatorsInExpress.ContainsKey(ix.NO))
                    {
                        DicIndicatorsInExpress.Add(ix.NO, ix);
                    }
                }
                SetControlStatus(ControlStatus.AfterSelectAnIndicator);
            }
            else
            {
                SetControlStatus(ControlStatus.InitialStatus);
            }
            if (eventAfterRevertCustomizedIndicator != null)
            {
                eventAfterRevertCustomizedIndicator();
            }
        }

        /// <summary>
        /// 参数设置：表达式中各指标的参数设为新指标参数、合并到同类参数或设为常量
        /// </summary>
        private void BarparamindexButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            GridParameterObjs rows = GetGridParameters(GetUsedIndicators());
            if (rows.Count == 0)
            {
                App.ShowMessageBox("系统提示", "表达式中的指标没有参数", MessageBoxButtonType.OK, MessageBoxFormType.Information);
                return;
            }
            using (WinParameterSetUp win = new WinParameterSetUp())
            {
                win.GridDataSource = rows;
                if (win.ShowDialog(this) == DialogResult.OK && WinParameterSetUp.DefindIndicaterParamForUpdated != null)
                {
                    gridParameter = WinParameterSetUp.DefindIndicaterParamForUpdated.GridParameterList;
                    WinParameterSetUp.NewCreateIndexSaved = false;
                }
            }
        }

        private bool ConfirmDiscard()
        {
            if (App.ShowMessageBox("系统提示", "当前指标的编辑还未保存，是否放弃?", MessageBoxButtonType.YESNO, MessageBoxFormType.Warning) == DialogResult.OK)
            {
                WinParameterSetUp.NewCreateIndexSaved = true;
                return true;
            }
            return false;
        }
        #endregion

        #region 保存
        /// <summary>
        /// 检查并保存编辑区的自定义指标；名称或表达式有误、或同名时不覆盖，返回false
        /// </summary>
        public bool SaveCustomizedIndicator()
        {
            string name = this.txtIndicatorName.Text.Trim();
            string expression = this.memoExpresstion.Text.Trim();
            if (name.Length == 0)
            {
                App.ShowMessageBox("系统提示", "请输入指标名称", MessageBoxButtonType.OK, MessageBoxFormType.Warning);
                return false;
            }
            if (expression.Length == 0)
            {
                App.ShowMessageBox("系统提示", "请输入指标的计算表达式", MessageBoxButtonType.OK, MessageBoxFormType.Warning);
                return false;
            }
            List<Indicator> used = GetUsedIndicators();
            Dictionary<string, Indicator> dicUsed = new Dictionary<string, Indicator>();
            foreach (Indicator ix in used)
            {
                dicUsed[ix.NO] = ix;
            }
            StringBuilder errors;
            if (!new ExpTree().Validate(expression, dicUsed, out errors))
            {
                App.ShowMessageBox("系统提示", "表达式有误：" + errors.ToString(), MessageBoxButtonType.OK, MessageBoxFormType.Warning);
                return false;
            }

            DefineIndicator define = new DefineIndicator();
            define.IndicatorCode = modifyCsmIndex != null ? modifyCsmIndex.IndicatorCode : "ZDY" + Guid.NewGuid().ToString("N").ToUpper();
            define.IndicatorName = name;
            define.CategoryCode = IndicatorCategory > 0 ? "10" + IndicatorCategory : string.Empty;
            define.IndexType = (int)indexType;
            define.DataType = this.cmbDataType.SelectedIndex < 0 ? 0 : this.cmbDataType.SelectedIndex;
            define.IndexDescription = this.memoDescription.Text;
            define.DefaultValue = expression;
            define.ExpresstionId = define.IndicatorCode;
            GridParameterObjs rows = GetGridParameters(used);
            define.GridParameterList = rows;
            define.IdList = ApplyParameters(used, rows, define);
            try
            {
                LoadGenerIndxDefineData.SaveIndicatorInfo(define, indexType);
            }
            catch (Exception ex)
            {
                // 同名不覆盖时不保存
                LogWriter.Write("指标管理", "保存自定义指标：" + ex.Message, LogScope.Info);
                return false;
            }
            WinParameterSetUp.NewCreateIndexSaved = true;
            SetControlStatus(ControlStatus.InitialStatus);
            if (afterSaveIndicator != null)
            {
                afterSaveIndicator();
            }
            if (eventAfterSaveCustmizedIndicator != null)
            {
                eventAfterSaveCustmizedIndicator();
            }
            return true;
        }

        /// <summary>
        /// 仍写在表达式中的指标（每个写法一项）
        /// </summary>
        private List<Indicator> GetUsedIndicators()
        {
            List<Indicator> used = new List<Indicator>();
            string expression = this.memoExpresstion.Text;
            foreach (KeyValuePair<string, Indicator> pair in DicIndicatorsInExpress)
            {
                if (expression.Contains(pair.Key))
                {
                    used.Add(pair.Value);
                }
            }
            return used;
        }

        /// <summary>
        /// 表达式中指标的参数表：已设置过的沿用其处理方式，其余的设为新指标参数
        /// </summary>
        private GridParameterObjs GetGridParameters(List<Indicator> used)
        {
            GridParameterObjs rows = new GridParameterObjs();
            foreach (Indicator ix in used)
            {
                List<ObjectParamter> paras = string.IsNullOrEmpty(ix.ParaMeters) ? null : JSONHelper.DeserializeObject<List<ObjectParamter>>(ix.ParaMeters);
                if (paras == null)
                {
                    continue;
                }
                foreach (ObjectParamter op in paras)
                {
                    // 原指标参数的写法带指标代码和参数名，计算时据此把新指标的参数值赋给子指标（CustomIndexHandle）
                    string key = string.Format("{0}.{1}({2}.{3})", ix.NO, op.Description, ix.IndicatorCode, op.Name);
                    GridParameterObj row = FindRow(gridParameter, key);
                    if (row == null)
                    {
                        row = new GridParameterObj();
                        row.CategoryAndIndName = key;
                        row.IndicatorCode = ix.IndicatorCode;
                        row.IndicatorName = ix.NO;
                        row.IndexDescription = ix.IndexDescription;
                        row.SqlParameter = new ParameterObj();
                        row.SqlParameter.Name = op.Name;
                        row.SqlParameter.ParaType = op.ParaType;
                        row.SqlParameter.Type = op.Type;
                        row.SqlParameter.Description = op.Description;
                        row.SqlParameter.DefaultValue = op.DefaultValue == null ? string.Empty : op.DefaultValue.ToString();
                        row.SqlParameter.Sign = op.Sign.ToString();
                        row.SqlParameter.IsHide = op.IsHide;
                        row.ShowParameterSet = NewParameter;
                        row.ParameterSet = NewParameter;
                        row.ShowNewParameterName = op.Description;
                        row.ShowMarginParameter = string.Empty;
                        row.ShowDefaultValue = string.Empty;
                    }
                    rows.Add(row);
                }
            }
            return rows;
        }

        private static GridParameterObj FindRow(GridParameterObjs rows, string key)
        {
            if (rows != null)
            {
                foreach (GridParameterObj row in rows)
                {
                    if (row.CategoryAndIndName == key)
                    {
                        return row;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 按参数表生成新指标的参数（合并的参数并入目标参数名），常量写入子指标的参数；返回子指标列表
        /// </summary>
        private static List<Indicator> ApplyParameters(List<Indicator> used, GridParameterObjs rows, DefineIndicator define)
        {
            List<ParameterObj> newParameters = new List<ParameterObj>();
            List<string> names = new List<string>();
            foreach (GridParameterObj row in rows)
            {
                if (row.ShowParameterSet != NewParameter)
                {
                    continue;
                }
                ParameterObj para = new ParameterObj();
                StringBuilder key = new StringBuilder(row.CategoryAndIndName);
                foreach (GridParameterObj merged in rows)
                {
                    if (merged.ShowParameterSet == MergeParameter && merged.MergedRefParam == row.CategoryAndIndName)
                    {
                        key.Append('|').Append(merged.CategoryAndIndName);
                    }
                }
                para.Name = key.ToString();
                para.Description = string.IsNullOrEmpty(row.ShowNewParameterName) ? row.SqlParameter.Description : row.ShowNewParameterName;
                para.ParaType = row.SqlParameter.ParaType;
                para.Type = row.SqlParameter.Type;
                para.DefaultValue = row.SqlParameter.DefaultValue;
                para.Sign = row.SqlParameter.Sign;
                para.IsHide = row.SqlParameter.IsHide;
                newParameters.Add(para);
                names.Add(para.Description);
            }
            define.IndicatorPara = newParameters;
            define.IndicatorParameterName = string.Join(",", names.ToArray());

            List<Indicator> idList = new List<Indicator>();
            foreach (Indicator ix in used)
            {
                Indicator sub = (Indicator)ix.Clone();
                List<ObjectParamter> paras = string.IsNullOrEmpty(sub.ParaMeters) ? null : JSONHelper.DeserializeObject<List<ObjectParamter>>(sub.ParaMeters);
                if (paras != null)
                {
                    foreach (ObjectParamter op in paras)
                    {
                        foreach (GridParameterObj row in rows)
                        {
                            if (row.ShowParameterSet == ConstantParameter && row.IndicatorName == ix.NO && row.SqlParameter.Name == op.Name)
                            {
                                op.DefaultValue = row.ShowDefaultValue;
                            }
                        }
                    }
                    sub.ParaMeters = JSONHelper.SerializeObject(paras);
                }
                idList.Add(sub);
            }
            return idList;
        }
        #endregion

        #region 资源释放
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar barTools;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem BarnewindexButton;
        private DevExpress.XtraBars.BarButtonItem BareditindexButton;
        private DevExpress.XtraBars.BarButtonItem BarsaveindexButton;
        private DevExpress.XtraBars.BarButtonItem BarrevertindexButton;
        private DevExpress.XtraBars.BarButtonItem BarparamindexButton;
        /// <summary>删除指标按钮（由指标管理处理）</summary>
        public DevExpress.XtraBars.BarButtonItem BardelindexButton;
        private System.Windows.Forms.Panel panelEditor;
        private DevExpress.XtraEditors.LabelControl lblName;
        private DevExpress.XtraEditors.TextEdit txtIndicatorName;
        private DevExpress.XtraEditors.LabelControl lblDataType;
        private DevExpress.XtraEditors.ComboBoxEdit cmbDataType;
        private DevExpress.XtraEditors.LabelControl lblDescription;
        private DevExpress.XtraEditors.MemoEdit memoDescription;
        private DevExpress.XtraEditors.LabelControl lblExpression;
        /// <summary>计算表达式</summary>
        public DevExpress.XtraEditors.MemoEdit memoExpresstion;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barTools = new DevExpress.XtraBars.Bar();
            this.BarnewindexButton = new DevExpress.XtraBars.BarButtonItem();
            this.BareditindexButton = new DevExpress.XtraBars.BarButtonItem();
            this.BarsaveindexButton = new DevExpress.XtraBars.BarButtonItem();
            this.BarrevertindexButton = new DevExpress.XtraBars.BarButtonItem();
            this.BardelindexButton = new DevExpress.XtraBars.BarButtonItem();
            this.BarparamindexButton = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.panelEditor = new System.Windows.Forms.Panel();
            this.lblName = new DevExpress.XtraEditors.LabelControl();
            this.txtIndicatorName = new DevExpress.XtraEditors.TextEdit();
            this.lblDataType = new DevExpress.XtraEditors.LabelControl();
            this.cmbDataType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblDescription = new DevExpress.XtraEditors.LabelControl();
            this.memoDescription = new DevExpress.XtraEditors.MemoEdit();
            this.lblExpression = new DevExpress.XtraEditors.LabelControl();
            this.memoExpresstion = new DevExpress.XtraEditors.MemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.panelEditor.SuspendLayout();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] { this.barTools });
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.BarnewindexButton, this.BareditindexButton, this.BarsaveindexButton,
            this.BarrevertindexButton, this.BardelindexButton, this.BarparamindexButton});
            this.barManager1.MaxItemId = 6;
            // 
            // barDockControlTop, barDockControlBottom, barDockControlLeft, barDockControlRight
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            // 
            // barTools
            // 
            this.barTools.BarName = "Tools";
            this.barTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.BarnewindexButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.BareditindexButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.BarsaveindexButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.BarrevertindexButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.BardelindexButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.BarparamindexButton)});
            this.barTools.Text = "Tools";
            // 
            // buttons
            // 
            this.BarnewindexButton.Caption = "新建指标";
            this.BarnewindexButton.Id = 0;
            this.BarnewindexButton.Name = "BarnewindexButton";
            this.BareditindexButton.Caption = "编辑指标";
            this.BareditindexButton.Id = 1;
            this.BareditindexButton.Name = "BareditindexButton";
            this.BarsaveindexButton.Caption = "保存";
            this.BarsaveindexButton.Id = 2;
            this.BarsaveindexButton.Name = "BarsaveindexButton";
            this.BarrevertindexButton.Caption = "撤销";
            this.BarrevertindexButton.Id = 3;
            this.BarrevertindexButton.Name = "BarrevertindexButton";
            this.BardelindexButton.Caption = "删除指标";
            this.BardelindexButton.Id = 4;
            this.BardelindexButton.Name = "BardelindexButton";
            this.BarparamindexButton.Caption = "参数设置";
            this.BarparamindexButton.Id = 5;
            this.BarparamindexButton.Name = "BarparamindexButton";
            // 
            // panelEditor
            // 
            this.panelEditor.Controls.Add(this.memoExpresstion);
            this.panelEditor.Controls.Add(this.lblExpression);
            this.panelEditor.Controls.Add(this.memoDescription);
            this.panelEditor.Controls.Add(this.lblDescription);
            this.panelEditor.Controls.Add(this.cmbDataType);
            this.panelEditor.Controls.Add(this.lblDataType);
            this.panelEditor.Controls.Add(this.txtIndicatorName);
            this.panelEditor.Controls.Add(this.lblName);
            this.panelEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEditor.Name = "panelEditor";
            this.panelEditor.Padding = new System.Windows.Forms.Padding(10);
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(12, 14);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(60, 14);
            this.lblName.Text = "指标名称：";
            // 
            // txtIndicatorName
            // 
            this.txtIndicatorName.Location = new System.Drawing.Point(90, 11);
            this.txtIndicatorName.Name = "txtIndicatorName";
            this.txtIndicatorName.Size = new System.Drawing.Size(260, 21);
            this.txtIndicatorName.TabIndex = 0;
            // 
            // lblDataType
            // 
            this.lblDataType.Location = new System.Drawing.Point(12, 44);
            this.lblDataType.Name = "lblDataType";
            this.lblDataType.Size = new System.Drawing.Size(60, 14);
            this.lblDataType.Text = "数据类型：";
            // 
            // cmbDataType
            // 
            this.cmbDataType.Location = new System.Drawing.Point(90, 41);
            this.cmbDataType.Name = "cmbDataType";
            this.cmbDataType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbDataType.Size = new System.Drawing.Size(120, 21);
            this.cmbDataType.TabIndex = 1;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(12, 74);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(60, 14);
            this.lblDescription.Text = "指标说明：";
            // 
            // memoDescription
            // 
            this.memoDescription.Location = new System.Drawing.Point(90, 71);
            this.memoDescription.Name = "memoDescription";
            this.memoDescription.Size = new System.Drawing.Size(480, 60);
            this.memoDescription.TabIndex = 2;
            // 
            // lblExpression
            // 
            this.lblExpression.Location = new System.Drawing.Point(12, 144);
            this.lblExpression.Name = "lblExpression";
            this.lblExpression.Size = new System.Drawing.Size(72, 14);
            this.lblExpression.Text = "计算表达式：";
            // 
            // memoExpresstion
            // 
            this.memoExpresstion.Location = new System.Drawing.Point(90, 141);
            this.memoExpresstion.Name = "memoExpresstion";
            this.memoExpresstion.Size = new System.Drawing.Size(480, 160);
            this.memoExpresstion.TabIndex = 3;
            // 
            // IndexManagerRight
            // 
            this.Controls.Add(this.panelEditor);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "IndexManagerRight";
            this.Size = new System.Drawing.Size(600, 420);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.panelEditor.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
