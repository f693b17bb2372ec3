/*
 * Lets the user pick securities from a block shown in one of two tree lists, system blocks on the
 * first tab and user blocks on the second, and hands the picked rows back to the hosting dialog
 * through CurrentSectorData. On Load the trees are bound and hooked, and the current tab's node is
 * passed to its tree. When a tree raises OnGetBlockElements for its selected sector, the table is
 * posted to the UI thread and split into four parallel string lists plus a list box of
 * "code[name]" strings that share the same indices. Confirm or double-click copies the selected
 * indices into CurrentSectorData; cancel clears it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using TorroVan.BlockTreeList;
using TorroVan.Comm;
using TorroVan.Event;
using LanraVel;
using PriroVel;
using PriroVel.Data;
using System.Drawing;
using CyriTo;

namespace TorroVan.BlockDetails
{
    /// <summary>
    /// 主界面控件
    /// </summary>
    public partial class BlockSelectProduct :CyriTo.ControlBase, ISecurityCallBack
    {

        /// <summary>
        /// Starts at -1, which no tab index equals, so the first call to
        /// EmXtraTabControl_TabPageSelectionChanged (from InitControlDisplay) always goes on to
        /// load a node.
        /// </summary>
        private int _selectIndex = -1;
        /// <summary>
        /// Result table handed to the caller. Confirm and double-click create it through
        /// Utility.FormatDataTable only when it is null; after that they only clear and refill its
        /// rows, so the same instance is kept.
        /// </summary>
        private DataTable _currentSectorData = null;

        /// <summary>
        /// 所选中的品种
        /// </summary>
        public DataTable CurrentSectorData
        {
            get { return _currentSectorData; }
            // A table set here from outside is kept and has its rows cleared on the next confirm,
            // double-click or cancel.
            set { _currentSectorData = value; }
        }
        /// <summary>
        /// Stock的证券编码
        /// </summary>
        private List<string> _lstStockIds = new List<string>();
        /// <summary>
        /// Stock的证券名称
        /// </summary>
        private List<string> _lstStockNms = new List<string>();
        /// <summary>
        /// Stock的宏汇编码
        /// </summary>
        private List<string> _lstStockPublichCodes = new List<string>();
        /// <summary>
        /// Stock的品种类型
        /// </summary>
        private List<string> _lstStockTypes = new List<string>();
        /// <summary>
        /// 被推送数据，本地存储的版本
        /// </summary>
        private DataTable _nowDataTable = null;

        /// <summary>
        /// Used with BeginInvoke so the list is rebuilt on the UI thread; the bool tells
        /// RefreshBlockDetails whether to dispose the table once it has been shown.
        /// </summary>
        private delegate void RefreshBlockDetailsDelegate(DataTable dtElement, bool isDisposeDt);

        /// <summary>
        /// 主界面构造函数
        /// </summary>
        public BlockSelectProduct()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            // Only the handlers are attached here; tree binding waits for the Load event, so no
            // block data is requested before the control is loaded.
            BindEvents();
        }

        /// <summary>
        /// 绑定事件
        /// </summary>
        private void BindEvents()
        {
            this.Load += BlockManageMainLoad;
            EmXtraTabControl.TabPageSelectionChanged += EmXtraTabControl_TabPageSelectionChanged;
            txtStockSelect.EditValueChanged += txtStockSelect_EditValueChanged;
            txtStockSelect.KeyDown += txtStockSelect_KeyDown;
            ImageListStock.DoubleClick += ImageListStock_DoubleClick;
            btnClosed.Click += btnClosed_Click;
            btnSave.Click += btnSave_Click;
        }
        /// <summary>
        /// 释放事件
        /// </summary>
        private void ReleaseEvents()
        {
            // Errors are logged, message then stack trace, and not rethrown, so Dispose, the only
            // caller, goes on to free the controls.
            try
            {
                this.Load -= BlockManageMainLoad;
                EmXtraTabControl.TabPageSelectionChanged -= EmXtraTabControl_TabPageSelectionChanged;
                txtStockSelect.EditValueChanged -= txtStockSelect_EditValueChanged;
                txtStockSelect.KeyDown -= txtStockSelect_KeyDown;
                ImageListStock.DoubleClick -= ImageListStock_DoubleClick;
                btnClosed.Click -= btnClosed_Click;
                btnSave.Click -= btnSave_Click;
                this.ReleaseTreeListEvents();
            }
            catch (Exception ex)
            {
                LogWriter.Write("板块管理", ex.Message, LogScope.Notification);
                LogWriter.Write("板块管理", ex.StackTrace, LogScope.Notification);
            }
        }
        /// <summary>
        /// 绑定数据到树形结构
        /// </summary>
        private void BindListToTreeList()
        {
            // The system tree is limited to these seven categories, while the user tree below
            // takes ALL.
            systemTreeList.BindSysTreeList(new BlockTreeListCategory[] { BlockTreeListCategory.STOCK ,BlockTreeListCategory.BOND,BlockTreeListCategory.FUND
                ,BlockTreeListCategory.HKSTOCK,BlockTreeListCategory.WORLDWIDESTOCK,BlockTreeListCategory.FUTURE,BlockTreeListCategory.MONEYMANAGE});
            userTreeList.EmIsShowFilterBar = false;
            userTreeList.BindUserTreeList(BlockTreeListCategory.ALL);
            // The element handlers are attached only after both trees are bound, and
            // InitControlDisplay then loads the list for whichever tab is selected.
            this.InitTreeListEvents();
            this.InitControlDisplay();
        }
        private void InitControlDisplay()
        {
            // Passing null is fine because the handler reads only SelectedTabPageIndex, never its
            // argument.
            EmXtraTabControl_TabPageSelectionChanged(null);
        }
        /// <summary>
        /// 初始化事件
        /// </summary>
        private void InitTreeListEvents()
        {
            systemTreeList.OnTreeListOnceClick += systemTreeList_OnTreeListOnceClick;
            // Both trees share one element handler; it tells them apart by comparing the block
            // code with each tree's SelectSectorID.
            systemTreeList.OnGetBlockElements += TreeList_OnGetBlockElements;

            userTreeList.OnTreeListOnceClick += userTreeList_OnTreeListOnceClick;
            userTreeList.OnGetBlockElements += TreeList_OnGetBlockElements;
        }
        /// <summary>
        /// 释放事件
        /// </summary>
        private void ReleaseTreeListEvents()
        {
            try
            {
                systemTreeList.OnTreeListOnceClick -= systemTreeList_OnTreeListOnceClick;
                systemTreeList.OnGetBlockElements -= TreeList_OnGetBlockElements;

                userTreeList.OnTreeListOnceClick -= userTreeList_OnTreeListOnceClick;
                userTreeList.OnGetBlockElements -= TreeList_OnGetBlockElements;
            }
            catch (Exception ex)
            {
                LogWriter.Write("板块管理", ex.Message, LogScope.Notification);
                LogWriter.Write("板块管理", ex.StackTrace, LogScope.Notification);
            }
        }
        /// <summary>
        /// 来读取到全部行情之后，刷新当前板块的显示内容
        /// </summary>
        /// <param name="blockCode"></param>
        /// <param name="dtElemets"></param>
        private void TreeList_OnGetBlockElements(string blockCode, object dtElemets)
        {
            // Results for a block that is no longer selected in either tree are ignored. Codes
            // containing ".U" are displayed but not cached. Any other code replaces _nowDataTable:
            // the old cache is disposed and a copy is stored, because the table passed on for
            // display is disposed by RefreshBlockDetails afterwards (isDisposeDt is true).
            DataTable dt = dtElemets as DataTable;
            if (systemTreeList.SelectSectorID == blockCode || userTreeList.SelectSectorID == blockCode)
            {
                //先保留，后面选择产品界面不显示临时自选股的信息了
                if (!blockCode.Contains(".U"))
                {
                    //先将旧行保存到缓存中
                    Utility.DisposeDataTable(_nowDataTable);
                    //然后保存新数据到缓存中
                    _nowDataTable = dt.Copy();
                }
                // BeginInvoke needs a window handle; before one exists the cache is still updated
                // but nothing is shown for this event.
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(new RefreshBlockDetailsDelegate(this.RefreshBlockDetails), new object[] { dt, true });
                }
            }
        }
        /// <summary>
        /// 销毁列表
        /// </summary>
        private void DisposeList()
        {
            // Empties the four parallel lists and the list the list box is bound to.
            // RefreshBlockDetails resets DataSource to null right after this, so the box is not
            // left bound to a cleared list.
            for (int i = 0; i < _lstStockIds.Count; i++)
            {
                _lstStockIds[i] = null;
            }
            _lstStockIds.Clear();
            for (int i = 0; i < _lstStockNms.Count; i++)
            {
                _lstStockNms[i] = null;
            }
            _lstStockNms.Clear();
            for (int i = 0; i < _lstStockPublichCodes.Count; i++)
            {
                _lstStockPublichCodes[i] = null;
            }
            _lstStockPublichCodes.Clear();
            for (int i = 0; i < _lstStockTypes.Count; i++)
            {
                _lstStockTypes[i] = null;
            }
            _lstStockTypes.Clear();
            List<string> relsults = ImageListStock.DataSource as List<string>;
            if (relsults != null)
            {
                for (int i = 0; i < relsults.Count; i++)
                {
                    relsults[i] = null;
                }
                relsults.Clear();
                relsults = null;
            }
        }
        /// <summary>
        /// 刷新品种列表
        /// </summary>
        /// <param name="dt"></param>
        private void RefreshBlockDetails(DataTable dt, bool isDisposeDt)
        {
            // Drawing is suspended while the data source is swapped and resumed by EndUpdate after
            // the new list is assigned.
            ImageListStock.BeginUpdate();
            List<string> lstSource = new List<string>();
            try
            {
                DisposeList();
                // The old binding is released before the new list is built and assigned at the
                // end.
                ImageListStock.DataSource = null;
                if (dt != null)
                {
                    string stockId = "";
                    string stockNm = "";
                    string stockType = "";
                    string publicCode = "";
                    string showStr = "";
                    // Each row adds one entry at the same index to all five lists. For example, a
                    // first row with SECURITYCODE "600000" and SECURITYSHORTNAME "ABC" shows
                    // "600000[ABC]" at index 0, and confirming that item reads index 0 of each
                    // parallel list. A null table leaves every list empty.
                    foreach (DataRow row in dt.Rows)
                    {
                        stockId = row["SECURITYCODE"].ToString();
                        stockNm = row["SECURITYSHORTNAME"].ToString();
                        publicCode = row["PUBLISHCODE"].ToString();
                        stockType = row["CATEGORYCODE"].ToString();
                        showStr = stockId + "[" + stockNm + "]";

                        this._lstStockIds.Add(stockId);
                        this._lstStockNms.Add(stockNm);
                        this._lstStockPublichCodes.Add(publicCode);
                        _lstStockTypes.Add(stockType);
                        lstSource.Add(showStr);
                    }
                }
               
                // The list is assigned only after it is filled, so the box binds once to the full
                // set.
                ImageListStock.DataSource = lstSource;
                ImageListStock.EndUpdate();

                if (dt != null)
                {
                    // The count in the group caption is the table's row count, which equals the
                    // number of list box items; a null table shows 0.
                    this.grcResult.Text = string.Format("待选产品列表 (总数:{0})", dt.Rows.Count.ToString());
                }
                else
                {
                    this.grcResult.Text = string.Format("待选产品列表 (总数:{0})", "0");
                }
            }
            finally
            {
                // The table is disposed even if building the list throws. Tab switching passes
                // false because it shows _nowDataTable, the cache, which must survive. The event
                // path passes true because it shows the table the tree passed in, and the cache
                // holds its own copy.
                if (isDisposeDt)
                {
                    Utility.DisposeDataTable(dt);
                }
            }
        }
        #region 回调函数
        /// <summary>
        /// 输入证券代码后回调
        /// </summary>
        /// <param name="security"></param>
        public void SecurityCallBack(Security security)
        {
            // Detaching EditValueChanged while Text is set keeps these assignments from opening
            // the security assistant again. The box ends up empty, and the handler is attached
            // again afterwards.
            this.txtStockSelect.EditValueChanged -= txtStockSelect_EditValueChanged;
            this.txtStockSelect.Properties.CharacterCasing = CharacterCasing.Upper;
            this.txtStockSelect.Text = security.EmCode;
            this.txtStockSelect.Text = "";
            this.txtStockSelect.EditValueChanged += txtStockSelect_EditValueChanged;
        }
        #endregion
        /// <summary>
        /// 格式化数据
        /// </summary>
        /// <returns></returns>
        private DataTable FormatDataTable()
        {
            // Builds an empty table with four string columns whose names match the fields
            // RefreshBlockDetails reads and the confirm handlers write.
            DataTable dt = new DataTable();
            DataColumn dc = new DataColumn();
            dc.ColumnName = "SECURITYCODE";
            dc.DataType = Const.TYPE_String;
            dc.Caption = "证券代码";
            dt.Columns.Add(dc);
            dc = new DataColumn();
            dc.ColumnName = "SECURITYSHORTNAME";
            dc.DataType = Const.TYPE_String;
            dc.Caption = "证券简称";
            dt.Columns.Add(dc);
            dc = new DataColumn();
            dc.ColumnName = "PUBLISHCODE";
            dc.DataType = Const.TYPE_String;
            dc.Caption = "PUBLISHCODE";
            dt.Columns.Add(dc);
            dc = new DataColumn();
            dc.ColumnName = "CATEGORYCODE";
            dc.DataType = Const.TYPE_String;
            dc.Caption = "CATEGORYCODE";
            dt.Columns.Add(dc);
            return dt;
        }
        #region 主界面相关事件
        private void BlockManageMainLoad(object sender, EventArgs e)
        {
                // Tree binding and the first list load happen here, once the control is loaded.
                BindListToTreeList();
        }
        /// <summary>
        /// 系统板块列表点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="rows"></param>
        private void systemTreeList_OnTreeListOnceClick(object sender, MouseEventArgs e, BindingType rows)
        {
            if (rows == null)
                return;
        }

        void userTreeList_OnTreeListOnceClick(object sender, System.Windows.Forms.MouseEventArgs e, LanraVel.BindingType rows)
        {
            if (rows == null)
                return;
        }
        /// <summary>
        /// 左边滑动窗口选择变化事件
        /// </summary>
        /// <param name="e"></param>
        void EmXtraTabControl_TabPageSelectionChanged(EMTabPageChangedEventArgs e)
        {
            // Reselecting the tab that is already current does nothing, so the list is not
            // reloaded.
            if (_selectIndex == this.EmXtraTabControl.SelectedTabPageIndex)
            {
                return;
            }
            _selectIndex = this.EmXtraTabControl.SelectedTabPageIndex;
            TreeListNode selectNode = null;
            BlockTreeList.BlockTreeList treeList = null;
            // Index 0 is the system tree because sysTabPage is added to TabPages first.
            if (EmXtraTabControl.SelectedTabPageIndex == 0)
            {
                treeList = systemTreeList;
            }
            else
            {
                treeList = userTreeList;
            }
            // Uses the tree's focused node, or its first root node if none is focused; an empty
            // tree with no focus leaves the list as it is.
            selectNode = treeList.treeList.FocusedNode;//先获得选中的节点，当前如果没有选中则选中第一个节点
            if (selectNode == null && treeList.treeList.Nodes.Count > 0)
            {
                selectNode = treeList.treeList.Nodes[0];
            }
            if (selectNode != null)
            {
                // A node whose Category is null or "1" only shows the cached _nowDataTable again
                // and passes false so the cache is not disposed. Any other node is passed to the
                // tree, and this list changes only when TreeList_OnGetBlockElements runs.
                if (selectNode["Category"] == null || selectNode["Category"].ToString() == "1")
                {
                    //其它，先直接把之前保存的list显示到界面上，不重新计算
                    RefreshBlockDetails(_nowDataTable, false);
                    return;
                }
                this.TreeListItemSelected(treeList, selectNode);
            }
        }
        /// <summary>
        /// 左边待选产品列表项，点击响应
        /// </summary>
        /// <param name="treeList"></param>
        /// <param name="selectNode"></param>
        private void TreeListItemSelected(BlockTreeList.BlockTreeList treeList, TreeListNode selectNode)
        {
            // A null node is ignored; the tree is not called.
            if (selectNode == null)
                return;
            treeList.TreeListItemSelected(treeList.treeList, selectNode);
        }
        /// <summary>
        /// 输入证券信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void txtStockSelect_EditValueChanged(object sender, EventArgs e)
        {
            // Every change to the text opens the security assistant for this box, with this
            // control as the ISecurityCallBack that receives the chosen security in
            // SecurityCallBack.
            SecuAsstAPI.Show(txtStockSelect, txtStockSelect.Parent, this, SecuAsstBlockType.CustomBlockStock);
        }
        /// <summary>
        /// 键盘文本框上选证券
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void txtStockSelect_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key press in the box is passed to the assistant.
            SecuAsstAPI.KeyDownEvent(txtStockSelect, e);
        }

        private void txtStockSelect_Enter(object sender, EventArgs e)
        {
            // If the box still shows the hint text on entry, it is cleared and the text turns
            // black for typing.
            if (txtStockSelect.Text.Trim() == "在此输入证券简称或编码")
            {
                txtStockSelect.Text = "";
                this.txtStockSelect.Properties.Appearance.ForeColor = Color.Black;
            }
        }

        private void txtStockSelect_Leave(object sender, EventArgs e)
        {
            // An empty or blank entry is replaced by the hint text in silver when the box loses
            // focus.
            if (txtStockSelect.Text.Trim() == "")
            {
                txtStockSelect.Text = "在此输入证券简称或编码";
                this.txtStockSelect.Properties.Appearance.ForeColor = Color.Silver;
            }
        }
        /// <summary>
        /// 保存品种列表，生成临时列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Rows are cleared, not the table replaced, so each confirm replaces the earlier pick
            // in the same instance.
            if (_currentSectorData == null)
            {
                _currentSectorData = Utility.FormatDataTable();
            }
            else
            {
                _currentSectorData.Rows.Clear();
            }
            // SelectionMode.One allows at most one selected index. The parallel lists line up with
            // the list box rows because RefreshBlockDetails fills them together.
            ListBox.SelectedIndexCollection idxCollections = this.ImageListStock.SelectedIndices;
            if (idxCollections != null)
            {
                DataRow row = null;
                foreach (int idx in idxCollections)
                {
                    row = _currentSectorData.NewRow();
                    row["SECURITYCODE"] = _lstStockIds[idx];
                    row["SECURITYSHORTNAME"] = _lstStockNms[idx];
                    row["PUBLISHCODE"] = _lstStockPublichCodes[idx];
                    row["CATEGORYCODE"] = _lstStockTypes[idx];
                    _currentSectorData.Rows.Add(row);
                }
            }
            // Setting DialogResult to OK on the hosting form closes it when it is shown modally;
            // with no parent form the rows are filled but no result is set.
            if (this.ParentForm != null)
            {
                (this.ParentForm as CyriTo.EMBaseForm).DialogResult = DialogResult.OK;
            }
        }
        /// <summary>
        /// listbox双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ImageListStock_DoubleClick(object sender, EventArgs e)
        {
            // Same steps as confirm. With nothing selected, SelectedIndices is empty, so the
            // result table has zero rows but the dialog result is still OK.
            if (_currentSectorData == null)
            {
                _currentSectorData = Utility.FormatDataTable();
            }
            else
            {
                _currentSectorData.Rows.Clear();
            }
            ListBox.SelectedIndexCollection idxCollections = this.ImageListStock.SelectedIndices;
            if (idxCollections != null)
            {
                DataRow row = null;
                foreach (int idx in idxCollections)
                {
                    row = _currentSectorData.NewRow();
                    row["SECURITYCODE"] = _lstStockIds[idx];
                    row["SECURITYSHORTNAME"] = _lstStockNms[idx];
                    row["PUBLISHCODE"] = _lstStockPublichCodes[idx];
                    row["CATEGORYCODE"] = _lstStockTypes[idx];
                    _currentSectorData.Rows.Add(row);
                }
            }
            if (this.ParentForm != null)
            {
                (this.ParentForm as CyriTo.EMBaseForm).DialogResult = DialogResult.OK;
            }
        }
        /// <summary>
        /// 点击取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClosed_Click(object sender, EventArgs e)
        {
            // Clearing the rows means a caller reading CurrentSectorData after cancel finds no
            // rows, even if an earlier confirm had filled it. The form is then closed explicitly
            // with Cancel.
            if (_currentSectorData != null)
            {
                _currentSectorData.Rows.Clear();
            }
            if (this.ParentForm != null)
            {
                (this.ParentForm as CyriTo.EMBaseForm).DialogResult = DialogResult.Cancel;
                this.ParentForm.Close();
            }
        }
        #endregion
        #region 资源释放

        /// <summary>
        /// The lists, the cached table, the event handlers and every child control are released
        /// whatever the disposing flag is, and each field is nulled afterwards. Any error is logged
        /// at Debug scope instead of thrown, so components and base.Dispose are still reached.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                DisposeList();
                Utility.DisposeDataTable(_nowDataTable);
                this.ReleaseEvents();
                if (this.EmXtraTabControl != null)
                {
                    this.EmXtraTabControl.Dispose();
                    this.EmXtraTabControl = null;
                }
                if (this.sysTabPage != null)
                {
                    this.sysTabPage.Dispose();
                    this.sysTabPage = null;
                }
                if (this.userTabPage != null)
                {
                    this.userTabPage.Dispose();
                    this.userTabPage = null;
                }
                if (this.txtStockSelect != null)
                {
                    this.txtStockSelect.Dispose();
                    this.txtStockSelect = null;
                }
                if (this.grcResult != null)
                {
                    this.grcResult.Dispose();
                    this.grcResult = null;
                }
                if (this.ImageListStock != null)
                {
                    this.ImageListStock.Dispose();
                    this.ImageListStock = null;
                }
                if (this.btnClosed != null)
                {
                    this.btnClosed.Dispose();
                    this.btnClosed = null;
                }
                if (this.btnSave != null)
                {
                    this.btnSave.Dispose();
                    this.btnSave = null;
                }
                if (this.systemTreeList != null)
                {
                    this.systemTreeList.Dispose();
                    this.systemTreeList = null;
                }
                if (this.userTreeList != null)
                {
                    this.userTreeList.Dispose();
                    this.userTreeList = null;
                }
            }
            catch (Exception e)
            {
                LogWriter.Write("板块管理", "销毁资源发生错误：" + e.Message + "\r\n" + e.StackTrace, LogScope.Debug);
            }
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
