/*
 * A WinForms user control for picking securities into a "selected" list, shown in the result grid
 * on the right. On the manual tab, clicking a block in the first tree loads its members into a
 * candidate grid. On the calculation tab, the user picks two blocks in the second tree and an
 * operator, then combines them into a candidate grid by union, intersection or difference. The
 * arrow buttons and double-clicks copy candidate rows into, or remove them from, the table behind
 * `_currentSectorView`, which the result grid and the counts read from. A search box with a
 * suggestion popup adds one security at a time. The category, filter and calculator settings must
 * be set before the Load event, because Load binds the trees and wires the handlers.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using CyriTo;
using TorroVan.BlockTreeList;
using TorroVan.Comm;
using WellaNia.XtraBars;
using WellaNia.XtraEditors;
using WellaNia.XtraGrid;
using LanraVel;
using PriroVel;
using PriroVel.Data;
using System.Runtime.CompilerServices;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System.Collections.Generic;

namespace TorroVan.BlockDetails
{
    /// <summary>
    /// 选择用户板块控件
    /// </summary>
    public class ImportByManualControl : UserControl, ISecurityCallBack
    {

        /// <summary>
        /// 是否只显示用户板块
        /// </summary>
        [DefaultValue(false)]
        public Boolean EmOnlyShowUserBlock = false;
        /// <summary>
        /// 是否只显示系统板块
        /// </summary>
        [DefaultValue(true)]
        public Boolean EmOnlyShowSysBlock;

        /// <summary>
        /// Backing field for `EmShowCalculateBlock`; it is read only in the Load handler, so
        /// changing it after Load has no effect on the tabs.
        /// </summary>
        bool _emShowCalculateBlock;
        /// <summary>
        /// 是否显示计算器
        /// </summary>
        public bool EmShowCalculateBlock
        {
            // A plain setter with no side effects; set it before the control loads, since the Load
            // handler decides whether the calculation tab is kept.
            set
            {
                _emShowCalculateBlock = value;
            }

            get
            {
                return _emShowCalculateBlock;
            }
        }

        /// <summary>
        /// 板块计划块集合
        /// </summary>
        private IApp App = CyriTo.ServiceHelper.GetService<IApp>();
        /// <summary>
        /// Binding items exposed through the `List` property; nothing in this control reads them,
        /// and `Dispose` nulls each entry before clearing the list.
        /// </summary>
        List<BindingType> _list = new List<BindingType>();

        /// <summary>
        /// The selection shown in the result grid. Adds write into the table beneath this view,
        /// while removals replace it with the `DefaultView` of a fresh copy. Null means nothing has
        /// been selected or initialised yet, and the add paths then build a new four-column table.
        /// </summary>
        DataView _currentSectorView = null;

        /// <summary>
        /// Copy of the members of the first block picked on the calculation tab, the left operand
        /// of the set operation; it is filled when the condition label has no operator yet.
        /// </summary>
        DataTable _dtCalculateData1 = null;

        /// <summary>
        /// Copy of the members of the second block, the right operand; it is reset to null each
        /// time a block is picked after an operator, so a stale right operand is never combined.
        /// </summary>
        DataTable _dtCalculateData2 = null;

        /// <summary>
        /// Single category used to bind both trees and to choose the search type when
        /// `_lstBlockTreeListCategoryCodes` is empty.
        /// </summary>
        BlockTreeListCategory _blockTreeListCategoryCode;


        /// <summary>
        /// View exposed through `CurrentSectorViewReadToChoose`; this control uses it only to
        /// dispose it.
        /// </summary>
        DataView _currentSectorViewReadToChoose;

        public ImportByManualControl()
        {
            // Builds the controls only; the trees are bound and the event handlers wired later, in
            // the Load handler.
            InitializeComponent();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="dv"></param>
        public void InitData(DataView dv)
        {
            // Keeps the caller's view as the selection, so later adds write into that view's
            // underlying table.
            _currentSectorView = dv;
            gcResult.BeginUpdate();
            // The grid is bound to a `ToTable` copy, so sorting or editing in the grid does not
            // touch the caller's view directly.
            gcResult.DataSource = dv.ToTable();
            gcResult.EndUpdate();
            // Only tables with at least four columns get captions and hidden helper columns; a
            // narrower table is shown as-is, because indexing columns 2 and 3 would otherwise
            // fail.
            if (dv.ToTable().Columns.Count > 3)
            {
                this.gridViewResult.Columns[0].Caption = "证券代码";
                this.gridViewResult.Columns[1].Caption = "证券简称";
                // Columns 2 and 3 hold the publish code and category code; they stay in the data
                // for the adds but are hidden from the user.
                this.gridViewResult.Columns[2].Visible = false;
                this.gridViewResult.Columns[3].Visible = false;
            }

            // Updates the "selected" count from the new view and the candidate count for the
            // active tab.
            ReflashGroupTitle();
        }

        /// <summary>
        /// 将选择区域里面的项删除掉
        /// </summary>
        public void ClearSelectedItems()
        {
            // A new empty table with the same four string columns as the selection, so the add
            // methods can keep writing rows into it.
            DataTable dt = FormatDataTable();

            gcResult.BeginUpdate();
            gcResult.DataSource = dt;
            gcResult.EndUpdate();

            // The selection now points at the empty table's view, so the next add starts from zero
            // rows instead of the old data.
            this._currentSectorView = dt.DefaultView;

            if (dt.Columns.Count > 3)
            {
                this.gridViewResult.Columns[0].Caption = "证券代码";
                this.gridViewResult.Columns[1].Caption = "证券简称";
                this.gridViewResult.Columns[2].Visible = false;
                this.gridViewResult.Columns[3].Visible = false;
            }

            ReflashGroupTitle();
        }

        /// <summary>
        /// 加载事件
        /// </summary>
        private void ImportByManualControl_Load(object sender, EventArgs e)
        {
            // Starts with the operator buttons and condition label hidden, because the manual tab
            // is selected first; `tabSelect_Click` toggles them later.
            SetConditionVisibleState(false);
            // `VisibleOKAndClose` has to be set before Load, because the OK and Cancel buttons
            // take their visibility from it only here.
            this.btnSave.Visible = this.btnClosed.Visible = this._visibleOKAndClose;

            // The tree's filters are copied before `BindSysTreeList`, so binding already uses
            // them.
            this.systemTreeList.EmOnlyShowUserBlock = this.EmOnlyShowUserBlock;
            this.systemTreeList.EmOnlyShowSysBlock = this.EmOnlyShowSysBlock;

            // A non-empty category list takes priority over the single category; for example, list
            // {FUND, BOND} binds both, and the single category is ignored.
            if (this._lstBlockTreeListCategoryCodes.Count > 0)
            {
                this.systemTreeList.BindSysTreeList(this._lstBlockTreeListCategoryCodes.ToArray());
            }
            else
            {
                this.systemTreeList.BindSysTreeList(this._blockTreeListCategoryCode);
            }

            // Without the calculator, the second tab page, index 1, is removed, so only the manual
            // tab remains and `SelectedTabPageIndex` stays 0.
            if (!_emShowCalculateBlock && tabSelect.TabPages.Count > 1) tabSelect.TabPages.RemoveAt(1);

            // The second tree is bound only when the calculator tab is kept, with the same filters
            // and categories as the first.
            if (this._emShowCalculateBlock)
            {
                this.systemTreeList2.EmOnlyShowUserBlock = this.EmOnlyShowUserBlock;
                this.systemTreeList2.EmOnlyShowSysBlock = this.EmOnlyShowSysBlock;
                if (this._lstBlockTreeListCategoryCodes.Count > 0)
                {
                    this.systemTreeList2.BindSysTreeList(this._lstBlockTreeListCategoryCodes.ToArray());
                }
                else
                {
                    this.systemTreeList2.BindSysTreeList(this._blockTreeListCategoryCode);
                }
            }

            //绑定事件
            BindEvents();

            // Sets the initial focused, selected and lost-focus colours for all three grids; the
            // focus handlers switch them later.
            InitGridViewLayOutViewAllSelect();

            // A view assigned through `CurrentSectorView` before Load is bound now, after the grid
            // styles are set.
            if (this._currentSectorView != null)
            {
                InitData(this._currentSectorView);
            }
        }

        /// <summary>
        /// 绑定事件
        /// </summary>
        private void BindEvents()
        {
            // Tree events arrive in two steps: a click passes the node, then the element table
            // arrives separately through `OnGetBlockElements`.
            systemTreeList.OnTreeListOnceClick += new Event.TreeListCustomEvent.TreeListOnceClickEventHandle(systemTreeList_OnTreeListOnceClick);
            systemTreeList.OnGetBlockElements += new Event.TreeListCustomEvent.GetBlockElementsHandle(systemTreeList_OnGetBlockElements);
            // The second tree's click handler records the node's code-to-name mapping, which its
            // element handler then needs in order to write the condition label.
            systemTreeList2.OnTreeListOnceClick += new Event.TreeListCustomEvent.TreeListOnceClickEventHandle(systemTreeList2_OnTreeListOnceClick);
            systemTreeList2.OnGetBlockElements += new Event.TreeListCustomEvent.GetBlockElementsHandle(systemTreeList2_OnGetBlockElements);
            // These handlers are wired here rather than in the designer, which wires only the OK,
            // Cancel and Load events; `ReleaseEvents` removes them in `Dispose`.
            this.SecurityCodeEdit.EditValueChanged += new System.EventHandler(this.SecurityCodeEdit_EditValueChanged);
            this.SecurityCodeEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SecurityCodeEdit_KeyDown);
            this.SecurityCodeEdit.Leave += new System.EventHandler(this.SecurityCodeEdit_Leave);
            this.SecurityCodeEdit.Enter += new System.EventHandler(this.SecurityCodeEdit_Enter);
            this.tabSelect.Click += new System.EventHandler(this.tabSelect_Click);
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            this.btnCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
            this.btnSubtract.Click += new System.EventHandler(this.btnSubtract_Click);
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.btnCross.Click += new System.EventHandler(this.btnCross_Click);
            this.btnRemoveAll.Click += new System.EventHandler(this.btnRemoveAll_Click);
            this.btnRemoveOne.Click += new System.EventHandler(this.btnRemoveOne_Click);
            this.btnAddOne.Click += new System.EventHandler(this.btnAddOne_Click);
            this.btnAddAll.Click += new System.EventHandler(this.btnAddAll_Click);
            gridView1.LostFocus += new EventHandler(gridView1_LostFocus);
            gridView1.GotFocus += new EventHandler(gridView1_GotFocus);
            gridView2.LostFocus += new EventHandler(gridView2_LostFocus);
            gridView2.GotFocus += new EventHandler(gridView2_GotFocus);
            gridViewResult.LostFocus += new EventHandler(gridViewResult_LostFocus);
            gridViewResult.GotFocus += new EventHandler(gridViewResult_GotFocus);
            gridViewResult.DoubleClick += new EventHandler(gridViewResult_DoubleClick);
            gridView2.DoubleClick += new EventHandler(gridView2_DoubleClick);
            gridView1.DoubleClick += new EventHandler(gridView1_DoubleClick);
        }

        /// <summary>
        /// 判断是否可见OK和cancel按钮
        /// </summary>
        private bool _visibleOKAndClose = true;

        /// <summary>
        /// Read only by the Load handler; use `HideOKConcelButton` to hide the buttons after load.
        /// </summary>
        public bool VisibleOKAndClose
        {
            get { return _visibleOKAndClose; }
            set { _visibleOKAndClose = value; }
        }

        /// <summary>
        /// 隐藏OK和Cancel
        /// </summary>
        public void HideOKConcelButton()
        {
            // Hides the buttons right away, whatever `VisibleOKAndClose` holds.
            this.btnSave.Visible = false;
            this.btnClosed.Visible = false;
        }

        /// <summary>
        /// 查询代码，单击"且"
        /// </summary>
        private void btnCross_Click(object sender, EventArgs e)
        {
            // The button's display text is the operator written into the condition label, and
            // `btnCalculate_Click` matches it against the same three words.
            GenerateCondition(this.btnCross.Text);
        }

        /// <summary>
        /// 生成公式
        /// </summary>
        private void GenerateCondition(string sCalChar)
        {
            // A label with text but no quote holds only the left operand, so the operator is
            // appended in quotes; for example, X becomes X"op".
            if (this.lblCondition.Text != string.Empty && this.lblCondition.Text.IndexOf("\"") < 0)
            {
                // The label format is Left"op"Right; the quotes are the separators that later
                // splits rely on.
                this.lblCondition.Text = String.Format("{0}\"{1}\"", this.lblCondition.Text, sCalChar);
                return;
            }
            // A label that already has an operator has that operator replaced and both operands
            // kept; for example, X"op1"Y split on quotes gives [X, op1, Y], which is rebuilt as
            // X"op2"Y. With an empty label, nothing happens.
            if (this.lblCondition.Text != string.Empty)
            {
                string[] strText = this.lblCondition.Text.Split(new char[] { '\"' });
                this.lblCondition.Text = String.Format("{0}\"{1}\"{2}", strText[0], sCalChar, strText[2]);
            }
        }

        /// <summary>
        /// 查询代码，单击"加"
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            GenerateCondition(this.btnAdd.Text);
        }


        /// <summary>
        /// 查询代码，单击"减"
        /// </summary>
        private void btnSubtract_Click(object sender, EventArgs e)
        {
            GenerateCondition(this.btnSubtract.Text);
        }

        /// <summary>
        /// 查询代码，单击"计算"
        /// </summary>
        private void btnCalculate_Click(object sender, EventArgs e)
        {
            // A complete condition splits into exactly three parts: left name, operator and right
            // name. Any other count means the condition is incomplete, so nothing is calculated.
            string[] strText = this.lblCondition.Text.Split(new char[] { '\"' });
            if (strText.Length != 3) return;

            string sCalculateType = string.Empty;

            // The operator word from the label is mapped to the key that
            // `BindToCalculateSelectBlock` switches on. An unrecognised word leaves the key empty,
            // and the result is then an empty table with the four columns.
            if (strText[1] == "且")
            {
                sCalculateType = "cross";
            }
            else if (strText[1] == "加")
            {
                sCalculateType = "add";
            }
            else if (strText[1] == "减")
            {
                sCalculateType = "substract";
            }

            BindToCalculateSelectBlock(sCalculateType);
        }

        /// <summary>
        /// 查询代码，单击"清除"
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clears the condition but leaves `_dtCalculateData1` and `_dtCalculateData2` as they
            // are; the next block picked with an empty label overwrites the left operand.
            this.lblCondition.Text = string.Empty;
            // Builds an empty table with the same four columns as a calculation result, so the
            // calculation grid keeps its column layout and hidden columns.
            DataTable dt = new DataTable();
            DataColumn column = new DataColumn();
            column.ColumnName = "SECURITYCODE";
            column.DataType = Const.TYPE_String;
            column.Caption = "证券代码";
            dt.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "SECURITYSHORTNAME";
            column.DataType = Const.TYPE_String;
            column.Caption = "证券简称";
            dt.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "PUBLISHCODE";
            column.DataType = Const.TYPE_String;
            column.Caption = "PUBLISHCODE";
            dt.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "CATEGORYCODE";
            column.DataType = Const.TYPE_String;
            column.Caption = "CATEGORYCODE";
            dt.Columns.Add(column);

            this.gcCalculateGrid.BeginUpdate();
            this.gcCalculateGrid.DataSource = dt;
            // Columns are hidden inside Begin/EndUpdate, after the new source has created them.
            this.gridView2.Columns[2].Visible = false;
            this.gridView2.Columns[3].Visible = false;
            this.gcCalculateGrid.EndUpdate();
            ReflashGroupTitle();
        }



        /// <summary>
        /// 查询代码，单击"选择类型"
        /// </summary>
        private void tabSelect_Click(object sender, EventArgs e)
        {
            // Tab index 1 is the calculation tab; only it shows the operator buttons and condition
            // label.
            if (this.tabSelect.SelectedTabPageIndex == 1)
            {
                SetConditionVisibleState(true);
                return;
            }
            SetConditionVisibleState(false);
        }

        /// <summary>
        /// 设置条件区域是否显示
        /// </summary>
        /// <param name="isVisible"></param>
        private void SetConditionVisibleState(bool isVisible)
        {
            // `labelControl1` and the condition controls share the bottom panel, so only one of
            // the two sets is visible at a time.
            this.labelControl1.Visible = !isVisible;
            this.btnCross.Visible = isVisible;
            this.btnAdd.Visible = isVisible;
            this.btnSubtract.Visible = isVisible;
            this.btnCalculate.Visible = isVisible;
            this.btnClear.Visible = isVisible;
            this.lblCondition.Visible = isVisible;
        }

        /// <summary>
        /// 确定按钮点击事件
        /// </summary>
        private void btnSave_Click_1(object sender, EventArgs e)
        {
            // Sets the dialog result on the hosting `EMBaseForm` and then closes it; when the
            // control has no parent form, the click does nothing.
            if (this.ParentForm != null)
            {
                (this.ParentForm as EMBaseForm).DialogResult = DialogResult.OK;
                this.ParentForm.Close();
            }
        }


        /// <summary>
        /// 关闭按钮点击事件
        /// </summary>
        private void btnClosed_Click_1(object sender, EventArgs e)
        {
            // Same as the OK handler, but with `Cancel` as the result.
            if (this.ParentForm != null)
            {
                (this.ParentForm as EMBaseForm).DialogResult = DialogResult.Cancel;
                this.ParentForm.Close();
            }
        }

        #region 证券简称下的文本框输入值

        /// <summary>
        /// 手工选择表格加载事件
        /// </summary>
        private void SecurityCodeEdit_EditValueChanged(object sender, EventArgs e)
        {
            // The placeholder prompt put in by the Leave handler also fires this event; it must
            // not open the suggestion popup.
            if (this.SecurityCodeEdit.Text.Trim() == "在此输入证券简称或编码") return;
            SecuAsstBlockType searchType = SecuAsstBlockType.ALLSTOCK;

            // Builds one combined search type from all configured categories. The first category
            // replaces the `ALLCATEGORY` start value, and later ones are OR-ed in. Once the result
            // is `ALLSTOCK`, it stays and the loop stops. For example, [FUND, BOND] gives
            // FUND|BOND, and [FUND, ALL, BOND] gives ALLSTOCK.
            if (this._lstBlockTreeListCategoryCodes.Count > 0)
            {
                searchType = SecuAsstBlockType.ALLCATEGORY;
                SecuAsstBlockType type = SecuAsstBlockType.ALLCATEGORY;
                foreach (BlockTreeListCategory category in this._lstBlockTreeListCategoryCodes)
                {
                    type = ConvertToSecuAsstBlockType(category);

                    // This check runs before the current type is merged, so a previous `ALLSTOCK`
                    // ends the loop on the next pass.
                    if (searchType == SecuAsstBlockType.ALLSTOCK)
                    {
                        break;
                    }
                    else if (searchType == SecuAsstBlockType.ALLCATEGORY || type == SecuAsstBlockType.ALLSTOCK)
                    {
                        searchType = type;
                    }
                    else
                    {
                        searchType |= type;
                    }
                }
            }
            else
            {
                // With no category list, the single category decides the search type.
                searchType = ConvertToSecuAsstBlockType(this._blockTreeListCategoryCode);
            }

            // Shows the suggestion popup under the text box; when a security is chosen, it calls
            // back into `SecurityCallBack`, because this control passes itself as the callback.
            SecuAsstAPI.Show(this.SecurityCodeEdit, this.SecurityCodeEdit.Parent, this, searchType);
        }

        private SecuAsstBlockType ConvertToSecuAsstBlockType(BlockTreeListCategory type)
        {
            // Categories not listed below keep this default and search all stocks.
            SecuAsstBlockType searchType = SecuAsstBlockType.ALLSTOCK;

            switch (type)
            {
                case BlockTreeListCategory.ALL: searchType = SecuAsstBlockType.ALLSTOCK; break;
                // The stock category combines four share-type flags into one bit mask, so one
                // search covers each of them.
                case BlockTreeListCategory.STOCK: searchType = SecuAsstBlockType.ASHARE | SecuAsstBlockType.LOF | SecuAsstBlockType.HKSHARE | SecuAsstBlockType.GGSHARE; break;
                case BlockTreeListCategory.FUND: searchType = SecuAsstBlockType.FUND; break;
                case BlockTreeListCategory.BOND: searchType = SecuAsstBlockType.BOND; break;
                case BlockTreeListCategory.HKSTOCK: searchType = SecuAsstBlockType.HKSHARE; break;
                case BlockTreeListCategory.FUTURE: searchType = SecuAsstBlockType.FUTRUE; break;
                case BlockTreeListCategory.INDICATOR: searchType = SecuAsstBlockType.INDEX; break;
                case BlockTreeListCategory.MANAGEMONEY: searchType = SecuAsstBlockType.CPRODUCT; break;
                case BlockTreeListCategory.WORLDWIDESTOCK: searchType = SecuAsstBlockType.GGSHARE; break;
            }
            return searchType;
        }

        /// <summary>
        /// 键盘按下事件
        /// </summary>
        private void SecurityCodeEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // Passes keys to the suggestion helper, which handles navigating and choosing in the
            // popup.
            SecuAsstAPI.KeyDownEvent(this.SecurityCodeEdit, e);
        }

        /// <summary>
        /// 离开焦点发生的事件
        /// </summary>
        private void SecurityCodeEdit_Leave(object sender, EventArgs e)
        {
            // An empty box gets the grey placeholder back on leave; `SecurityCodeEdit_Enter`
            // removes it again.
            if (this.SecurityCodeEdit.Text.Trim() == "")
            {
                this.SecurityCodeEdit.Text = "在此输入证券简称或编码";
                this.SecurityCodeEdit.Properties.Appearance.ForeColor = Color.Silver;
            }
        }


        /// <summary>
        /// 焦点进入事件
        /// </summary>
        private void SecurityCodeEdit_Enter(object sender, EventArgs e)
        {
            // Only the exact placeholder is cleared, so real text the user typed stays when focus
            // returns.
            if (this.SecurityCodeEdit.Text.Trim() == "在此输入证券简称或编码")
            {
                this.SecurityCodeEdit.Text = "";
                this.SecurityCodeEdit.Properties.Appearance.ForeColor = Color.Black;
            }
        }
        /// <summary>
        /// 智能提示输入控件回调函数
        /// </summary>
        /// <param name="security"></param>
        public void SecurityCallBack(Security security)
        {
            // Detached while the text is set and cleared below; otherwise each text change would
            // reopen the suggestion popup. It is re-attached at the end, so exactly one
            // subscription remains.
            this.SecurityCodeEdit.EditValueChanged -= new System.EventHandler(this.SecurityCodeEdit_EditValueChanged);
            this.SecurityCodeEdit.Properties.CharacterCasing = CharacterCasing.Upper;
            this.SecurityCodeEdit.Text = security.EmCode;
            // The chosen security is added only if its code is not already in the selection.
            this.AddSecurityToResultGridView(this.SecurityCodeEdit.Text, security.Chinese, security.UserDefine, security.StrTypeCode);
            // Raised even when the code was already present and nothing was added.
            if (BlockElementChangedEvent != null)
            {
                BlockElementChangedEvent();
            }
            ReflashGroupTitle();
            // Clears the box so the next search starts empty.
            this.SecurityCodeEdit.Text = "";
            this.SecurityCodeEdit.EditValueChanged += new System.EventHandler(this.SecurityCodeEdit_EditValueChanged);
        }

        /// <summary>
        /// 添加到相应的列表中
        /// </summary>
        /// <param name="securityId"></param>
        /// <param name="securityName"></param>
        private void AddSecurityToResultGridView(string securityId, string securityName, string securityPublishCode, string categoryCode)
        {
            bool bExist = false;
            DataTable dt = new DataTable();
            // Without a selection, starts a new table with four columns of the default string
            // type; the view is set from it only once a row is actually added.
            if (_currentSectorView == null)
            {
                DataColumn column1 = new DataColumn("SECURITYCODE");
                column1.Caption = "证券代码";
                DataColumn column2 = new DataColumn("SECURITYSHORTNAME");
                column2.Caption = "证券简称";
                DataColumn column3 = new DataColumn("PUBLISHCODE");
                DataColumn column4 = new DataColumn("CATEGORYCODE");
                dt.Columns.AddRange(new DataColumn[] { column1, column2, column3, column4 });
            }
            else if (_currentSectorView != null)
            {
                // Reuses the selection's own table, so the new row is written into the data behind
                // `_currentSectorView` rather than into a copy.
                dt = _currentSectorView.Table;
            }
            if (dt != null)
            {
                // Duplicate check by code in column 0, a linear scan; the same code never appears
                // twice through this path.
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr[0].ToString() == securityId)
                    {
                        bExist = true;
                        break;
                    }
                }
                if (!bExist)
                {
                    DataRow row1 = dt.NewRow();
                    row1["SECURITYCODE"] = securityId;
                    row1["SECURITYSHORTNAME"] = securityName;
                    row1["PUBLISHCODE"] = securityPublishCode;
                    row1["CATEGORYCODE"] = categoryCode;
                    dt.Rows.Add(row1);
                    _currentSectorView = dt.DefaultView;
                    this.gcResult.BeginUpdate();
                    // The grid gets a `ToTable` copy, so the grid and `_currentSectorView` hold
                    // separate tables.
                    this.gcResult.DataSource = _currentSectorView.ToTable();
                    this.gridViewResult.Columns[2].Visible = false;
                    this.gridViewResult.Columns[3].Visible = false;
                    this.gcResult.EndUpdate();
                }
            }
        }

        #endregion
        #region 用户树去绑定产品和指数表格

        /// <summary>
        /// 绑定
        /// </summary>
        private void systemTreeList_OnGetBlockElements(string blockCode, object dtElemets)
        {
            // Records codes already copied, so a block listing the same security more than once
            // yields one row.
            Dictionary<string, Boolean> htTemp = new Dictionary<string, bool>();

            // Starts from an empty formatted table, so a stale or null result still clears the
            // candidate grid.
            DataTable dt = Utility.FormatDataTable();

            DataTable temp = dtElemets as DataTable;
            try
            {
                // Rows are copied only if this block is still the tree's selected one; elements
                // that arrive after the user has moved to another block are dropped.
                if (temp != null && this.systemTreeList.SelectSectorID == blockCode)
                {
                    foreach (DataRow row in temp.Rows)
                    {
                        if (!htTemp.ContainsKey(row["SECURITYCODE"].ToString()))
                        {
                            DataRow row2 = dt.NewRow();
                            row2["SECURITYCODE"] = row["SECURITYCODE"].ToString();
                            row2["SECURITYSHORTNAME"] = row["SECURITYSHORTNAME"].ToString();
                            row2["PUBLISHCODE"] = row["PUBLISHCODE"].ToString();
                            row2["CATEGORYCODE"] = row["CATEGORYCODE"].ToString();
                            dt.Rows.Add(row2);

                            htTemp[row["SECURITYCODE"].ToString()] = true;
                        }
                    }
                }

                // `BeginInvoke` queues the grid update on the control's UI thread and returns at
                // once, so the handler does not wait for the redraw.
                this.BeginInvoke(new RefreshFormDelegate(this.RefreshForm), dt);
            }
            finally
            {
                // The incoming table is disposed here, after its rows have been copied into `dt`,
                // which is the only table handed on.
                Utility.DisposeDataTable(temp);
                if (htTemp != null) { htTemp.Clear();htTemp = null; }
                blockCode = null;
            }
        }

        public delegate void RefreshFormDelegate(DataTable dt);

        /// <summary>
        /// Runs on the UI thread through `BeginInvoke`; it owns the candidate grid's table from
        /// then on.
        /// </summary>
        public void RefreshForm(DataTable dt)
        {
            this.gcManualGrid.BeginUpdate();
            // The previous table is disposed before the new one is bound; setting the source to
            // null in between drops the grid's hold on the old data.
            Utility.DisposeDataTable(this.gcManualGrid.DataSource as DataTable);
            this.gcManualGrid.RefreshDataSource();
            this.gcManualGrid.DataSource = null;
            this.gcManualGrid.DataSource = dt;
            this.gridView1.Columns[2].Visible = false;
            this.gridView1.Columns[3].Visible = false;
            this.gcManualGrid.EndUpdate();

            ReflashGroupTitle();
        }

        private void systemTreeList2_OnGetBlockElements(string blockCode, object dtElemets)
        {
            // A null or non-table argument gives a null `temp`, so no operand is stored, but the
            // label can still change.
            DataTable temp = dtElemets as DataTable;

            // A label with no quote, empty or holding only a left name, means this pick sets the
            // left operand; the block name replaces the label text.
            if (this.lblCondition.Text == "" || this.lblCondition.Text.IndexOf("\"") < 0)
            {
                // The name comes from `NodeCodeNameMapping`, filled by the click handler. If the
                // click has not recorded this code, the label stays unchanged while the data is
                // still stored.
                if (NodeCodeNameMapping.ContainsKey(blockCode))
                {
                    this.lblCondition.Text = NodeCodeNameMapping[blockCode];
                }

                if (temp != null && this.systemTreeList2.SelectSectorID == blockCode)
                {
                    // `Clone` copies only the schema; each row is then copied by `ItemArray` into
                    // a table that outlives the disposable `temp`.
                    this._dtCalculateData1 = temp.Clone();
                    foreach (DataRow dr in temp.Rows)
                    {
                        DataRow newDr = this._dtCalculateData1.NewRow();
                        newDr.ItemArray = dr.ItemArray;
                        this._dtCalculateData1.Rows.Add(newDr);
                    }
                }
            }
            else
            {
                // A label ending in the closing quote, such as X"op", has no right operand yet, so
                // the name is appended to give X"op"Y.
                if (this.lblCondition.Text.Length == this.lblCondition.Text.LastIndexOf("\"") + 1)
                {
                    if (NodeCodeNameMapping.ContainsKey(blockCode))
                    {
                        this.lblCondition.Text += NodeCodeNameMapping[blockCode];
                    }
                }
                else
                {
                    // A complete label gets its right name replaced; for example, X"op"Y with Z
                    // picked becomes X"op"Z.
                    string[] strText = this.lblCondition.Text.Split(new char[] { '\"' });
                    if (NodeCodeNameMapping.ContainsKey(blockCode))
                    {
                        this.lblCondition.Text = String.Format("{0}\"{1}\"{2}", strText[0], strText[1], NodeCodeNameMapping[blockCode]);
                    }
                }
                this._dtCalculateData2 = null;
                if (temp != null && this.systemTreeList2.SelectSectorID == blockCode)
                {
                    this._dtCalculateData2 = temp.Clone();
                    foreach (DataRow dr in temp.Rows)
                    {
                        DataRow newDr = this._dtCalculateData2.NewRow();
                        newDr.ItemArray = dr.ItemArray;
                        this._dtCalculateData2.Rows.Add(newDr);
                    }
                }
            }
        }

        /// <summary>
        /// Maps the second tree's node codes to display names for the condition label; entries are
        /// added on click and never replaced.
        /// </summary>
        IDictionary<string, string> NodeCodeNameMapping = new Dictionary<string, string>();

        #endregion

        /// <summary>
        /// 自定义表格选中行效果
        /// </summary>
        public void InitGridViewLayOutViewAllSelect()
        {
            // Sets the initial focus look; the GotFocus and LostFocus handlers below switch
            // between the selected and lost-focus colours.
            this.gridViewResult.FocusRectStyle = DrawFocusRectStyle.CellFocus;
            this.gridViewResult.Appearance.FocusedCell.BackColor = Const.LostFocusBackColor;
            this.gridViewResult.Appearance.FocusedCell.ForeColor = Const.LostFocusForeColor;
            this.gridViewResult.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridViewResult.Appearance.FocusedCell.Options.UseForeColor = true;

            this.gridViewResult.Appearance.FocusedRow.BackColor = EMColor.TableSelectedRowBackColor;
            this.gridViewResult.Appearance.FocusedRow.ForeColor = EMColor.TableSelectedRowForeColor;
            this.gridViewResult.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewResult.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridViewResult.Appearance.GroupPanel.BackColor = EMColor.TableSelectedRowBackColor;
            this.gridViewResult.Appearance.GroupPanel.Options.UseBackColor = true;

            this.gridViewResult.FocusRectStyle = DrawFocusRectStyle.CellFocus;
            this.gridViewResult.Appearance.HideSelectionRow.BackColor = TorroVan.Comm.Const.LostFocusBackColor;
            this.gridViewResult.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gridViewResult.Appearance.HideSelectionRow.ForeColor = TorroVan.Comm.Const.LostFocusForeColor;

            //计算后，生成表格数据样式
            this.gridView2.FocusRectStyle = DrawFocusRectStyle.CellFocus;
            this.gridView2.Appearance.FocusedCell.BackColor = Const.LostFocusBackColor;
            this.gridView2.Appearance.FocusedCell.ForeColor = Const.LostFocusForeColor;
            this.gridView2.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridView2.Appearance.FocusedCell.Options.UseForeColor = true;

            this.gridView2.Appearance.FocusedRow.BackColor = EMColor.TableSelectedRowBackColor;
            this.gridView2.Appearance.FocusedRow.ForeColor = EMColor.TableSelectedRowForeColor;
            this.gridView2.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridView2.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridView2.Appearance.GroupPanel.BackColor = EMColor.TableSelectedRowBackColor;
            this.gridView2.Appearance.GroupPanel.Options.UseBackColor = true;

            this.gridView2.FocusRectStyle = DrawFocusRectStyle.CellFocus;
            this.gridView2.Appearance.HideSelectionRow.BackColor = TorroVan.Comm.Const.LostFocusBackColor;
            this.gridView2.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gridView2.Appearance.HideSelectionRow.ForeColor = TorroVan.Comm.Const.LostFocusForeColor;

            //手工选择，生成表格数据样式
            this.gridView1.FocusRectStyle = DrawFocusRectStyle.CellFocus;
            this.gridView1.Appearance.FocusedCell.BackColor = Const.LostFocusBackColor;
            this.gridView1.Appearance.FocusedCell.ForeColor = Const.LostFocusForeColor;
            this.gridView1.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridView1.Appearance.FocusedCell.Options.UseForeColor = true;

            this.gridView1.Appearance.FocusedRow.BackColor = EMColor.TableSelectedRowBackColor;
            this.gridView1.Appearance.FocusedRow.ForeColor = EMColor.TableSelectedRowForeColor;
            this.gridView1.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridView1.Appearance.FocusedRow.Options.UseForeColor = true;

            this.gridView1.Appearance.GroupPanel.BackColor = EMColor.TableSelectedRowBackColor;
            this.gridView1.Appearance.GroupPanel.Options.UseBackColor = true;

            this.gridView1.FocusRectStyle = DrawFocusRectStyle.CellFocus;
            this.gridView1.Appearance.HideSelectionRow.BackColor = TorroVan.Comm.Const.LostFocusBackColor;
            this.gridView1.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gridView1.Appearance.HideSelectionRow.ForeColor = TorroVan.Comm.Const.LostFocusForeColor;
        }

        /// <summary>
        /// 系统级别板块请典了方法
        /// </summary>
        private void ReleaseEvents()
        {
            try
            {
                // The element handlers added in `BindEvents` for both trees are not removed here;
                // only the listed handlers are.
                systemTreeList.OnTreeListOnceClick -= new Event.TreeListCustomEvent.TreeListOnceClickEventHandle(systemTreeList_OnTreeListOnceClick);
                systemTreeList2.OnTreeListOnceClick -= new Event.TreeListCustomEvent.TreeListOnceClickEventHandle(systemTreeList2_OnTreeListOnceClick);
                this.SecurityCodeEdit.EditValueChanged -= new System.EventHandler(this.SecurityCodeEdit_EditValueChanged);
                this.SecurityCodeEdit.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.SecurityCodeEdit_KeyDown);
                this.SecurityCodeEdit.Leave -= new System.EventHandler(this.SecurityCodeEdit_Leave);
                this.SecurityCodeEdit.Enter -= new System.EventHandler(this.SecurityCodeEdit_Enter);
                this.tabSelect.Click -= new System.EventHandler(this.tabSelect_Click);
                this.btnClear.Click -= new System.EventHandler(this.btnClear_Click);
                this.btnCalculate.Click -= new System.EventHandler(this.btnCalculate_Click);
                this.btnSubtract.Click -= new System.EventHandler(this.btnSubtract_Click);
                this.btnAdd.Click -= new System.EventHandler(this.btnAdd_Click);
                this.btnCross.Click -= new System.EventHandler(this.btnCross_Click);
                this.btnRemoveAll.Click -= new System.EventHandler(this.btnRemoveAll_Click);
                this.btnRemoveOne.Click -= new System.EventHandler(this.btnRemoveOne_Click);
                this.btnAddOne.Click -= new System.EventHandler(this.btnAddOne_Click);
                this.btnAddAll.Click -= new System.EventHandler(this.btnAddAll_Click);
                gridView1.LostFocus -= new EventHandler(gridView1_LostFocus);
                gridView1.GotFocus -= new EventHandler(gridView1_GotFocus);
                gridView2.LostFocus -= new EventHandler(gridView2_LostFocus);
                gridView2.GotFocus -= new EventHandler(gridView2_GotFocus);
                gridViewResult.LostFocus -= new EventHandler(gridViewResult_LostFocus);
                gridViewResult.GotFocus -= new EventHandler(gridViewResult_GotFocus);
                gridViewResult.DoubleClick -= new EventHandler(gridViewResult_DoubleClick);
                gridView2.DoubleClick -= new EventHandler(gridView2_DoubleClick);
                // Errors while detaching are swallowed, so `Dispose` carries on freeing the
                // controls.
                gridView1.DoubleClick -= new EventHandler(gridView1_DoubleClick);
            }
            catch (Exception)
            {

            }
        }

        private void systemTreeList_OnTreeListOnceClick(object sender, MouseEventArgs eventArgs, BindingType rows)
        {
            // Has no effect: the manual tree's elements arrive through
            // `systemTreeList_OnGetBlockElements`.
            if (rows == null) return;
        }

        private void systemTreeList2_OnTreeListOnceClick(object sender, MouseEventArgs eventArgs, BindingType rows)
        {
            if (rows == null) return;

            // Keeps the first name seen for each code; later clicks on the same code don't
            // overwrite it.
            if (!NodeCodeNameMapping.ContainsKey(rows.ID))
            {
                NodeCodeNameMapping.Add(rows.ID, rows.Name);
            }
        }

        private void BindToCalculateSelectBlock(string sCalculateType)
        {
            string[] strText = this.lblCondition.Text.Split(new char[] { '\"' });
            // A calculation needs a complete Left"op"Right label and both operand tables,
            // otherwise it does nothing and the old result stays.
            if (strText.Length != 3 || this._dtCalculateData1 == null || this._dtCalculateData2 == null) return;
            Dictionary<string, bool> htTemp = new Dictionary<string, bool>();
            DataTable dt = new DataTable();
            DataColumn column = new DataColumn();
            column.ColumnName = "SECURITYCODE";
            column.DataType = Const.TYPE_String;
            column.Caption = "证券代码";
            dt.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "SECURITYSHORTNAME";
            column.DataType = Const.TYPE_String;
            column.Caption = "证券简称";
            dt.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "PUBLISHCODE";
            column.DataType = Const.TYPE_String;
            column.Caption = "PUBLISHCODE";
            dt.Columns.Add(column);

            //增加分类
            column = new DataColumn();
            column.ColumnName = "CATEGORYCODE";
            column.DataType = Const.TYPE_String;
            column.Caption = "CATEGORYCODE";
            dt.Columns.Add(column);

            // The primary key on code makes `Rows.Add` throw on a duplicate code and lets the
            // subtraction find rows by `Rows.Find`; `htTemp` keeps each code from being added
            // twice.
            dt.PrimaryKey = new DataColumn[] { dt.Columns["SECURITYCODE"] };
            // Union. With left {A,B,C} and right {B,D}, the result is A, B, C, D: left rows first,
            // then right rows whose codes are not yet present.
            if (sCalculateType == "add")
            {
                foreach (DataRow row in _dtCalculateData1.Rows)
                {
                    if (!htTemp.ContainsKey(row["SECURITYCODE"].ToString()))
                    {
                        DataRow row2 = dt.NewRow();
                        row2["SECURITYCODE"] = row["SECURITYCODE"].ToString();
                        row2["SECURITYSHORTNAME"] = row["SECURITYSHORTNAME"].ToString();
                        row2["PUBLISHCODE"] = row["PUBLISHCODE"].ToString();
                        row2["CATEGORYCODE"] = row["CATEGORYCODE"].ToString();
                        dt.Rows.Add(row2);
                        htTemp[row["SECURITYCODE"].ToString()] = true;
                    }
                }

                foreach (DataRow row in _dtCalculateData2.Rows)
                {
                    if (!htTemp.ContainsKey(row["SECURITYCODE"].ToString()))
                    {
                        DataRow row2 = dt.NewRow();
                        row2["SECURITYCODE"] = row["SECURITYCODE"].ToString();
                        row2["SECURITYSHORTNAME"] = row["SECURITYSHORTNAME"].ToString();
                        row2["PUBLISHCODE"] = row["PUBLISHCODE"].ToString();
                        row2["CATEGORYCODE"] = row["CATEGORYCODE"].ToString();
                        dt.Rows.Add(row2);
                        htTemp[row["SECURITYCODE"].ToString()] = true;
                    }
                }
            }
            else if (sCalculateType == "cross")
            {
                foreach (DataRow row in _dtCalculateData1.Rows)
                {
                    if (!htTemp.ContainsKey(row["SECURITYCODE"].ToString()))
                    {
                        htTemp[row["SECURITYCODE"].ToString()] = true;
                    }
                }

                foreach (DataRow row in _dtCalculateData2.Rows)
                {
                    if (htTemp.ContainsKey(row["SECURITYCODE"].ToString()))
                    {
                        DataRow row2 = dt.NewRow();
                        row2["SECURITYCODE"] = row["SECURITYCODE"].ToString();
                        row2["SECURITYSHORTNAME"] = row["SECURITYSHORTNAME"].ToString();
                        row2["PUBLISHCODE"] = row["PUBLISHCODE"].ToString();
                        row2["CATEGORYCODE"] = row["CATEGORYCODE"].ToString();
                        dt.Rows.Add(row2);
                        // Removing the code means a repeat of it in the right table is not added
                        // again, which would break the primary key.
                        htTemp.Remove(row["SECURITYCODE"].ToString());
                    }
                }
            }
            else if (sCalculateType == "substract")
            {
                foreach (DataRow row in _dtCalculateData1.Rows)
                {
                    if (!htTemp.ContainsKey(row["SECURITYCODE"].ToString()))
                    {
                        DataRow row2 = dt.NewRow();
                        row2["SECURITYCODE"] = row["SECURITYCODE"].ToString();
                        row2["SECURITYSHORTNAME"] = row["SECURITYSHORTNAME"].ToString();
                        row2["PUBLISHCODE"] = row["PUBLISHCODE"].ToString();
                        row2["CATEGORYCODE"] = row["CATEGORYCODE"].ToString();
                        dt.Rows.Add(row2);
                        htTemp[row["SECURITYCODE"].ToString()] = true;
                    }
                }
                foreach (DataRow row in _dtCalculateData2.Rows)
                {
                    if (htTemp.ContainsKey(row["SECURITYCODE"].ToString()))
                    {
                        // The code is in htTemp only if it was added above, so Find returns that
                        // row. Once removed, the code leaves htTemp, so a repeat of the code in the
                        // second operand is skipped.
                        DataRow row2 = dt.Rows.Find(row["SECURITYCODE"].ToString());
                        dt.Rows.Remove(row2);
                        htTemp.Remove(row["SECURITYCODE"].ToString());
                    }
                }
            }
            // The result table becomes the calculation grid's source; the selection changes only
            // when these rows are moved across.
            this.gcCalculateGrid.BeginUpdate();
            this.gcCalculateGrid.DataSource = dt;
            this.gridView2.Columns[2].Visible = false;
            this.gridView2.Columns[3].Visible = false;
            this.gcCalculateGrid.EndUpdate();

            ReflashGroupTitle();
        }

        /// <summary>
        /// 重绘界面数量信息
        /// </summary>
        private void ReflashGroupTitle()
        {
            // Only the active tab's candidate title is refreshed; the other keeps its last count
            // until it is shown and refreshed.
            if (this.tabSelect.SelectedTabPageIndex == 0)
            {
                if (this.gridView1.RowCount > 0)
                {
                    this.gcManualSelect.Text = string.Format("待选产品列表 (总数:{0})", this.gridView1.RowCount);
                }
                else
                {
                    this.gcManualSelect.Text = string.Format("待选产品列表 (总数:{0})", 0);
                }
            }
            else
            {
                this.gcCalculateSelect.Text = string.Format("待选产品列表 (总数:{0})", this.gridView2.RowCount);
            }

            // The selection title is left unchanged while no selection exists.
            if (this.CurrentSectorView != null)
            {
                this.groupControl2.Text = string.Format("已选产品列表 (总数:{0})", CurrentSectorView.Count);
            }
        }

        /// <summary>
        ///格式化
        /// </summary>
        /// <returns></returns>
        private DataTable FormatDataTable()
        {
            // Unlike the designer-free tables in the add paths, these columns are typed through
            // `Const.TYPE_String`, and only the first two get captions.
            DataTable dt = new DataTable();

            DataColumn column = new DataColumn("SECURITYCODE");
            column.Caption = "证券代码";
            column.DataType = Const.TYPE_String;
            dt.Columns.Add(column);

            column = new DataColumn("SECURITYSHORTNAME");
            column.DataType = Const.TYPE_String;
            column.Caption = "证券简称";
            dt.Columns.Add(column);

            column = new DataColumn("PUBLISHCODE");
            column.DataType = Const.TYPE_String;
            dt.Columns.Add(column);

            column = new DataColumn("CATEGORYCODE");
            column.DataType = Const.TYPE_String;
            dt.Columns.Add(column);
            return dt;
        }

        #region 单个添加或者全部添加

        /// <summary>
        /// 根据选择叠加的方式,单个添加
        /// </summary>
        private void btnAddOne_Click(object sender, EventArgs e)
        {
            // The source grid follows the active tab: tab 0 is the manual candidates and tab 1 the
            // calculation result.
            GridView gridView;
            if (this.tabSelect.SelectedTabPageIndex == 0)
            {
                gridView = this.gridView1;
            }
            else
            {
                gridView = this.gridView2;
            }
            // Each selected row goes through `AddSecurityToResultGridView`, so codes already in
            // the selection are skipped one by one.
            int[] rows = gridView.GetSelectedRows();
            DataTable dt = new DataTable();
            if (CurrentSectorView == null)
            {
                DataColumn dc1 = new DataColumn("SECURITYCODE");
                dc1.Caption = "证券代码";
                DataColumn dc2 = new DataColumn("SECURITYSHORTNAME");
                dc2.Caption = "证券简称";
                DataColumn dc3 = new DataColumn("PUBLISHCODE");
                dc3.Caption = "PUBLISHCODE";
                DataColumn dc4 = new DataColumn("CATEGORYCODE");
                dt.Columns.AddRange(new DataColumn[] { dc1, dc2, dc3, dc4 });
            }
            else
            {
                dt = CurrentSectorView.ToTable();
            }

            String securityId = "";
            String securityName = "";
            String securityPublishCode = "";
            String categoryCode = "";
            foreach (int row in rows)
            {
                securityId = gridView.GetRowCellValue(row, "SECURITYCODE").ToString();
                securityName = gridView.GetRowCellValue(row, "SECURITYSHORTNAME").ToString();
                securityPublishCode = gridView.GetRowCellValue(row, "PUBLISHCODE").ToString();
                categoryCode = gridView.GetRowCellValue(row, "CATEGORYCODE").ToString();
                AddSecurityToResultGridView(securityId, securityName, securityPublishCode, categoryCode);
            }
            ReflashGroupTitle();
            // Raised once after the whole batch, not per row.
            if (BlockElementChangedEvent != null)
            {
                BlockElementChangedEvent();
            }
        }

        /// <summary>
        /// 单个减掉
        /// </summary>
        private void btnRemoveOne_Click(object sender, EventArgs e)
        {
            if (this.CurrentSectorView != null)
            {
                // Works on a copy of the selection; the copy becomes the new selection, so no
                // other holder of the old view sees the removal.
                DataTable tempTable = CurrentSectorView.ToTable();
                int[] rows = gridViewResult.GetSelectedRows();
                // Selected row handles are used as table indexes. Removing from the highest index
                // down keeps the lower ones valid; for example, handles [3,1] are sorted to [1,3]
                // and removed as 3, then 1.
                Array.Sort(rows);

                for (int i = rows.Length - 1; i >= 0; i--)
                {
                    tempTable.Rows.RemoveAt(rows[i]);
                }
                this.gcResult.BeginUpdate();
                this.gcResult.DataSource = tempTable;
                this.gridViewResult.Columns[2].Visible = false;
                this.gridViewResult.Columns[3].Visible = false;
                this.gcResult.EndUpdate();
                // The selection is replaced by the copy's view, so later adds write into the table
                // now shown.
                this._currentSectorView = tempTable.DefaultView;
                if (BlockElementChangedEvent != null)
                {
                    BlockElementChangedEvent();
                }
            }
            ReflashGroupTitle();
        }

        /// <summary>
        /// 根据选择叠加的方式,单个全部添加
        /// </summary>
        private void btnAddAll_Click(object sender, EventArgs e)
        {
            GridView gridView;
            if (this.tabSelect.SelectedTabPageIndex == 0)
            {
                gridView = this.gridView1;
            }
            else
            {
                gridView = this.gridView2;
            }

            // Holds the codes already in the result grid, read from the grid rather than from the
            // selection's table.
            Dictionary<string, string> htTemp = new Dictionary<string, string>();
            DataTable dt = new DataTable();
            if (CurrentSectorView == null)
            {
                DataColumn dc1 = new DataColumn("SECURITYCODE");
                DataColumn dc2 = new DataColumn("SECURITYSHORTNAME");
                DataColumn dc3 = new DataColumn("PUBLISHCODE");
                DataColumn dc4 = new DataColumn("CATEGORYCODE");
                dt.Columns.AddRange(new DataColumn[] { dc1, dc2, dc3, dc4 });
            }
            else
            {
                dt = CurrentSectorView.ToTable();
            }

            if (this.gridViewResult.DataSource != null)
            {
                for (int index = 0; index < this.gridViewResult.RowCount; index++)
                {
                    string securityId = this.gridViewResult.GetRowCellValue(index, "SECURITYCODE").ToString();
                    string securityName = this.gridViewResult.GetRowCellValue(index, "SECURITYSHORTNAME").ToString();
                    if (!htTemp.ContainsKey(securityId))
                    {
                        htTemp.Add(securityId, securityName);
                    }
                }
            }

            // Appends every candidate row whose code is not already selected; for example,
            // selected {A} and candidates {A,B,C} add B and C.
            for (int i = 0; i < gridView.RowCount; i++)
            {
                if (!htTemp.ContainsKey(gridView.GetRowCellValue(i, "SECURITYCODE").ToString()))
                {
                    string securityId = gridView.GetRowCellValue(i, "SECURITYCODE").ToString();
                    string securityName = gridView.GetRowCellValue(i, "SECURITYSHORTNAME").ToString();
                    string securityPublishCode = gridView.GetRowCellValue(i, "PUBLISHCODE").ToString();
                    string categoryCode = gridView.GetRowCellValue(i, "CATEGORYCODE").ToString();
                    DataRow dr = dt.NewRow();
                    dr["SECURITYCODE"] = securityId;
                    dr["SECURITYSHORTNAME"] = securityName;
                    dr["PUBLISHCODE"] = securityPublishCode;
                    dr["CATEGORYCODE"] = categoryCode;
                    dt.Rows.Add(dr);

                }
            }
            // Captions are set after the rows are added, so they apply both to a new table and to
            // a copied one.
            dt.Columns[0].Caption = "证券代码";
            dt.Columns[1].Caption = "证券简称";
            // Unlike `AddSecurityToResultGridView`, here the grid and the selection share one
            // table.
            this._currentSectorView = dt.DefaultView;
            this.gcResult.BeginUpdate();
            this.gcResult.DataSource = dt;
            this.gridViewResult.Columns[2].Visible = false;
            this.gridViewResult.Columns[3].Visible = false;
            this.gcResult.EndUpdate();
            ReflashGroupTitle();
            if (BlockElementChangedEvent != null)
            {
                BlockElementChangedEvent();
            }
        }

        /// <summary>
        /// 全部减掉
        /// </summary>
        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            if (this.CurrentSectorView != null)
            {
                // Clears the rows of the selection's own table, so the view stays valid with zero
                // rows and a later add reuses its columns.
                this._currentSectorView.Table.Clear();
                this.gcResult.BeginUpdate();
                this.gcResult.DataSource = this._currentSectorView.ToTable();
                this.gridViewResult.Columns[2].Visible = false;
                this.gridViewResult.Columns[3].Visible = false;
                this.gcResult.EndUpdate();
                if (BlockElementChangedEvent != null)
                {
                    BlockElementChangedEvent();
                }
                ReflashGroupTitle();
            }
        }
        #endregion

        #region 双击事件

        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            // Same as the single-add button, but always from the manual candidate grid.
            int[] rows = this.gridView1.GetSelectedRows();
            DataTable dt = new DataTable();
            if (CurrentSectorView == null)
            {
                DataColumn dc1 = new DataColumn("SECURITYCODE");
                dc1.Caption = "证券代码";
                DataColumn dc2 = new DataColumn("SECURITYSHORTNAME");
                dc2.Caption = "证券简称";
                DataColumn dc3 = new DataColumn("PUBLISHCODE");
                DataColumn dc4 = new DataColumn("CATEGORYCODE");
                dt.Columns.AddRange(new DataColumn[] { dc1, dc2, dc3, dc4 });
            }
            else
            {
                dt = CurrentSectorView.ToTable();
            }

            String securityId = "";
            String securityName = "";
            String securityPublishCode = "";
            String categoryCode = "";
            foreach (int row in rows)
            {
                securityId = this.gridView1.GetRowCellValue(row, "SECURITYCODE").ToString();
                securityName = this.gridView1.GetRowCellValue(row, "SECURITYSHORTNAME").ToString();
                securityPublishCode = this.gridView1.GetRowCellValue(row, "PUBLISHCODE").ToString();
                categoryCode = this.gridView1.GetRowCellValue(row, "CATEGORYCODE").ToString();
                AddSecurityToResultGridView(securityId, securityName, securityPublishCode, categoryCode);
            }
            if (BlockElementChangedEvent != null)
            {
                BlockElementChangedEvent();
            }
            ReflashGroupTitle();
        }

        void gridView2_DoubleClick(object sender, EventArgs e)
        {
            // Same as the single-add button, but always from the calculation grid.
            int[] rows = this.gridView2.GetSelectedRows();
            DataTable dt = new DataTable();
            if (CurrentSectorView == null)
            {
                DataColumn dc1 = new DataColumn("SECURITYCODE");
                dc1.Caption = "证券代码";
                DataColumn dc2 = new DataColumn("SECURITYSHORTNAME");
                dc2.Caption = "证券简称";
                DataColumn dc3 = new DataColumn("PUBLISHCODE");
                DataColumn dc4 = new DataColumn("CATEGORYCODE");
                dt.Columns.AddRange(new DataColumn[] { dc1, dc2, dc3, dc4 });
            }
            else
            {
                dt = CurrentSectorView.ToTable();
            }

            String securityId = "";
            String securityName = "";
            String securityPublishCode = "";
            String categoryCode = "";
            foreach (int row in rows)
            {
                securityId = this.gridView2.GetRowCellValue(row, "SECURITYCODE").ToString();
                securityName = this.gridView2.GetRowCellValue(row, "SECURITYSHORTNAME").ToString();
                securityPublishCode = this.gridView2.GetRowCellValue(row, "PUBLISHCODE").ToString();
                categoryCode = this.gridView2.GetRowCellValue(row, "CATEGORYCODE").ToString();
                AddSecurityToResultGridView(securityId, securityName, securityPublishCode, categoryCode);
            }
            if (BlockElementChangedEvent != null)
            {
                BlockElementChangedEvent();
            }
            ReflashGroupTitle();
        }

        void gridViewResult_DoubleClick(object sender, EventArgs e)
        {
            if (this.CurrentSectorView != null)
            {
                // Same removal as `btnRemoveOne_Click`: selected rows are deleted from a copy in
                // descending index order, and the copy becomes the selection.
                DataTable tempTable = CurrentSectorView.ToTable();
                int[] rows = gridViewResult.GetSelectedRows();
                Array.Sort(rows);

                for (int i = rows.Length - 1; i >= 0; i--)
                {
                    tempTable.Rows.RemoveAt(rows[i]);
                }
                this.gcResult.BeginUpdate();
                this.gcResult.DataSource = tempTable;
                this.gridViewResult.Columns[2].Visible = false;
                this.gridViewResult.Columns[3].Visible = false;
                this.gcResult.EndUpdate();
                this._currentSectorView = tempTable.DefaultView;
                if (BlockElementChangedEvent != null)
                {
                    BlockElementChangedEvent();
                }
            }
            ReflashGroupTitle();
        }
        #endregion
        #region 获得失去焦点改变背景色

        /// <summary>
        /// Focused cells take the selected-row colours while the grid has focus and switch back to
        /// the lost-focus colours in `gridViewResult_LostFocus`.
        /// </summary>
        void gridViewResult_GotFocus(object sender, EventArgs e)
        {
            this.gridViewResult.FocusRectStyle = DrawFocusRectStyle.CellFocus;
            this.gridViewResult.Appearance.FocusedCell.BackColor = EMColor.TableSelectedRowBackColor;
            this.gridViewResult.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridViewResult.Appearance.FocusedCell.ForeColor = EMColor.TableSelectedRowForeColor;
            this.gridViewResult.Appearance.FocusedCell.Options.UseForeColor = true;
        }

        /// <summary>
        /// Restores the lost-focus colours, including for the selection shown while the grid lacks
        /// focus.
        /// </summary>
        void gridViewResult_LostFocus(object sender, EventArgs e)
        {
            this.gridViewResult.FocusRectStyle = DrawFocusRectStyle.CellFocus;
            this.gridViewResult.Appearance.FocusedCell.BackColor = TorroVan.Comm.Const.LostFocusBackColor;
            this.gridViewResult.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridViewResult.Appearance.FocusedCell.ForeColor = TorroVan.Comm.Const.LostFocusForeColor;
            this.gridViewResult.Appearance.FocusedCell.Options.UseForeColor = true;
            this.gridViewResult.Appearance.HideSelectionRow.BackColor = TorroVan.Comm.Const.LostFocusBackColor;
            this.gridViewResult.Appearance.HideSelectionRow.ForeColor = TorroVan.Comm.Const.LostFocusForeColor;
            this.gridViewResult.Appearance.HideSelectionRow.Options.UseForeColor = true;
        }

        void gridView2_GotFocus(object sender, EventArgs e)
        {
            this.gridView2.FocusRectStyle = DrawFocusRectStyle.CellFocus;
            this.gridView2.Appearance.FocusedCell.BackColor = EMColor.TableSelectedRowBackColor;
            this.gridView2.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridView2.Appearance.FocusedCell.ForeColor = EMColor.TableSelectedRowForeColor;
            this.gridView2.Appearance.FocusedCell.Options.UseForeColor = true;
        }

        void gridView2_LostFocus(object sender, EventArgs e)
        {
            this.gridView2.FocusRectStyle = DrawFocusRectStyle.CellFocus;
            this.gridView2.Appearance.FocusedCell.BackColor = TorroVan.Comm.Const.LostFocusBackColor;
            this.gridView2.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridView2.Appearance.FocusedCell.ForeColor = TorroVan.Comm.Const.LostFocusForeColor;
            this.gridView2.Appearance.FocusedCell.Options.UseForeColor = true;
            this.gridView2.Appearance.HideSelectionRow.BackColor = TorroVan.Comm.Const.LostFocusBackColor;
            this.gridView2.Appearance.HideSelectionRow.ForeColor = TorroVan.Comm.Const.LostFocusForeColor;
            this.gridView2.Appearance.HideSelectionRow.Options.UseForeColor = true;
        }

        void gridView1_GotFocus(object sender, EventArgs e)
        {
            this.gridView1.FocusRectStyle = DrawFocusRectStyle.CellFocus;
            this.gridView1.Appearance.FocusedCell.BackColor = EMColor.TableSelectedRowBackColor;
            this.gridView1.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridView1.Appearance.FocusedCell.ForeColor = EMColor.TableSelectedRowForeColor;
            this.gridView1.Appearance.FocusedCell.Options.UseForeColor = true;
        }

        void gridView1_LostFocus(object sender, EventArgs e)
        {
            this.gridView1.FocusRectStyle = DrawFocusRectStyle.CellFocus;
            this.gridView1.Appearance.FocusedCell.BackColor = TorroVan.Comm.Const.LostFocusBackColor;
            this.gridView1.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridView1.Appearance.FocusedCell.ForeColor = TorroVan.Comm.Const.LostFocusForeColor;
            this.gridView1.Appearance.FocusedCell.Options.UseForeColor = true;
            this.gridView1.Appearance.HideSelectionRow.BackColor = TorroVan.Comm.Const.LostFocusBackColor;
            this.gridView1.Appearance.HideSelectionRow.ForeColor = TorroVan.Comm.Const.LostFocusForeColor;
            this.gridView1.Appearance.HideSelectionRow.Options.UseForeColor = true;
        }
        #endregion

        /// <summary>
        /// 释放方法
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Nulls each entry and drops the list, so the binding items are no longer
                    // reachable from this control.
                    if (_list != null)
                    {
                        for (int i = 0; i < _list.Count; i++)
                        {
                            _list[i] = null;
                        }
                        _list.Clear();
                        _list = null;
                    }
                    // The two operand tables are disposed here, since this control owns them.
                    Utility.DisposeDataTable(this._dtCalculateData1);
                    Utility.DisposeDataTable(this._dtCalculateData2);
                    if (_currentSectorViewReadToChoose != null)
                    {
                        _currentSectorViewReadToChoose.Dispose();
                        _currentSectorViewReadToChoose = null;
                    }

                    if (this.NodeCodeNameMapping != null)
                    {
                        this.NodeCodeNameMapping.Clear();
                        this.NodeCodeNameMapping = null;
                    }

                    // Handlers are detached before their controls are disposed below.
                    this.ReleaseEvents();

                    #region TabControl
                    // Each child is disposed and its field nulled, so the control no longer holds
                    // any references to them.
                    if (tableLayoutPanel4 != null)
                    {
                        tableLayoutPanel4.Dispose();
                        tableLayoutPanel4 = null;
                    }
                    if (groupControl2 != null)
                    {
                        groupControl2.Dispose();
                        groupControl2 = null;
                    }
                    if (gcResult != null)
                    {
                        gcResult.Dispose();
                        gcResult = null;
                    }
                    if (gridViewResult != null)
                    {
                        gridViewResult.Dispose();
                        gridViewResult = null;
                    }
                    if (tabSelect != null)
                    {
                        ((System.ComponentModel.Component)(this.tabSelect)).Dispose();
                        tabSelect = null;
                    }
                    if (tabManual != null)
                    {
                        ((System.ComponentModel.Component)(this.tabManual)).Dispose();
                        tabManual = null;
                    }
                    if (tableLayoutPanel2 != null)
                    {
                        tableLayoutPanel2.Dispose();
                        tableLayoutPanel2 = null;
                    }
                    if (tabCalculate != null)
                    {
                        ((System.ComponentModel.Component)(this.tabCalculate)).Dispose();
                        tabCalculate = null;
                    }
                    if (tableLayoutPanel3 != null)
                    {
                        tableLayoutPanel3.Dispose();
                        tableLayoutPanel3 = null;
                    }
                    if (emPanelControl1 != null)
                    {
                        emPanelControl1.Dispose();
                        emPanelControl1 = null;
                    }
                    if (btnRemoveAll != null)
                    {
                        this.btnRemoveAll.Dispose();
                        btnRemoveAll = null;
                    }
                    if (btnRemoveOne != null)
                    {
                        this.btnRemoveOne.Dispose();
                        btnRemoveOne = null;
                    }
                    if (btnAddOne != null)
                    {
                        this.btnAddOne.Dispose();
                        btnAddOne = null;
                    }
                    if (btnAddAll != null)
                    {
                        this.btnAddAll.Dispose();
                        btnAddAll = null;
                    }
                    if (tableLayoutPanel1 != null)
                    {
                        tableLayoutPanel1.Dispose();
                        tableLayoutPanel1 = null;
                    }
                    if (SecurityCodeEdit != null)
                    {
                        this.SecurityCodeEdit.Dispose();
                        SecurityCodeEdit = null;
                    }
                    if (panelControl4 != null)
                    {
                        this.panelControl4.Dispose();
                        panelControl4 = null;
                    }
                    if (labelControl1 != null)
                    {
                        this.labelControl1.Dispose();
                        labelControl1 = null;
                    }
                    if (lblCondition != null)
                    {
                        this.lblCondition.Dispose();
                        lblCondition = null;
                    }
                    if (btnClear != null)
                    {
                        this.btnClear.Dispose();
                        btnClear = null;
                    }
                    if (btnCalculate != null)
                    {
                        this.btnCalculate.Dispose();
                        btnCalculate = null;
                    }
                    if (btnSubtract != null)
                    {
                        this.btnSubtract.Dispose();
                        btnSubtract = null;
                    }
                    if (btnAdd != null)
                    {
                        this.btnAdd.Dispose();
                        btnAdd = null;
                    }
                    if (btnCross != null)
                    {
                        this.btnCross.Dispose();
                        btnCross = null;
                    }
                    if (btnClosed != null)
                    {
                        this.btnClosed.Dispose();
                        btnClosed = null;
                    }
                    if (btnSave != null)
                    {
                        this.btnSave.Dispose();
                        btnSave = null;
                    }
                    if (gcManualBlock != null)
                    {
                        this.gcManualBlock.Dispose();
                        gcManualBlock = null;
                    }
                    if (gcManualSelect != null)
                    {
                        this.gcManualSelect.Dispose();
                        gcManualSelect = null;
                    }
                    if (gcManualGrid != null)
                    {
                        this.gcManualGrid.Dispose();
                        gcManualGrid = null;
                    }
                    if (gridView1 != null)
                    {
                        this.gridView1.Dispose();
                        gridView1 = null;
                    }
                    if (gcCalculateBlock != null)
                    {
                        this.gcCalculateBlock.Dispose();
                        gcCalculateBlock = null;
                    }
                    if (gcCalculateSelect != null)
                    {
                        this.gcCalculateSelect.Dispose();
                        gcCalculateSelect = null;
                    }
                    if (gcCalculateGrid != null)
                    {
                        this.gcCalculateGrid.Dispose();
                        gcCalculateGrid = null;
                    }
                    if (gridView2 != null)
                    {
                        this.gridView2.Dispose();
                        gridView2 = null;
                    }
                    #endregion
                    #region 用户树形布局
                    if (systemTreeList != null)
                    {
                        systemTreeList.Dispose();
                        systemTreeList = null;
                    }
                    if (systemTreeList2 != null)
                    {
                        systemTreeList2.Dispose();
                        systemTreeList2 = null;
                    }
                    #endregion

                }
                catch (Exception ex)
                {
                    // A failure while freeing resources is logged at debug level and does not stop
                    // the base `Dispose` below.
                    LogWriter.Write("板块管理", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Debug);
                }
            }
            // `components` is never assigned in `InitializeComponent`, so this branch runs only if
            // it is set elsewhere.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base disposal runs after the custom cleanup, so the children are already released
            // when the base class disposes its `Controls` collection.
            base.Dispose(disposing);
            if (disposing)
            {
                // `Utility.ClearMemory` runs on a background thread, so disposal does not wait for
                // it and the thread does not keep the process alive.
                Thread thread = new Thread(new ThreadStart(Utility.ClearMemory));
                thread.IsBackground = true;
                thread.Start();
                thread = null;
            }
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            DevExpress.XtraGrid.GridLevelNode gridLevelNode10 = new DevExpress.XtraGrid.GridLevelNode();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.SecurityCodeEdit = new DevExpress.XtraEditors.TextEdit();
            this.groupControl2 = new WellaNia.XtraBars.EMGroupControl();
            this.gcResult = new DevExpress.XtraGrid.GridControl();
            this.gridViewResult = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnSave = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnClosed = new WellaNia.XtraEditors.EMSimpleButton();
            this.tabSelect = new CyriTo.EMTabControl();
            this.tabManual = new CyriTo.EMTabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.gcManualSelect = new WellaNia.XtraBars.EMGroupControl();
            this.gcManualGrid = new WellaNia.XtraGrid.EMGridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcManualBlock = new WellaNia.XtraBars.EMGroupControl();
            this.systemTreeList = new TorroVan.BlockTreeList.BlockTreeList();
            this.tabCalculate = new CyriTo.EMTabPage();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.btnCalculate = new DevExpress.XtraEditors.SimpleButton();
            this.lblCondition = new DevExpress.XtraEditors.LabelControl();
            this.btnClear = new DevExpress.XtraEditors.SimpleButton();
            this.btnCross = new DevExpress.XtraEditors.SimpleButton();
            this.gcCalculateSelect = new WellaNia.XtraBars.EMGroupControl();
            this.gcCalculateGrid = new WellaNia.XtraGrid.EMGridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcCalculateBlock = new WellaNia.XtraBars.EMGroupControl();
            this.systemTreeList2 = new TorroVan.BlockTreeList.BlockTreeList();
            this.emPanelControl1 = new WellaNia.XtraBars.EMPanelControl();
            this.btnRemoveAll = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnRemoveOne = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnAddOne = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnAddAll = new WellaNia.XtraEditors.EMSimpleButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelControl4 = new WellaNia.XtraBars.EMPanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnSubtract = new DevExpress.XtraEditors.SimpleButton();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SecurityCodeEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabSelect)).BeginInit();
            this.tabSelect.SuspendLayout();
            this.tabManual.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcManualSelect)).BeginInit();
            this.gcManualSelect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcManualGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcManualBlock)).BeginInit();
            this.tabCalculate.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcCalculateSelect)).BeginInit();
            this.gcCalculateSelect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcCalculateGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcCalculateBlock)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl1)).BeginInit();
            this.emPanelControl1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.SecurityCodeEdit, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.groupControl2, 0, 1);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(399, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 4;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(168, 318);
            this.tableLayoutPanel4.TabIndex = 25;
            // 
            // SecurityCodeEdit
            // 
            this.SecurityCodeEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this.SecurityCodeEdit.Location = new System.Drawing.Point(3, 296);
            this.SecurityCodeEdit.Name = "SecurityCodeEdit";
            this.SecurityCodeEdit.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.SecurityCodeEdit.Properties.NullText = "在此输入证券简称或编码";
            this.SecurityCodeEdit.Properties.Appearance.ForeColor = System.Drawing.Color.Silver;
            this.SecurityCodeEdit.Properties.Appearance.Options.UseBackColor = true;
            this.SecurityCodeEdit.Properties.Appearance.Options.UseForeColor = true;
            this.SecurityCodeEdit.Properties.CharacterCasing = CharacterCasing.Upper;
            this.SecurityCodeEdit.Size = new System.Drawing.Size(162, 21);
            this.SecurityCodeEdit.TabIndex = 28;
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.gcResult);
            this.groupControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl2.EMName = null;
            this.groupControl2.Location = new System.Drawing.Point(3, 23);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(162, 267);
            this.groupControl2.TabIndex = 27;
            this.groupControl2.Text = "已选产品列表";
            // 
            // gcResult
            // 
            this.gcResult.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode10.RelationName = "Level1";
            this.gcResult.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode10});
            this.gcResult.Location = new System.Drawing.Point(2, 23);
            this.gcResult.MainView = this.gridViewResult;
            this.gcResult.Name = "gcResult";
            this.gcResult.Margin = new Padding(0);
            this.gcResult.Size = new System.Drawing.Size(158, 242);
            this.gcResult.TabIndex = 0;
            this.gcResult.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewResult});
            this.gcResult.Margin = new Padding(0);
            // 
            // gridViewResult
            // 
            this.gridViewResult.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
            this.gridViewResult.GridControl = this.gcResult;
            this.gridViewResult.Name = "gridViewResult";
            this.gridViewResult.OptionsNavigation.AutoFocusNewRow = true;
            this.gridViewResult.OptionsNavigation.AutoMoveRowFocus = true;
            this.gridViewResult.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewResult.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewResult.OptionsBehavior.Editable = false;
            this.gridViewResult.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewResult.OptionsCustomization.AllowFilter = false;
            this.gridViewResult.OptionsCustomization.AllowSort = false;
            this.gridViewResult.OptionsFilter.AllowFilterEditor = false;
            this.gridViewResult.OptionsFind.AllowFindPanel = false;
            this.gridViewResult.OptionsMenu.EnableColumnMenu = false;
            this.gridViewResult.OptionsMenu.EnableFooterMenu = false;
            this.gridViewResult.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewResult.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridViewResult.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridViewResult.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridViewResult.OptionsSelection.MultiSelect = true;
            this.gridViewResult.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewResult.OptionsView.ShowGroupPanel = false;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.EMName = null;
            this.btnSave.Location = new System.Drawing.Point(373, 34);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 27);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "确定";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click_1);
            // 
            // btnClosed
            // 
            this.btnClosed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClosed.EMName = null;
            this.btnClosed.Location = new System.Drawing.Point(466, 34);
            this.btnClosed.Name = "btnClosed";
            this.btnClosed.Size = new System.Drawing.Size(80, 27);
            this.btnClosed.TabIndex = 1;
            this.btnClosed.Text = "取消";
            this.btnClosed.Click += new System.EventHandler(this.btnClosed_Click_1);
            // 
            // tabSelect
            // 
            this.tabSelect.NewBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.tabSelect.ShowBorder = false;
            this.tabSelect.AlwaysShowClose = false;
            this.tabSelect.AlwaysShowMenuGlyph = false;
            this.tabSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabSelect.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.tabSelect.HeaderPosition = CyriTo.TabHeaderPosition.Top;
            this.tabSelect.Location = new System.Drawing.Point(3, 3);
            this.tabSelect.LockTabControl = false;
            this.tabSelect.Name = "tabSelect";
            this.tabSelect.SelectedTabPage = this.tabManual;
            this.tabSelect.SelectedTabPageIndex = 0;
            this.tabSelect.Size = new System.Drawing.Size(342, 318);
            this.tabSelect.TabHeaderStyle = CyriTo.TabHeaderStyle.Flat;
            this.tabSelect.TabIndex = 18;
            this.tabSelect.TabPages.AddRange(new CyriTo.EMTabPage[] {
            this.tabManual,
            this.tabCalculate});
            this.tabSelect.Tag = "";
            // 
            // tabManual
            // 
            this.tabManual.Controls.Add(this.tableLayoutPanel2);
            this.tabManual.IsDrawn = true;
            this.tabManual.Name = "tabManual";
            this.tabManual.Selected = true;
            this.tabManual.Size = new System.Drawing.Size(340, 350);
            this.tabManual.TabIndex = 0;
            this.tabManual.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.tabManual.Text = "手工选择";
            this.tabManual.Title = "手工选择";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.gcManualSelect, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.gcManualBlock, 0, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(340, 297);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // gcManualSelect
            // 
            this.gcManualSelect.Controls.Add(this.gcManualGrid);
            this.gcManualSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcManualSelect.EMName = null;
            this.gcManualSelect.Location = new System.Drawing.Point(173, 3);
            this.gcManualSelect.Name = "gcManualSelect";
            this.gcManualSelect.Size = new System.Drawing.Size(164, 291);
            this.gcManualSelect.TabIndex = 11;
            this.gcManualSelect.Text = "待选产品列表";
            this.gcManualSelect.Margin = new Padding(0);
            // 
            // gcManualGrid
            // 
            this.gcManualGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcManualGrid.EMName = null;
            this.gcManualGrid.Location = new System.Drawing.Point(2, 23);
            this.gcManualGrid.MainView = this.gridView1;
            this.gcManualGrid.Name = "gcManualGrid";
            this.gcManualGrid.Size = new System.Drawing.Size(160, 266);
            this.gcManualGrid.TabIndex = 2;
            this.gcManualGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.gcManualGrid.Margin = new Padding(0);
            // 
            // gridView1
            // 
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
            this.gridView1.GridControl = this.gcManualGrid;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowSort = false;
            this.gridView1.OptionsFilter.AllowFilterEditor = false;
            this.gridView1.OptionsFind.AllowFindPanel = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridView1.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridView1.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gcManualBlock
            // 
            this.gcManualBlock.Controls.Add(this.systemTreeList);
            this.gcManualBlock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcManualBlock.EMName = null;
            this.gcManualBlock.Location = new System.Drawing.Point(3, 3);
            this.gcManualBlock.Name = "gcManualBlock";
            this.gcManualBlock.Size = new System.Drawing.Size(164, 291);
            this.gcManualBlock.TabIndex = 9;
            this.gcManualBlock.Text = "待选产品分类";
            this.gcManualBlock.Margin = new Padding(0, 0, 1, 0);
            // 
            // systemTreeList
            // 
            this.systemTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.systemTreeList.EmShowUserBlockRoot = true;
            // 
            // tabCalculate
            // 
            this.tabCalculate.Controls.Add(this.tableLayoutPanel3);
            this.tabCalculate.IsDrawn = true;
            this.tableLayoutPanel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.tabCalculate.Name = "tabCalculate";
            this.tabCalculate.Size = new System.Drawing.Size(340, 297);
            this.tabCalculate.TabIndex = 1;
            this.tabCalculate.Text = "板块计算";
            this.tabCalculate.Title = "板块计算";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.gcCalculateSelect, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.gcCalculateBlock, 0, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(340, 297);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // btnCalculate
            // 
            this.btnCalculate.Location = new System.Drawing.Point(173, 15);
            this.btnCalculate.Name = "btnCalculate";
            this.btnCalculate.Size = new System.Drawing.Size(40, 23);
            this.btnCalculate.TabIndex = 11;
            this.btnCalculate.Text = "运算";
            // 
            // lblCondition
            // 
            this.lblCondition.Location = new System.Drawing.Point(33, 40);
            this.lblCondition.Name = "lblCondition";
            this.lblCondition.Size = new System.Drawing.Size(0, 14);
            this.lblCondition.TabIndex = 13;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(220, 15);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(40, 23);
            this.btnClear.TabIndex = 12;
            this.btnClear.Text = "清除";
            // 
            // btnCross
            // 
            this.btnCross.Location = new System.Drawing.Point(19, 15);
            this.btnCross.Name = "btnCross";
            this.btnCross.Size = new System.Drawing.Size(40, 23);
            this.btnCross.TabIndex = 8;
            this.btnCross.Text = "且";
            // 
            // gcCalculateSelect
            // 
            this.gcCalculateSelect.Controls.Add(this.gcCalculateGrid);
            this.gcCalculateSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcCalculateSelect.EMName = null;
            this.gcCalculateSelect.Location = new System.Drawing.Point(173, 3);
            this.gcCalculateSelect.Name = "gcCalculateSelect";
            this.gcCalculateSelect.Size = new System.Drawing.Size(164, 291);
            this.gcCalculateSelect.TabIndex = 10;
            this.gcCalculateSelect.Text = "待选产品列表";
            this.gcCalculateSelect.Margin = new Padding(0);
            // 
            // gcCalculateGrid
            // 
            this.gcCalculateGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcCalculateGrid.EMName = null;
            this.gcCalculateGrid.Location = new System.Drawing.Point(2, 23);
            this.gcCalculateGrid.MainView = this.gridView2;
            this.gcCalculateGrid.Name = "gcCalculateGrid";
            this.gcCalculateGrid.Size = new System.Drawing.Size(160, 266);
            this.gcCalculateGrid.TabIndex = 3;
            this.gcCalculateGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
            this.gridView2.GridControl = this.gcCalculateGrid;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsBehavior.Editable = false;
            this.gridView2.OptionsSelection.MultiSelect = true;
            this.gridView2.OptionsView.ShowGroupPanel = false;
			this.gridView2.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			this.gridView2.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			this.gridView2.OptionsView.ShowIndicator = false;
			this.gridView2.OptionsMenu.EnableColumnMenu = false;
			this.gridView2.OptionsMenu.EnableFooterMenu = false;
			this.gridView2.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView2.OptionsCustomization.AllowFilter = false;
			this.gridView2.OptionsFilter.AllowFilterEditor = false;
			this.gridView2.OptionsFind.AllowFindPanel = false;
			this.gridView2.OptionsMenu.ShowAutoFilterRowItem = false;
			this.gridView2.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
			this.gridView2.OptionsMenu.ShowGroupSortSummaryItems = false;
			this.gridView2.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
			this.gridView2.Appearance.SelectedRow.Options.UseForeColor = true;
			this.gridView2.OptionsCustomization.AllowColumnMoving = false;
            // 
            // gcCalculateBlock
            // 
            this.gcCalculateBlock.Controls.Add(this.systemTreeList2);
			this.gcCalculateBlock.Margin = new Padding(0,0,2,0);
			this.gcCalculateBlock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcCalculateBlock.EMName = null;
            this.gcCalculateBlock.Location = new System.Drawing.Point(3, 3);
            this.gcCalculateBlock.Name = "gcCalculateBlock";
            this.gcCalculateBlock.Size = new System.Drawing.Size(164, 291);
            this.gcCalculateBlock.TabIndex = 9;
            this.gcCalculateBlock.Text = "待选产品分类";
            this.gcCalculateBlock.Margin = new Padding(0, 0, 1, 0);
            // 
            // systemTreeList2
            // 
            this.systemTreeList2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.systemTreeList2.EmShowUserBlockRoot = true;
            // 
            // emPanelControl1
            // 
            this.emPanelControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.emPanelControl1.Appearance.Options.UseBackColor = true;
            this.emPanelControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.emPanelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.emPanelControl1.Controls.Add(this.btnRemoveAll);
            this.emPanelControl1.Controls.Add(this.btnRemoveOne);
            this.emPanelControl1.Controls.Add(this.btnAddOne);
            this.emPanelControl1.Controls.Add(this.btnAddAll);
            this.emPanelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emPanelControl1.EMName = null;
            this.emPanelControl1.Location = new System.Drawing.Point(351, 3);
            this.emPanelControl1.Name = "emPanelControl1";
            this.emPanelControl1.Size = new System.Drawing.Size(42, 318);
            this.emPanelControl1.TabIndex = 24;
            // 
            // btnRemoveAll
            // 
            this.btnRemoveAll.EMName = null;
            this.btnRemoveAll.Location = new System.Drawing.Point(6, 204);
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.Size = new System.Drawing.Size(25, 25);
            this.btnRemoveAll.TabIndex = 3;
            this.btnRemoveAll.Text = "<<";
            // 
            // btnRemoveOne
            // 
            this.btnRemoveOne.EMName = null;
            this.btnRemoveOne.Location = new System.Drawing.Point(6, 162);
            this.btnRemoveOne.Name = "btnRemoveOne";
            this.btnRemoveOne.Size = new System.Drawing.Size(25, 25);
            this.btnRemoveOne.TabIndex = 2;
            this.btnRemoveOne.Text = "<";
            // 
            // btnAddOne
            // 
            this.btnAddOne.EMName = null;
            this.btnAddOne.Location = new System.Drawing.Point(6, 120);
            this.btnAddOne.Name = "btnAddOne";
            this.btnAddOne.Size = new System.Drawing.Size(25, 25);
            this.btnAddOne.TabIndex = 1;
            this.btnAddOne.Text = ">";
            // 
            // btnAddAll
            // 
            this.btnAddAll.EMName = null;
            this.btnAddAll.Location = new System.Drawing.Point(6, 81);
            this.btnAddAll.Name = "btnAddAll";
            this.btnAddAll.Size = new System.Drawing.Size(25, 25);
            this.btnAddAll.TabIndex = 0;
            this.btnAddAll.Text = ">>";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 61.05263F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.421053F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.35088F));
            this.tableLayoutPanel1.Controls.Add(this.panelControl4, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.emPanelControl1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.tabSelect, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 80.50633F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19.49367F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(570, 403);
            this.tableLayoutPanel1.TabIndex = 0;
			this.tableLayoutPanel1.Margin = new Padding(0);
            // 
            // panelControl4
            // 
            this.panelControl4.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl4.Appearance.Options.UseBackColor = true;
            this.panelControl4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
			this.tableLayoutPanel1.SetColumnSpan(this.panelControl4, 3);
			this.panelControl4.Controls.Add(this.labelControl1);
			this.panelControl4.Controls.Add(this.lblCondition);
			this.panelControl4.Controls.Add(this.btnClear);
			this.panelControl4.Controls.Add(this.btnCalculate);
			this.panelControl4.Controls.Add(this.btnSubtract);
			this.panelControl4.Controls.Add(this.btnAdd);
			this.panelControl4.Controls.Add(this.btnCross);
			this.panelControl4.Controls.Add(this.btnClosed);
			this.panelControl4.Controls.Add(this.btnSave);
			this.panelControl4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl4.EMName = null;
			this.panelControl4.Location = new System.Drawing.Point(0, 327);
			this.panelControl4.Name = "panelControl4";
			this.panelControl4.Size = new System.Drawing.Size(564, 66);
			this.panelControl4.TabIndex = 26;
			this.panelControl4.Margin = new Padding(0);
			this.panelControl4.Padding = new Padding(0);
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(22, 20);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(100, 14);
			this.labelControl1.TabIndex = 0;
			// 
			// btnSubtract
			// 
			this.btnSubtract.Location = new System.Drawing.Point(111, 15);
			this.btnSubtract.Name = "btnSubtract";
			this.btnSubtract.Size = new System.Drawing.Size(40, 23);
			this.btnSubtract.TabIndex = 10;
			this.btnSubtract.Text = "减";
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(65, 15);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(40, 23);
			this.btnAdd.TabIndex = 9;
			this.btnAdd.Text = "加";
            
            // 
            // ImportByManualControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ImportByManualControl";
            this.Size = new System.Drawing.Size(570, 403);
            this.Load += new System.EventHandler(this.ImportByManualControl_Load);
            this.tableLayoutPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SecurityCodeEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabSelect)).EndInit();
            this.tabSelect.ResumeLayout(false);
            this.tabManual.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcManualSelect)).EndInit();
            this.gcManualSelect.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcManualGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcManualBlock)).EndInit();
            this.tabCalculate.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcCalculateSelect)).EndInit();
            this.gcCalculateSelect.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcCalculateGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcCalculateBlock)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl1)).EndInit();
            this.emPanelControl1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            this.panelControl4.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Designer-managed child controls. `Dispose` releases each one and sets its field to null,
        /// so no member may be used after disposal.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private WellaNia.XtraBars.EMGroupControl groupControl2;
        private DevExpress.XtraGrid.GridControl gcResult;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewResult;
        private CyriTo.EMTabControl tabSelect;
        private CyriTo.EMTabPage tabManual;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private CyriTo.EMTabPage tabCalculate;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private WellaNia.XtraBars.EMPanelControl emPanelControl1;
        private WellaNia.XtraEditors.EMSimpleButton btnRemoveAll;
        private WellaNia.XtraEditors.EMSimpleButton btnRemoveOne;
        private WellaNia.XtraEditors.EMSimpleButton btnAddOne;
        private WellaNia.XtraEditors.EMSimpleButton btnAddAll;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.TextEdit SecurityCodeEdit;
        private WellaNia.XtraBars.EMPanelControl panelControl4;
        public DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl lblCondition;
        private DevExpress.XtraEditors.SimpleButton btnClear;
        private DevExpress.XtraEditors.SimpleButton btnCalculate;
        private DevExpress.XtraEditors.SimpleButton btnSubtract;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraEditors.SimpleButton btnCross;
        private WellaNia.XtraEditors.EMSimpleButton btnClosed;
        private WellaNia.XtraEditors.EMSimpleButton btnSave;
        private WellaNia.XtraBars.EMGroupControl gcManualBlock;
        private WellaNia.XtraBars.EMGroupControl gcManualSelect;
        private WellaNia.XtraGrid.EMGridControl gcManualGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        public WellaNia.XtraBars.EMGroupControl gcCalculateBlock;
        private WellaNia.XtraBars.EMGroupControl gcCalculateSelect;
        private WellaNia.XtraGrid.EMGridControl gcCalculateGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private TorroVan.BlockTreeList.BlockTreeList systemTreeList;
        private TorroVan.BlockTreeList.BlockTreeList systemTreeList2;

        #endregion

        /// <summary>
        /// Category list for binding the trees and for the search type; when it is non-empty, it
        /// overrides `_blockTreeListCategoryCode`.
        /// </summary>
        private List<BlockTreeListCategory> _lstBlockTreeListCategoryCodes = new List<BlockTreeListCategory>();

        public List<BlockTreeListCategory> LstBlockTreeListCategoryCodes
        {
            get { return _lstBlockTreeListCategoryCodes; }
            set { _lstBlockTreeListCategoryCodes = value; }
        }


        public List<EBlockCategory> LstEBlockCategoryCode
        {
            get
            {
                // Each get builds a new converted list, so adding to the returned list does not
                // change the stored categories.
                List<EBlockCategory> list = new List<EBlockCategory>();
                foreach (BlockTreeListCategory category in this._lstBlockTreeListCategoryCodes)
                {
                    list.Add(Utility.ConvertEBlockCategory(category));
                }
                return list;
            }
            set
            {
                // The setter appends converted categories to the existing list without clearing it
                // first; setting {FUND} twice leaves FUND in the list twice.
                foreach (EBlockCategory category in value)
                {
                    this._lstBlockTreeListCategoryCodes.Add(Utility.ConvertBlockTreeListCategory(category));
                }
            }
        }

        /// <summary>
        /// 产品类型分类
        /// </summary>
        public BlockTreeListCategory OEBlockTreeListCategoryCode
        {
            get
            {
                return this._blockTreeListCategoryCode;
            }
            set
            {
                this._blockTreeListCategoryCode = value;
            }
        }

        public EBlockCategory OEBlockCategoryCode
        {
            get
            {
                // Converts the stored category each time, so this and
                // `OEBlockTreeListCategoryCode` always agree.
                return Utility.ConvertEBlockCategory(this._blockTreeListCategoryCode);
            }
            set
            {
                this._blockTreeListCategoryCode = Utility.ConvertBlockTreeListCategory(value);
            }
        }

        public List<BindingType> List
        {
            get
            {
                return _list;
            }
            set
            {
                _list = value;
            }
        }

        /// <summary>
        /// 已选择的板块
        /// </summary>
        public DataView CurrentSectorView
        {
            // The view is returned as is, so callers reading it see the rows the add paths write
            // into its table.
            get
            {
                return _currentSectorView;
            }
            // Assign before Load to have the view bound by the Load handler, or call `InitData`
            // after Load to bind it and refresh the titles.
            set
            {
                _currentSectorView = value;
            }
        }

        public DataView CurrentSectorViewReadToChoose
        {
            get
            {
                return _currentSectorViewReadToChoose;
            }
            set
            {
                _currentSectorViewReadToChoose = value;
            }
        }

        /// <summary>
        /// 判断选择的板块是否发生改变了
        /// </summary>
        public event Event.TreeListCustomEvent.BlockElementChangedHandle BlockElementChangedEvent;

        public void HideCalculate()
        {
            // Only hides the page; its handlers and data remain, unlike the tab removal done in
            // the Load handler.
            this.tabCalculate.Visible = false;
        }

    }
}
