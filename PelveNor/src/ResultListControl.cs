/*
 * Builds and maintains the result grid for block indicator analysis. The grid is a TreeList bound
 * to a DataTable whose six fixed columns (NAME, ID, PID, LEVEL, KID, KPID) describe blocks, and
 * whose further double columns each hold one indicator. AddBlocks copies blocks clicked in another
 * tree into the table recursively; each row gets a new GUID KID, and its KPID points at the parent
 * row's KID so the grid shows the hierarchy. InsertIndexIntoList adds indicators under a fresh
 * GUID NO that serves as DataTable column name, TreeList field and key in both selection
 * dictionaries. Results come back through SetData, and changes to rows, columns or filter mode end
 * in RefreshDataForListControl, which rebinds the grid according to _blockFilterType. The mouse
 * handlers keep the current node, column and indicator and the deleteIndicator list in step, and
 * the delete, clear and parameter actions work from that shared state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using CyriTo;
using System.Drawing;
using System.IO;
using LanraVel;
using LordeRex.ParameterForm;
using QuateMex.Entity;
using PelveNor.Utils;
using DevExpress.XtraTreeList.Columns;
using PelveNor.BaseControl;
using QuateMex.DataService;
using LordeRex.Entity;

namespace PelveNor
{
    /// <summary>
    ///     板块指标查询的构建交易结果列表控件类
    /// </summary>
    public partial class ResultListControl : XtraUserControl
    {
        /// <summary>
        /// Caption and field name of the block-name column. The field name is used for both the
        /// DataTable column and the TreeList column pinned at the left, and it is the same text
        /// that UseModuleUserInfo matches literally when it strips the other columns.
        /// </summary>
        private const string _blockCHName = "板块名称";
        private const string _blockEHName = "NAME";

        /// <summary>
        /// 数据服务对象
        /// </summary>
        private IndexParaService indexParaService = new IndexParaService();
        /// <summary>
        /// 客户端服务
        /// </summary>
        private IApp App = ServiceHelper.GetService<IApp>();
        /// <summary>
        /// 交易结果的数据源
        /// </summary>
        private DataTable _dataSource = new DataTable();
        /// <summary>
        /// 当前的标签页名称
        /// </summary>
        private string _selectPageTitle;
        /// <summary>
        /// 当前选中的指标列
        /// </summary>
        private TreeListColumn _currentIndexColumn;
        /// <summary>
        /// 当前选中块树节点
        /// </summary>
        private TreeListNode _currentBlockNode;
        /// <summary>
        /// 当前选中指标的
        /// </summary>
        private Indicator _currentIndicator;
        /// <summary>
        /// 板块的过滤方法
        /// </summary>
        private BlockFilterType _blockFilterType = BlockFilterType.NoFilter;
        /// <summary>
        /// 是否显示参数设置
        /// </summary>
        private bool _isShowParams = true;
        /// <summary>
        /// 字体的高度的最大值
        /// </summary>
        private int _heightMax = 16;
        /// <summary>
        /// 板块指标分析窗口
        /// </summary>
        private BlockAnalysisForm analysisMainForm;
        /// <summary>
        /// 字典：选择指标
        /// </summary>
        private Dictionary<string, Indicator> _selectecIndicator = new Dictionary<string, Indicator>();
        /// <summary>
        /// 对象：绑定类型
        /// </summary>
        private Dictionary<string, BindingType> _selectecBindingObject = new Dictionary<string, BindingType>();
        /// <summary>
        /// 当前选中的指标的ID
        /// </summary>
        private List<string> deleteIndicator = new List<string>();
        /// 对象
        private List<AnalysisModuleModel> _analysisModuleList = new List<AnalysisModuleModel>();
        /// <summary>
        /// 板块过滤的方式
        /// </summary>
        public List<int> levelList;
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The designer call creates treeListResult and wires its handlers. The filter mode is then
        /// set to KeepCurrent, replacing the NoFilter value from the field initializer, so early
        /// refreshes rebind the current view without clearing sorts or collapsing the tree.
        /// </summary>
        public ResultListControl()
        {
            InitializeComponent();
            _blockFilterType = BlockFilterType.KeepCurrent;
        }

        #region 属性成员
        /// <summary>
        /// 交易结果列表的数据源
        /// </summary>
        public DataTable DataSource
        {
            // Returns the live table, not a copy. UserModuleTreeDoubleClick can replace it with
            // another instance, so callers should not hold on to an earlier reference.
            get { return _dataSource; }
        }
        /// <summary>
        /// 是否显示参数设置
        /// </summary>
        public bool IsShowParams
        {
            get { return _isShowParams; }
            set { _isShowParams = value; }
        }
        /// <summary>
        /// 当前选中的指标列
        /// </summary>
        public TreeListColumn CurrentIndexColumn
        {
            get { return _currentIndexColumn; }
            set { _currentIndexColumn = value; }
        }
        /// <summary>
        /// 当前选中的板块的树节点
        /// </summary>
        public TreeListNode CurrentBlockNode
        {
            get { return _currentBlockNode; }
            set { _currentBlockNode = value; }
        }
        /// <summary>
        /// 当前选中的UI控件上的指标
        /// </summary>
        public Indicator CurrentIndicator
        {
            get { return _currentIndicator; }
            set { _currentIndicator = value; }
        }
        /// <summary>
        /// 选择指标集合 为了支持板块指标到板块指标的计算和板块的多选
        /// </summary>
        public Dictionary<string, Indicator> SelectecIndicator
        {
            // Keys are the indicator NO values, which are also the DataTable and TreeList field
            // names. A dictionary passed to the setter must keep that link, or the mouse, delete
            // and parameter code will not find the indicators.
            get { return _selectecIndicator; }
            set { _selectecIndicator = value; }
        }
        /// <summary>
        /// 选择绑定对象集合 为了支持板块指标到板块指标的计算和板块的多选
        /// </summary>
        public Dictionary<string, BindingType> SelectecBindingObj
        {
            // Holds the same keys as SelectecIndicator. SetData relies on the enumeration order of
            // these keys to rename the columns of incoming result tables.
            get { return _selectecBindingObject; }
            set { _selectecBindingObject = value; }
        }
        /// <summary>
        /// 当前选中的页标题名
        /// </summary>
        public string SelectPageTitle
        {
            get { return _selectPageTitle; }
            set { _selectPageTitle = value; }
        }

        /// <summary>
        /// 板块指标分析窗口
        /// </summary>
        public BlockAnalysisForm AnalysisMainForm
        {
            get { return analysisMainForm; }
            set { analysisMainForm = value; }
        }
        /// <summary>
        /// 获取或者设置用户分析模块的信息
        /// </summary>
        public List<AnalysisModuleModel> AnalysisModuleList
        {
            get { return _analysisModuleList; }
            set { _analysisModuleList = value; }
        }
        #endregion

        #region 交易结果列表控件的GUI操作
        /// <summary>
        /// 交易结果列表的加载
        /// </summary>
        private void ResultListControl_Load(object sender, EventArgs e)
        {
            // levelList starts empty here. FilterBlock copies only rows whose level appears in it,
            // so the list must be filled before filtering shows anything.
            levelList = new List<int>();
            // The schema comes first, then the NAME TreeList column. AutoPopulateColumns is off in
            // the designer, so this explicit AddField is what makes NAME column 0, and the loops
            // that start at index 1 depend on that.
            AddColumns();
            TreeListColumn tlc = this.treeListResult.Columns.AddField(_blockEHName);
            tlc.Caption = _blockCHName;
            tlc.Width = 200;
            tlc.Visible = true;
            // KID and KPID are the per-row GUID keys made by AddClickedNode. Building the tree
            // from them rather than from the block ID and PID lets the same block appear under
            // several added parents.
            treeListResult.KeyFieldName = "KID";
            treeListResult.ParentFieldName = "KPID";
            treeListResult.DataSource = _dataSource;
            SetFirstColumnsStyle();
        }

        private void AddColumns()
        {
            // Creates the six fixed columns, all of the default string type, in this order: NAME,
            // ID, PID, LEVEL, KID, KPID. The order matters: the filtered copy in
            // RefreshDataForListControl clears item index 5 (KPID), and ClearIndex removes every
            // column from index 6 on.
            System.Data.DataColumn auto2 = _dataSource.Columns.Add(_blockEHName);
            auto2.Caption = _blockCHName;
            this._dataSource.Columns.Add("ID");
            this._dataSource.Columns.Add("PID");
            this._dataSource.Columns.Add("LEVEL");
            this._dataSource.Columns.Add("KID");
            this._dataSource.Columns.Add("KPID");
            // KID is the primary key, so adding a row whose KID already exists throws a
            // ConstraintException. AddClickedNode gives each row a new GUID.
            this._dataSource.PrimaryKey = new DataColumn[] { this._dataSource.Columns["KID"] };
        }

        private void SetFirstColumnsStyle()
        {
            // Centers the header, fixes the width at 200 and pins the name column to the left, so
            // it stays visible while the indicator columns scroll horizontally.
            treeListResult.Columns[_blockEHName].AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            treeListResult.Columns[_blockEHName].Width = 200;
            treeListResult.Columns[_blockEHName].Fixed = FixedStyle.Left;
        }

        /// <summary>
        /// 读取用户标签配置信息
        /// </summary>
        /// <param name="analysisModule"></param>
        public void UserModuleTreeDoubleClick(AnalysisModuleModel analysisModule)
        {
            //文件绝对路径
            string dataPath = Path.Combine(Authentication.UserInfoDir, @"BlockAnalysis\" + analysisModule.DataPath);
            // The loaded table replaces the current one entirely, columns included. When it comes
            // back without columns, the fixed block schema is rebuilt so later inserts find the
            // block columns.
            this._dataSource = SerializeFormatHelper.ToReadUserData(dataPath);
            if(_dataSource==null|| _dataSource.Columns.Count==0)
            {
                AddColumns();
            }
            // The module config holds the indicator list as JSON in ColumnInfo. Indicator columns
            // are rebuilt here only when that config can be read.
            string configPath = Path.Combine(Authentication.UserInfoDir, @"BlockAnalysis\" + analysisModule.Path);
            AnalysisModuleUserInfo userModule = SerializeFormatHelper.ToReadUserModule(configPath);
            if (userModule != null)
            {
                //绑定数据
                this.UseModuleUserInfo(userModule);
            }
        }

        /// <summary>
        /// 与用户版本进行关联，使用用户版本中的板块指标进行展示
        /// </summary>
        /// <param name="userModule"></param>
        private void UseModuleUserInfo(AnalysisModuleUserInfo userModule)
        {
            // This removes every TreeList column except NAME, stepping i back after each removal
            // so the next column is not skipped. Both selection dictionaries are emptied with them,
            // so only the module's indicators are left for the calculation.
            for (int i = 0; i < this.treeListResult.Columns.Count; i++)
            {
                if (this.treeListResult.Columns[i].FieldName == "NAME")
                {
                    continue;
                }
                else
                {
                    this.treeListResult.Columns.RemoveAt(i);
                    i = i - 1;
                }
            }
            this._selectecIndicator.Clear();
            this._selectecBindingObject.Clear();
            List<Indicator> indicatorList = null;
            if (userModule.ColumnInfo != null && userModule.ColumnInfo.Length > 0)
            {
                // ColumnInfo is a JSON array of Indicator objects. Empty or missing text leaves
                // indicatorList null, and no indicator columns are added.
                indicatorList = JSONHelper.DeserializeObject<List<Indicator>>(userModule.ColumnInfo);
            }
            if (indicatorList != null && indicatorList.Count > 0)
            {
                // Resetting the height to 0 lets each InsertIndexIntoList call raise it to the
                // tallest caption among the loaded indicators, instead of keeping an older, taller
                // value.
                _heightMax = 0;
                foreach (Indicator indicator in indicatorList)
                {
                    // Each indicator is re-added with a new GUID NO and a default BindingType, so
                    // the NO values stored in the module are not reused as column names.
                    InsertIndexIntoList(indicator, false, new BindingType());
                }
            }
            // Rebinding here also covers the case with no indicators, where no refresh has run
            // since the table was replaced.
            treeListResult.DataSource = DataSource.DefaultView;
        }

        /// <summary>
        /// 向板块查询结果的列表控件中添加指标（板块到指标的计算结果）
        /// </summary>
        /// <param name="indexData"></param>
        public Indicator InsertIndexIntoList(Indicator indicators, bool checkDuplicate, BindingType bindType)
        {
            // The caller's indicator is cloned and given a new GUID as NO, so adding the same
            // indicator twice yields two independent columns. NO becomes the DataTable column
            // name, the TreeList field and column name, and the key in both selection
            // dictionaries.
            Indicator indicator = indicators.Clone() as Indicator;
            indicator.NO = GUIDHelper.Instance.GetGuid().ToString();
            string enName = indicator.EngName;
            // A null table, or an existing column with this NO, returns the clone without adding
            // anything.
            if (this._dataSource == null || this._dataSource.Columns.Contains(indicator.NO)) return indicator;
            // Indicator values are stored as double, which the numeric display formats below
            // expect.
            var dtColumn = this._dataSource.Columns.Add(indicator.NO, typeof(double));
            dtColumn.Caption = indicator.IndicatorName;
            int length = 0;
            int height = 0;
            // Two captions are built: the parameter text, with its lines joined by CRLF, and the
            // plain indicator name. Without parameter text, both are the name.
            string param = indexParaService.GetParaCaption(indicator, "\r\n");
            string showName = indicator.IndicatorName;
            if (string.IsNullOrEmpty(param))
                param = indicator.IndicatorName;
            TreeListColumn nColumn = this.treeListResult.Columns.AddField(indicator.NO);
            // 设置列的显示格式
            if (!string.IsNullOrEmpty(indicator.ShowFormat))
            {
                // JSON字符串
                FormatType formatStyle = LanraVel.JSONHelper.DeserializeObject<FormatType>(indicator.ShowFormat);
                // A ShowFormat that deserializes to null leaves the column with the grid's default
                // format. Otherwise the type is mapped to a DevExpress FormatType through
                // FormatHelperForBlock, and the format string is applied.
                if (formatStyle != null)
                {
                    nColumn.Format.FormatType = new FormatHelperForBlock()[formatStyle.Type];
                    nColumn.Format.FormatString = formatStyle.Value;
                }
            }
            else
            {
                // 默认TreeList格式
                nColumn.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
                // Without ShowFormat, values show with thousands separators and two decimals; for
                // example, 1234567.891 shows as 1,234,567.89.
                nColumn.Format.FormatString = "#,##0.00";
            }
            nColumn.Name = indicator.NO;
            // Caption holds the text currently shown and Tag holds the alternate text.
            // ShowHideParamClick swaps the two, so they must always be set as a pair.
            if (this._isShowParams)
            {
                nColumn.Caption = param;
                nColumn.Tag = showName;
            }
            else
            {
                nColumn.Caption = showName;
                nColumn.Tag = param;
            }
            // The header is measured with a new Graphics from GetNewGraphics. The column gets the
            // measured width plus 5, and _heightMax grows to the tallest caption plus 5. Example:
            // a caption measured at 120 by 34 gives width 125 and raises _heightMax to 39 if it
            // was lower.
            height = ToolBarHelper.GetStringHeight(GetNewGraphics(), this.Font, nColumn.Caption);
            length = ToolBarHelper.GetStringLength(GetNewGraphics(), this.Font, nColumn.Caption);

            height += 5;
            if (this._heightMax < height)
            {
                this._heightMax = height;
            }
            nColumn.Width = length + 5;
            nColumn.Visible = true;
            //保存当前选中的指标列
            this._currentIndexColumn = nColumn;

            // Both dictionaries are keyed by the new NO, and the ContainsKey checks keep an
            // existing entry from being added twice.
            if (!_selectecIndicator.ContainsKey(indicator.NO))
            {
                _selectecIndicator.Add(indicator.NO, indicator);
            }
            if (!this._selectecBindingObject.ContainsKey(indicator.NO))
            {
                this._selectecBindingObject.Add(indicator.NO, bindType);
            }
            this._currentIndicator = indicator;

            // The new column becomes the only entry of deleteIndicator, so a following DeleteIndex
            // removes just this column unless more headers are Ctrl-clicked.
            this.deleteIndicator.Clear();
            this.deleteIndicator.Add(this._currentIndicator.NO);

            // The new header is marked red and every other header is reset to the default color,
            // matching the highlight rule in the mouse handler.
            Color bColor = default(Color);
            foreach (TreeListColumn lColumn in this.treeListResult.Columns)
            {
                if (lColumn.FieldName == nColumn.FieldName)
                {
                    lColumn.AppearanceHeader.ForeColor = Color.Red;
                }
                else
                {
                    lColumn.AppearanceHeader.ForeColor = bColor;
                }
            }

            // Invoke runs the refresh and then the scroll synchronously on the grid's UI thread.
            // The refresh restores the previous horizontal position, so the scroll must come after
            // it to move toward the newly added column.
            this.treeListResult.Invoke(new RefreshFilterBlockDelegate(RefreshDataForListControl));
            this.treeListResult.Invoke(new RefreshFilterBlockDelegate(HorzScrollShow));
            return indicator;
        }

        /// <summary>
        /// 水平滚动条滚动
        /// </summary>
        private void HorzScrollShow()
        {
            // A value far beyond any normal content width is used to move the view to the right
            // end, where new indicator columns are appended.
            treeListResult.LeftCoord = 100000;
        }

        public void UpdateControlIndicatorParam(Indicator indicators)
        {
            // Finds the indicator column by its Name, which InsertIndexIntoList set to the NO,
            // skipping column 0 (NAME); only the first match is updated. A NO with no matching
            // column changes nothing. Here _heightMax is only raised, never lowered, and reaches
            // the header panel at the next RefreshDataForListControl.
            for (int i = 1; i < treeListResult.Columns.Count; i++)
            {
                TreeListColumn lColumn = treeListResult.Columns[i];
                int length = 0;
                int height = 0;
                if (lColumn.Name == indicators.NO)
                {
                    string param = indexParaService.GetParaCaption(indicators, "\r\n");
                    string showName = indicators.IndicatorName;
                    if (string.IsNullOrEmpty(param))
                        param = indicators.IndicatorName;
                    if (this._isShowParams)
                    {
                        lColumn.Caption = param;
                        lColumn.Tag = showName;
                    }
                    else
                    {
                        lColumn.Caption = showName;
                        lColumn.Tag = param;
                    }
                    height = ToolBarHelper.GetStringHeight(GetNewGraphics(), this.Font, lColumn.Caption);
                    length = ToolBarHelper.GetStringLength(GetNewGraphics(), this.Font, lColumn.Caption);
                    if (this._heightMax < height)
                    {
                        this._heightMax = height;
                    }
                    lColumn.Width = length + 5;
                    return;
                }
            }
        }

        /// <summary>
        /// 获取当前显示控件的图形设备对象
        /// </summary>
        /// <returns></returns>
        private Graphics GetNewGraphics()
        {
            // CreateGraphics is retried in a tight loop until it succeeds. DateTime ticks are 100
            // ns, so 10,000,000 ticks is one second, after which the last exception is rethrown.
            // Each call returns a new Graphics object.
            Graphics graphics;
            long lTicks = DateTime.Now.Ticks;
            while (true)
            {
                try
                {
                    graphics = this.CreateGraphics();
                    break;
                }
                catch (Exception e)
                {
                    if (DateTime.Now.Ticks - lTicks > 10000000)
                    {
                        throw e;
                    }
                }
            }
            return graphics;
        }

        /// <summary>
        /// 重新绑定第三方控件的数据源
        /// </summary>
        /// <param name="dtData"></param>
        private void RefreshDataForListControl()
        {
            // The horizontal position is saved first and restored at the end, because rebinding
            // may move it. Every branch also applies the current header height and the KID/KPID
            // key fields.
            int currentCoord = treeListResult.LeftCoord;
            treeListResult.ColumnPanelRowHeight = _heightMax;
            treeListResult.KeyFieldName = "KID";
            treeListResult.ParentFieldName = "KPID";
            if (this._blockFilterType == BlockFilterType.NoFilter)//还原
            {
                //向用户显示所有的板块。
                //每次设置数据源前设置KID、KPID
                foreach (TreeListColumn lColumn in this.treeListResult.Columns)
                {
                    // NoFilter shows the full hierarchy: sort orders on every column are cleared,
                    // any row filter left by a Use pass is removed, and the tree is collapsed to
                    // its top-level rows.
                    lColumn.SortOrder = SortOrder.None;
                }
                this._dataSource.DefaultView.RowFilter = string.Empty;
                treeListResult.DataSource = this._dataSource.DefaultView;
                treeListResult.RefreshDataSource();
                treeListResult.CollapseAll();
            }
            else if (this._blockFilterType == BlockFilterType.Use)//展开
            {
                // Use builds a flat copy. For each level in levelList, in list order, the view is
                // filtered to that level and its rows are appended to an empty clone of the
                // schema, with KPID (item index 5) set to null so every copied row becomes a root.
                // Example: levelList {2} with X at level 1 and Y, Z at level 2 shows only Y and Z.
                // The clone keeps the KID primary key, so levelList must not repeat a level. The
                // last level's filter stays on DefaultView.
                treeListResult.DataSource = null;
                var baseDt = this._dataSource.Clone();
                for (int m = 0; m < levelList.Count; m++)
                {
                    this._dataSource.DefaultView.RowFilter = "Level = " + levelList[m];
                    foreach (DataRowView datarowview in this._dataSource.DefaultView)
                    {
                        var rowItemArray = datarowview.Row.ItemArray;
                        rowItemArray[5] = null;
                        baseDt.Rows.Add(rowItemArray);
                    }
                }
                treeListResult.DataSource = baseDt;
                treeListResult.ExpandAll();
            }
            else if (this._blockFilterType == BlockFilterType.KeepCurrent)
            {
                // KeepCurrent rebinds the view as it stands, keeping sort orders and any row
                // filter still set on DefaultView. It then focuses the first root node when there
                // is one.
                treeListResult.DataSource = this._dataSource.DefaultView;
                treeListResult.RefreshDataSource();
                if (this.treeListResult.Nodes.Count > 0)
                    this.treeListResult.SetFocusedNode(this.treeListResult.Nodes[0]);
            }
            treeListResult.LeftCoord = currentCoord;
        }

        /// <summary>
        /// 向用户显示或者不显示所有的指标参数
        /// </summary>
        public void ShowHideParamClick()
        {
            // Swaps Caption and Tag on every column that has a Tag (the NAME column has none) and
            // recomputes the header height from the newly shown captions only. The height becomes
            // the tallest measured caption plus 2; for example, captions measuring 30 and 18 give
            // 32. With only the NAME column, the height becomes 0. _isShowParams is not changed,
            // so columns added later still follow that flag.
            int height = 0;
            foreach (TreeListColumn lColumn in this.treeListResult.Columns)
            {
                if (lColumn.Tag != null)
                {
                    string str = lColumn.Tag.ToString();
                    lColumn.Tag = lColumn.Caption;
                    lColumn.Caption = str;
                    var lHeight = ToolBarHelper.GetStringHeight(GetNewGraphics(), this.Font, str);
                    if (lHeight > height)
                    {
                        height = lHeight + 2;
                    }
                }
                this._heightMax = height;
            }
            this.treeListResult.ColumnPanelRowHeight = this._heightMax;
        }

        /// <summary>
        /// 板块的结果列表右击菜单:删除板块
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DeleteBlock(object sender, ItemClickEventArgs e)
        {
            // With no selection collection, the first root node gets focus and nothing is deleted.
            if (this.treeListResult.Selection == null)
            {
                if (this.treeListResult.Nodes != null && this.treeListResult.Nodes.Count > 0)
                    this.treeListResult.SetFocusedNode(this.treeListResult.Nodes[0]);
            }
            else
            {
                // Only selected level-1 rows count. Their block IDs, plus the IDs of all
                // descendant blocks found through the PID links, are collected, and every row
                // carrying one of those IDs is removed. Example: selecting top row A, whose
                // children are B and C with D under B, removes A, B, C and D. Selected rows at
                // deeper levels contribute nothing.
                List<string> nodeIds = new List<string>();
                GetIdFromDataSource(treeListResult.Selection, ref nodeIds);
                // i is stepped back after each RemoveAt, so the row that moves into slot i is
                // still checked.
                for (int i = 0; i < _dataSource.Rows.Count; i++)
                {
                    var id = _dataSource.Rows[i]["ID"].ToString();
                    if (nodeIds.Contains(id))
                    {
                        _dataSource.Rows.RemoveAt(i);
                        i--;
                    }
                }
                // AcceptChanges commits the removals, and the grid is then rebound in KeepCurrent
                // mode.
                _dataSource.AcceptChanges();
                _blockFilterType = BlockFilterType.KeepCurrent;
                this.treeListResult.Invoke(new RefreshFilterBlockDelegate(RefreshDataForListControl));
            }
        }

        private void GetIdFromDataSource(TreeListMultiSelection nodelist, ref List<string> nodeIds)
        {
            int level; string id;
            foreach (TreeListNode node in nodelist)
            {
                level = -1;
                // A missing or non-numeric LEVEL makes TryParse set level to 0, so such a node is
                // skipped like any node whose level is not 1.
                int.TryParse(node.GetValue("LEVEL") + "", out level);
                if (level == 1)
                {
                    id = node.GetValue("ID") + "";
                    nodeIds.Add(id);
                    GetIdFromDataTable(id, ref nodeIds);
                }
            }
        }

        private void GetIdFromDataTable(string id, ref List<string> nodeIds)
        {
            string _id;
            // Child rows are matched by their PID against the block ID, i.e. the parent links
            // copied from the source block tree rather than the KID/KPID grid links. Each match is
            // followed depth-first, and the same ID may be added more than once.
            foreach (DataRow row in _dataSource.Rows)
            {
                if (row["PID"] != null && row["PID"].ToString() == id)
                {
                    _id = row["ID"].ToString();
                    nodeIds.Add(_id);
                    GetIdFromDataTable(_id, ref nodeIds);
                }
            }
        }

        /// <summary>
        /// 在板块选中的每一个指点集合下获得板块id
        /// </summary>
        /// <param name="nodeList"></param>
        /// <param name="nodeIds"></param>
        private void GetIdFromMultiSelection(TreeListMultiSelection nodeList, ref List<string> nodeIds)
        {
            // Collects the block IDs of each selected node and of all its descendant nodes in the
            // grid, without duplicates.
            foreach (TreeListNode node in nodeList)
            {
                GetBlockIdFromNodes(node, ref nodeIds);
            }
        }

        /// <summary>
        /// 迭代获取
        /// </summary>
        /// <param name="tn"></param>
        /// <param name="nodeIds"></param>
        private void GetBlockIdFromNodes(TreeListNode tn, ref List<string> nodeIds)
        {
            // Concatenating GetValue with empty text turns a null value into an empty string
            // instead of throwing.
            var blockId = tn.GetValue("ID") + "";
            if (!nodeIds.Contains(blockId))
            {
                nodeIds.Add(blockId);
            }
            if (tn.HasChildren)
            {
                foreach (TreeListNode childNode in tn.Nodes)
                {
                    GetBlockIdFromNodes(childNode, ref nodeIds);
                }
            }
        }

        /// <summary>
        /// 板块的结果列表右击菜单:删除指标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DeleteIndex(object sender, ItemClickEventArgs e)
        {
            //首先删除指标列：从一列开始，第0列为板块名称列
            for (int i = 1; i < this.treeListResult.Columns.Count; i++)
            {
                // Removes every TreeList column whose field is listed in deleteIndicator, which
                // holds the NO of the last clicked header or of all Ctrl-clicked headers. i is
                // stepped back after each removal so no column is skipped.
                if (this.deleteIndicator.Contains(this.treeListResult.Columns[i].FieldName))
                {
                    this.treeListResult.Columns.RemoveAt(i);
                    i = i - 1;
                }
            }
            //从0列开始
            for (int i = 0; i < this._dataSource.Columns.Count; i++)
            {
                // The DataTable columns with the same names are removed as well, followed by the
                // matching dictionary entries.
                if (this.deleteIndicator.Contains(this._dataSource.Columns[i].ColumnName))
                {
                    this._dataSource.Columns.RemoveAt(i);
                    i = i - 1;
                }
            }
            foreach (string str in  this.deleteIndicator)
            {
                if (this._selectecBindingObject.ContainsKey(str))
                {
                    this._selectecBindingObject.Remove(str);
                }
                if (this._selectecIndicator.ContainsKey(str))
                {
                    this._selectecIndicator.Remove(str);
                }
            }
            // The last remaining TreeList column becomes current. It is highlighted only when more
            // than one column remains, since a single remaining column is NAME. The current
            // indicator follows it only if its field is in SelectecIndicator, and deleteIndicator
            // is then reset to the current indicator's NO.
            this._currentIndexColumn = treeListResult.Columns[treeListResult.Columns.Count - 1];
            if (this.treeListResult.Columns.Count > 1)
            {
                this._currentIndexColumn.AppearanceHeader.ForeColor = Color.Red;
            }
            if (this._selectecIndicator.ContainsKey(this._currentIndexColumn.FieldName))
            {
                this._currentIndicator = this._selectecIndicator[this._currentIndexColumn.FieldName];
            }
            this.deleteIndicator.Clear();
            if (this._currentIndicator != null)
            {
                this.deleteIndicator.Add(this._currentIndicator.NO);
            }
        }

        /// <summary>
        /// 板块指标分析的结果列表右击菜单:参数设置
        /// </summary>
        public void ModifyParameter()
        {
            // Requires a current column that is an indicator column, i.e. its field is a key of
            // SelectecIndicator; the NAME column, or no column, ends here. CanPopup decides
            // whether a parameter dialog applies, and a cancelled dialog leaves everything
            // unchanged.
            if (this._currentIndexColumn == null ||
                !this._selectecIndicator.ContainsKey(_currentIndexColumn.FieldName))
            {
                return;
            }
            var ind = this._selectecIndicator[this._currentIndexColumn.FieldName];

            if (indexParaService.CanPopup(ind))
            {
                Indicator indicator = InitParameterFrm(ind);
                if (indicator == null)
                {
                    return;
                }
                // The dictionary is keyed by NO, as in InsertIndexIntoList; the changed copy keeps
                // the column's NO and replaces the old entry.
                if (this._selectecIndicator.ContainsKey(ind.NO))
                {
                    this._selectecIndicator.Remove(ind.NO);
                }
                this._selectecIndicator.Add(indicator.NO, indicator);
                // The header caption, tag and width are refreshed from the new parameters. The
                // stored DataTable values are not recomputed here.
                this.ModifyListControl(_currentIndexColumn, indicator);
            }
        }

        /// <summary>
        /// 板块指标计算的指标参数配置类
        /// </summary>
        /// <returns></returns>
        public List<DataTransPara> GetDataTransParaList()
        {
            // Produces one DataTransPara per selected indicator. Each has DataSourceEngName set to
            // the dictionary key (the column NO), so results can be matched back to their columns;
            // the indicator is its only list entry, and its parameters are its JSON ParaMeters. A
            // null or empty dictionary yields an empty list.
            var items = new List<DataTransPara>();
            if (this._selectecIndicator != null && this._selectecIndicator.Count > 0)
            {
                //板块计算参数类
                DataTransPara para;
                //参加板块计算的指标
                Indicator indicator;
                foreach (string str in this._selectecIndicator.Keys)
                {
                    para = new DataTransPara();
                    para.DataSourceEngName = str;
                    indicator = _selectecIndicator[str];
                    para.IndicatorList.Add(indicator);
                    para.IndicatorParameters = indicator.ParaMeters;
                    items.Add(para);
                }
            }
            return items;
        }

        /// <summary>
        /// 板块的结果列表右击菜单:清空板块
        /// </summary>
        public void ClearBlock(object sender, ItemClickEventArgs e)
        {
            // DataTable.Clear drops all rows but keeps every column, indicator columns included.
            // The grid is then rebound in the current filter mode.
            _dataSource.Clear();
            treeListResult.Invoke(new RefreshFilterBlockDelegate(RefreshDataForListControl));
        }

        /// <summary>
        /// 板块指标分析的结果列表右击菜单:清空指标
        /// </summary>
        public void ClearIndex(object sender, ItemClickEventArgs e)
        {
            // The current column reference and both selection dictionaries are emptied together
            // with the indicator columns.
            this._currentIndexColumn = null;
            this._selectecIndicator.Clear();
            //删除那些动态添加的指标列
            int i = 6;
            // Starting at index 6 skips the six fixed block columns from AddColumns. Removing at i
            // and stepping back removes every later column in turn; for example, with 9 columns,
            // indexes 6, 7 and 8 all go.
            for (; i < this.DataSource.Columns.Count; i++)
            {
                this.DataSource.Columns.RemoveAt(i);
                i = i - 1;
            }

            //删除结果列表控件上的指标列：从1开始，因为0为板块名称列
            for (i = 1; i < this.treeListResult.Columns.Count; i++)
            {
                this.treeListResult.Columns.RemoveAt(i);
                i = i - 1;
            }
            //列标题的高度恢复到默认值...板块指标分析的结果列表右击菜单:清空指标
            this._heightMax = 16;
            this.treeListResult.ColumnPanelRowHeight = this._heightMax;
            this._selectecBindingObject.Clear();
        }

        /// <summary>
        /// GUI只初始化公式参数窗体
        /// </summary>
        /// <returns></returns>
        private Indicator InitParameterFrm(Indicator indicator)
        {
            // Returns null, leaving the indicator unchanged, when there is no indicator, no
            // parameter text, or the dialog is not closed with OK. The dialog starts from the
            // deserialized parameter list and the indicator's current unit settings.
            if (indicator == null) return null;
            if (indicator.ParaMeters != "")
            {
                List<ObjectParamter> list = LanraVel.JSONHelper.DeserializeObject<List<ObjectParamter>>(indicator.ParaMeters);
                UnitCodeItem unit = InitDataParaUnit(indicator);
                DataParamFrm paramFrm = new DataParamFrm();
                paramFrm.InitParamFrmSetting(list, unit);
                paramFrm.StartPosition = FormStartPosition.CenterParent;
                if (paramFrm.ShowDialog() == DialogResult.OK)
                {
                    list = paramFrm.CurrentList;
                    unit = paramFrm.CurrentUnitCodeItem;
                    // After OK, each parameter whose Type is "100" or "285" and whose DefaultValue
                    // is not null has that value passed through IndexDataService.GetDateForFormat.
                    foreach (var item in list)
                    {
                        if (item.Type == "100" || item.Type == "285")
                        {
                            if (item.DefaultValue != null)
                                item.DefaultValue = IndexDataService.GetDateForFormat(item.DefaultValue.ToString());
                        }
                    }
                    // The edited list, the unit and the dialog's multi-report list are handed to
                    // GetParameter, which builds the changed indicator.
                    return GetParameter(indicator, list, unit, paramFrm.MultiReportList);
                }
                else return null;
            }
            else return null;
        }

        /// <summary>
        /// 多报表显示
        /// </summary>
        /// <param name="objParaList"></param>
        /// <param name="unitCodeItem"></param>
        /// <returns></returns>
        private Indicator GetParameter(Indicator indicator, List<ObjectParamter> objParaList, UnitCodeItem unitCodeItem, List<ObjectParamter> MultiReportList)
        {
            // When the dialog returns a multi-report list, the result is null, so ModifyParameter
            // makes no change. Otherwise the parameter list is serialized to JSON and applied,
            // with the unit, to a clone of the indicator.
            if (MultiReportList != null && MultiReportList.Count > 0)
            {
                return null;
            }
            //这里处理参数的JSON格式，作为最终数据保存类型
            string parameters = LanraVel.JSONHelper.SerializeObject(objParaList);
            //更改符合公式的参数和输出单位等属性
            Indicator indicator1 = ModifyIndicatorList(indicator, parameters, unitCodeItem);
            Indicator indicator2 = indicator1.Clone() as Indicator;
            return indicator1;
        }

        /// <summary>
        /// 更改指标的参数和单位
        /// </summary>
        /// <param name="indicator"></param>
        /// <param name="newParamters"></param>
        /// <param name="unitCodeItem"></param>
        /// <returns></returns>
        private Indicator ModifyIndicatorList(Indicator indicator, string newParamters, UnitCodeItem unitCodeItem)
        {
            return ModifyIndicatorDetails(indicator, newParamters, unitCodeItem);
        }

        /// <summary>
        /// 只移植改动的地方：目前只移植 新公式参数，新公式参数，已改单位，已改换算，原始单位(直接in out单位)
        /// </summary>
        /// <param name="indicator"></param>
        /// <param name="newParamters"></param>
        /// <param name="unitCodeItem"></param>
        /// <returns></returns>
        private Indicator ModifyIndicatorDetails(Indicator indicator, string newParamters, UnitCodeItem unitCodeItem)
        {
            // Works on a clone, so the caller's indicator keeps its old values until
            // ModifyParameter replaces the dictionary entry.
            Indicator result = indicator.Clone() as Indicator;
            result.ParaMeters = newParamters;
            double original = -1;
            double show = -1;
            double sx = -1;
            // double.TryParse sets its output to 0 when parsing fails, so the -1 initial values
            // never survive: "3" gives 3, while empty or non-numeric text gives 0.
            double.TryParse(unitCodeItem.OriginalUnitCode, out original);
            double.TryParse(unitCodeItem.ShowUnitCode, out show);
            double.TryParse(unitCodeItem.UnitType, out sx);
            result.OriginalUnitCode = original;
            result.ShowUnitCode = show;
            result.UnitCoefficient = unitCodeItem.UnitCoefficient;
            result.UnitName = unitCodeItem.UnitName;
            result.UnitRelationDesc = unitCodeItem.UnitRelationDesc;
            result.UnitRelationName = unitCodeItem.UnitRelationName;
            result.UintType = sx;
            return result;
        }

        private UnitCodeItem InitDataParaUnit(Indicator indicator)
        {
            // The reverse of ModifyIndicatorDetails: the numeric unit codes and unit type become
            // strings for the dialog, and they are parsed back to doubles after OK.
            return new UnitCodeItem
            {
                OriginalUnitCode = indicator.OriginalUnitCode.ToString(),
                ShowUnitCode = indicator.ShowUnitCode.ToString(),
                UnitCoefficient = indicator.UnitCoefficient,
                UnitName = indicator.UnitName,
                UnitRelationDesc = indicator.UnitRelationDesc,
                UnitRelationName = indicator.UnitRelationName,
                UnitType = indicator.UintType.ToString(),
            };
        }

        /// <summary>
        /// 修改指标列信息
        /// </summary>
        /// <param name="selectColumn"></param>
        /// <param name="indicator"></param>
        private void ModifyListControl(TreeListColumn selectColumn, Indicator indicator)
        {
            // Applies the same caption, tag and width rules as InsertIndexIntoList to an existing
            // column. _heightMax can only grow here and reaches the header panel at the next
            // refresh.
            int height = 0;
            int lenth = 0;
            string param = indexParaService.GetParaCaption(indicator, "\r\n");
            string showName = indicator.IndicatorName;
            if (string.IsNullOrEmpty(param))
                param = indicator.IndicatorName;
            if (this._isShowParams)
            {
                selectColumn.Caption = param;
                selectColumn.Tag = showName;
            }
            else
            {
                selectColumn.Caption = showName;
                selectColumn.Tag = param;
            }
            height = ToolBarHelper.GetStringHeight(GetNewGraphics(), this.Font, selectColumn.Caption);
            lenth = ToolBarHelper.GetStringLength(GetNewGraphics(), this.Font, selectColumn.Caption);
            if (this._heightMax < height)
            {
                this._heightMax = height;
            }
            selectColumn.Width = lenth + 5;
        }

        /// <summary>
        /// 将板块树上点击的板块添加到结果列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void AddBlocks(object sender, EventArgs e)
        {
            // Handles a click on another block TreeList. The hit test uses the mouse position, so
            // e must be a MouseEventArgs and sender a TreeList. Clicks on empty space or on
            // level-0 root nodes add nothing.
            MouseEventArgs mEvent = e as MouseEventArgs;
            TreeList blockTreeList = sender as TreeList;
            TreeListHitInfo hInfo = blockTreeList.CalcHitInfo(new Point(mEvent.X, mEvent.Y));
            TreeListNode tn = hInfo.Node;
            if (tn == null || tn.Level == 0)
            {
                return;
            }
            // The column count check makes sure the block schema exists. A block already present
            // as a top-level row (empty KPID) is not added again; the same block nested under
            // another added block does not count.
            if (this._dataSource != null && _dataSource.Columns.Count >= 4)
            {
                if (IsCheckNode(tn.GetValue("ID").ToString()))
                {
                    return;
                }
                // The clicked node becomes a level-1 row with empty KPID, its whole subtree
                // follows, and then the grid is rebound.
                this.AddClickedNode(tn, 1, "", ref _dataSource);
                this.treeListResult.Invoke(new RefreshFilterBlockDelegate(RefreshDataForListControl));
            }
        }

        /// <summary>
        /// 判断数据源中是否已添加该板块
        /// 父板块不添加，这里只添加最子级的板块
        /// </summary>
        /// <param name="blockID"></param>
        /// <returns></returns>
        private bool IsCheckNode(string blockID)
        {
            if (_dataSource == null)
                return false;
            foreach (DataRow item in _dataSource.Rows)
            {
                // A DBNull KPID also matches, since DBNull converts to an empty string.
                if (item["ID"].ToString() == blockID && (item["KPID"] == null || item["KPID"].ToString() == ""))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 添加一个节点：递归算法，将选择的节点逐子级添加到结果集当中
        /// 板块的头节点入口递归函数
        /// </summary>
        /// <param name="tn"></param>
        /// <param name="level"> 添加KID和KPID，用于树形结构的呈现</param>
        private void AddClickedNode(TreeListNode tn, int level, string pid, ref DataTable dt)
        {
            // Each row gets a new GUID as KID and the caller's KID as KPID; this is what links
            // rows into a tree in the grid, while ID and PID keep the source block's own
            // identifiers. Example: clicking X with children Y and Z adds X (LEVEL 1, KPID empty,
            // KID k1), then Y and Z (LEVEL 2, KPID k1). The "Level" index reaches the LEVEL column
            // because DataTable column lookup by name ignores case.
            string kid = Guid.NewGuid().ToString();
            //创建本级节点：只记录板块的名称、ID、PID，不记录板块的计算值
            var dataRow = this._dataSource.NewRow();
            dataRow[_blockEHName] = tn.GetValue("Name");
            dataRow["ID"] = tn.GetValue("ID");
            dataRow["PID"] = tn.GetValue("ParentID");
            dataRow["Level"] = level;
            dataRow["KID"] = kid;
            dataRow["KPID"] = pid;
            // The row is built from _dataSource's schema, so dt must be that same table; AddBlocks
            // passes _dataSource by ref.
            dt.Rows.Add(dataRow);
            //递归子级节点
            if (tn.HasChildren)
            {
                foreach (TreeListNode item in tn.Nodes)
                {
                    this.AddClickedNode(item, (level + 1), kid, ref dt);
                }
            }
        }

        /// <summary>
        /// 一个节点：递归算法，将选择的节点逐子级添加到结果集当中
        /// </summary>
        /// <param name="tn"></param>
        private void FindTheClickedNode(TreeListNode tn, int level, ref DataTable dt)
        {
            //创建本级节点：只记录板块的名称、ID、PID，不记录板块的计算值

            var dataRow = this._dataSource.NewRow();
            // Builds the same kind of row without KID or KPID and looks the block ID up with
            // Rows.Find. With no match the row is added; otherwise the found row's LEVEL is raised
            // to the deeper of the two values. Children are visited with level + 1.
            dataRow[_blockEHName] = tn.GetValue("Name");
            dataRow["ID"] = tn.GetValue("ID");
            dataRow["PID"] = tn.GetValue("ParentID");
            dataRow["Level"] = level;
            var row = _dataSource.Rows.Find(dataRow["ID"]);
            if (row == null)
            {
                dt.Rows.Add(dataRow);
            }
            else
            {
                int tCurLevel = 0;
                int.TryParse(row["Level"].ToString(), out tCurLevel);
                if (tCurLevel < level)
                {
                    row["Level"] = level;
                }
            }
            //递归子级节点
            if (tn.HasChildren)
            {
                foreach (TreeListNode item in tn.Nodes)
                {
                    this.FindTheClickedNode(item, (level + 1), ref dt);
                }
            }
        }

        /// <summary>
        /// 板块过滤：还原
        /// </summary>
        public void HuanYuan()
        {
            // Switches to NoFilter and rebinds, restoring the full, collapsed hierarchy.
            this._blockFilterType = BlockFilterType.NoFilter;
            this.treeListResult.Invoke(new RefreshFilterBlockDelegate(RefreshDataForListControl));
        }

        /// <summary>
        /// 展开
        /// </summary>
        public void ZhanKai()
        {
            // Expands all nodes without changing the filter mode or rebinding.
            this.treeListResult.ExpandAll();
        }

        /// <summary>
        /// 板块过滤
        /// </summary>
        public void FilterBlock()
        {
            // Switches to Use mode, which shows only rows whose level is in levelList, as flat
            // root rows with the tree expanded.
            _blockFilterType = BlockFilterType.Use;
            this.treeListResult.Invoke(new RefreshFilterBlockDelegate(RefreshDataForListControl));
        }

        /// <summary>
        /// 选中一个板块节点时 设置右击可删除模式
        /// 当选中多行时 默认右击不可删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeListResult_SelectionChanged(object sender, EventArgs e)
        {
            // Delete mode ends on if any selected node has LEVEL 1 and off otherwise; an empty
            // selection makes no call. AnalysisMainForm must be set before the selection changes.
            if (this.treeListResult.Selection == null)
            {
            }
            else
            {
                int level;
                foreach (TreeListNode tn in (System.Collections.CollectionBase)this.treeListResult.Selection)
                {
                    level = -1;
                    int.TryParse(tn.GetValue("LEVEL") + "", out level);
                    if (level == 1)
                    {
                        this.analysisMainForm.SetBarDeleteModel(true);
                        break;
                    }
                    this.analysisMainForm.SetBarDeleteModel(false);
                }
            }
        }

        private void treeListResult_MouseDown(object sender, MouseEventArgs e)
        {
            // The hit node, possibly null, becomes the current block node. A hit on an indicator
            // column makes its indicator current, while a hit on the NAME column keeps the
            // previous indicator.
            TreeListHitInfo result = treeListResult.CalcHitInfo(new Point(e.X, e.Y));
            if (result != null)
            {
                _currentBlockNode = result.Node;
                if (result.Column != null && this._selectecIndicator.ContainsKey(result.Column.FieldName))
                    _currentIndicator = this._selectecIndicator[result.Column.FieldName];

                // A hit on a node button ends handling here, so the selection is not narrowed and
                // no menu is shown.
                if (result.HitInfoType == HitInfoType.Button)
                {
                    return;
                }
                if (result.HitInfoType == HitInfoType.Column)
                {
                    // For a header click, the header turns red. Ctrl+left click adds the current
                    // indicator to deleteIndicator, so several columns can be deleted together. A
                    // plain click clears the other highlights (all of them when several were
                    // marked, otherwise only the previous current column) and makes
                    // deleteIndicator hold just this indicator.
                    result.Column.AppearanceHeader.ForeColor = Color.Red;
                    if ((ModifierKeys & Keys.Control) == Keys.Control && e.Button == MouseButtons.Left)
                    {
                        deleteIndicator.Add(this._currentIndicator.NO);
                    }
                    else
                    {
                        if (this.deleteIndicator.Count > 1)
                        {
                            for (int i = 1; i < treeListResult.Columns.Count; i++)
                            {
                                if (treeListResult.Columns[i] != result.Column)
                                {
                                    treeListResult.Columns[i].AppearanceHeader.ForeColor = default(Color);
                                }
                            }
                        }
                        else
                        {
                            if (_currentIndexColumn != null)
                                _currentIndexColumn.AppearanceHeader.ForeColor = default(Color);
                        }
                        if (deleteIndicator != null && _currentIndicator != null)
                        {
                            this.deleteIndicator.Clear();
                            this.deleteIndicator.Add(this._currentIndicator.NO);
                        }
                    }
                    _currentIndexColumn = result.Column;
                }
                else if (result.HitInfoType == HitInfoType.CellEdit)
                {
                    // For a CellEdit hit without Shift or Ctrl, a multiple selection collapses to
                    // the clicked node. With Shift or Ctrl the selection is left to the grid's
                    // multi-select.
                    if (_currentBlockNode == null)
                    {
                        return;
                    }
                    if ((ModifierKeys == Keys.Shift) || (ModifierKeys == Keys.Control))
                    {

                    }
                    else
                    {
                        if (_currentBlockNode != null)
                        {
                            this.SetTreeListSelect();
                        }
                    }
                    _currentIndexColumn = result.Column;
                }
                else if (result.HitInfoType == HitInfoType.Cell)
                {
                    // A Cell hit always narrows a multiple selection to the clicked node.
                    this.SetTreeListSelect();
                }
                //右击显示菜单
                if (e.Button == MouseButtons.Right)
                {
                    // The menu is raised through ShowListMenuEvent without a null check, so the
                    // event needs a subscriber.
                    ShowListMenuEvent();
                }
            }
        }

        private void treeListResult_LeftCoordChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 设置树型列表的选中状态
        /// </summary>
        private void SetTreeListSelect()
        {
            // Acts only when more than one node is selected. Every selected node whose KID differs
            // from the current node's is deselected, and i is stepped back because deselecting
            // removes the node from Selection.
            if (_currentBlockNode != null)
            {
                if (treeListResult.Selection != null && treeListResult.Selection.Count > 1)
                {
                    for (int i = 0; i < treeListResult.Selection.Count; i++)
                    {
                        TreeListNode treeNode = treeListResult.Selection[i];
                        if (treeNode.GetValue("KID") != _currentBlockNode.GetValue("KID"))
                        {
                            treeNode.Selected = false;
                            i--;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 快捷方式弹出参数设置窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeListResult_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking a header opens the parameter dialog for the current column, which
            // the preceding MouseDown has already set to the clicked header.
            TreeListHitInfo result = treeListResult.CalcHitInfo(new Point(e.X, e.Y));
            if (result != null)
            {
                if (result.HitInfoType == HitInfoType.Column)
                {
                    //指标参数值设置
                    ModifyParameter();
                }
                else if (result.HitInfoType == HitInfoType.CellEdit)
                {
                }
            }
        }

        public void ShowDetailForms()
        {
            // Needs a current block node, indicator and column. The block's ID is sent to
            // IBlockService.GetBlockElements with a callback that receives the element table.
            if (null == this._currentBlockNode || null == this._currentIndicator
                || null == this._currentIndexColumn)
            {
                return;
            }
            string blockId = this._currentBlockNode.GetValue("ID").ToString();
            IBlockService blockService = ServiceHelper.GetService<IBlockService>();
            //From Service Get Data
            blockService.GetBlockElements(blockId, blockTreeList_OnGetBlockElements);
        }
        private delegate void AddDataForControl(object obj);
        private void blockTreeList_OnGetBlockElements(string blockCode, object dtElemets)
        {
            // The callback may run on any thread; BeginInvoke posts the form creation to the
            // control's UI thread without waiting.
            this.BeginInvoke(new AddDataForControl(ShowBlockDetailFrom), new object[] { dtElemets });
        }

        private void ShowBlockDetailFrom(object obj)
        {
            // Shows a modal details dialog for the current selection. GetValue(0) reads the first
            // TreeList column, the block name, and the element table is passed as a copy.
            DataTable dt = obj as DataTable;
            BlockDetailsForm drDetail = new BlockDetailsForm();
            //赋值：指标描述
            drDetail.InidicatorColumnCation = _currentIndexColumn.Caption;
            //赋值：当前选中指标
            drDetail.CurrentIndicator = _currentIndicator;
            //赋值：当前选中板块
            drDetail.CurrentBlockName = _currentBlockNode.GetValue(0).ToString();
            //赋值：主要的数据明细列表
            drDetail.dtSource = dt.Copy();
            //显示窗体
            drDetail.ShowDialog();
            drDetail = null;
        }
        #endregion

        #region 交易结果列表控件的数据绑定
        public void SetData(DataTable dt)
        {
            // Results are matched to indicators by position. If dt has as many columns as there
            // are bound indicators, its columns are renamed in order to the keys of
            // SelectecBindingObj. Then, only when dt and _dataSource have the same row count, row
            // i of dt fills row i of the table for each key that is an indicator and names a
            // column of dt. Example: keys g1, g2 and a 3-row dt with columns c0, c1 fill columns
            // g1 and g2 of rows 0 to 2.
            if (dt.Columns.Count == SelectecBindingObj.Count)
            {
                int index = 0;
                foreach (var key in SelectecBindingObj.Keys)
                {
                    var name = key;
                    dt.Columns[index].ColumnName = name;
                    index++;
                }
            }
            if (dt.Rows.Count == _dataSource.Rows.Count)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    foreach (var key in SelectecBindingObj.Keys)
                    {
                        var name = key;
                        if (_selectecIndicator.ContainsKey(name))
                        {
                            var noName = _selectecIndicator[name].NO;
                            if (dt.Columns.Contains(noName))
                            {
                                this._dataSource.Rows[i][name] = dt.Rows[i][noName];
                            }
                        }
                    }
                }
            }
            // The grid is rebound even when neither condition held and nothing was copied.
            this.treeListResult.Invoke(new RefreshFilterBlockDelegate(RefreshDataForListControl));
        }
        #endregion

        /// <summary>
        /// Parameterless delegate used with Control.Invoke to run the refresh and scroll steps on
        /// the grid's UI thread.
        /// </summary>
        private delegate void RefreshFilterBlockDelegate();
        public delegate void ShowListMenuEventHandler();
        /// <summary>
        /// 结果列表控件控件的右击事件
        /// </summary>
        public event ShowListMenuEventHandler ShowListMenuEvent;
    }
}
