/*
 * Shows the user's saved programs in a DevExpress tree list and lets a host react when one is
 * opened, deleted or renamed. Data goes from BindProgramTreeList, or from the PargromDataList
 * setter followed by SetDataSourceBinding, into a three-column DataTable. The tree uses that
 * table's code and parent-code columns to build its hierarchy. Focus, right-click and double-click
 * handlers read the focused or hit node: FocuseNodeInfo turns it into a code/name Hashtable that
 * gates the two buttons and the popup menu, while a double-click forwards the node's code. The
 * delete and rename buttons and menu items raise the host's events, and the actual work is left to
 * those subscribers.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraBars;
using IxreBex.Domain;

namespace IxreBex.SecuFilter
{
    /// <summary>
    /// 已选择方案控件
    /// </summary>
    public class ucUserPargrom : XtraUserControl
    {
        //方案名字
        private const string ProgramName = "PROGRAMNAME";
        //方案编码
        private const string ProgramCode = "PROGRAMCODE";
        /// <summary>
        /// 上级方案编码
        /// </summary>
        private const string PProgramCode = "PPROGRAMCODE";

        private System.ComponentModel.IContainer components = null;
        private WellaNia.XtraEditors.EMSimpleButton btnModifyCaseName;
        private WellaNia.XtraEditors.EMSimpleButton btnDelCase;
        private WellaNia.XtraTreeList.EMTreeList tvProgram;
        private WellaNia.XtraBars.EMPanelControl pcBG;
        private WellaNia.XtraBars.EMPopupMenu ppmMenu;
        private WellaNia.XtraBars.EMBarManager barManager1;
        private DevExpress.XtraBars.BarButtonItem btnDeleteBar;
        private DevExpress.XtraBars.BarButtonItem btnModifyNameBar;

        /// <summary>
        /// 退出时的清理反射资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child controls are disposed and the program table is emptied before the disposing
            // flag is checked. Any exception there is logged and swallowed, so components and the
            // base class are still disposed afterwards.
            try
            {
                if (btnModifyCaseName != null)
                    btnModifyCaseName.Dispose();
                if (btnDelCase != null)
                    btnDelCase.Dispose();
                if (tvProgram != null)
                    tvProgram.Dispose();
                if (pcBG != null)
                    pcBG.Dispose();
                if (ppmMenu != null)
                    ppmMenu.Dispose();
                if (barManager1 != null)
                    barManager1.Dispose();
                if (btnDeleteBar != null)
                    btnDeleteBar.Dispose();
                if (btnModifyNameBar != null)
                    btnModifyNameBar.Dispose();
                if (_pargromDt != null)
                    _pargromDt.Clear();
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("数据浏览器：条件选股dispose--", ex.Message + System.Environment.NewLine + ex.StackTrace, LanraVel.LogScope.Error);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both buttons start disabled until a usable node gets focus. The popup menu's delete and
        /// rename items are wired to the same click handlers as the buttons, so either path raises
        /// the same host event.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnModifyCaseName = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnDelCase = new WellaNia.XtraEditors.EMSimpleButton();
            this.tvProgram = new WellaNia.XtraTreeList.EMTreeList();
            this.pcBG = new WellaNia.XtraBars.EMPanelControl();
            this.ppmMenu = new WellaNia.XtraBars.EMPopupMenu();
            this.btnDeleteBar = new DevExpress.XtraBars.BarButtonItem();
            this.btnModifyNameBar = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new WellaNia.XtraBars.EMBarManager();
            ((System.ComponentModel.ISupportInitialize)(this.tvProgram)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcBG)).BeginInit();
            this.pcBG.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ppmMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnModifyCaseName
            // 
            this.btnModifyCaseName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnModifyCaseName.EMName = null;
            this.btnModifyCaseName.Enabled = false;
            this.btnModifyCaseName.Location = new System.Drawing.Point(76, 357);
            this.btnModifyCaseName.Name = "btnModifyCaseName";
            this.btnModifyCaseName.Size = new System.Drawing.Size(66, 23);
            this.btnModifyCaseName.TabIndex = 72;
            this.btnModifyCaseName.Text = "修改名称";
            this.btnModifyCaseName.Click += new System.EventHandler(this.btnModifyCaseName_Click);
            // 
            // btnDelCase
            // 
            this.btnDelCase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelCase.EMName = null;
            this.btnDelCase.Enabled = false;
            this.btnDelCase.Location = new System.Drawing.Point(4, 357);
            this.btnDelCase.Name = "btnDelCase";
            this.btnDelCase.Size = new System.Drawing.Size(68, 23);
            this.btnDelCase.TabIndex = 71;
            this.btnDelCase.Text = "删除方案";
            this.btnDelCase.Click += new System.EventHandler(this.btnDelCase_Click);
            // 
            // tvProgram
            // 
            this.tvProgram.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvProgram.EMName = null;
            this.tvProgram.Location = new System.Drawing.Point(0, 0);
            this.tvProgram.Name = "tvProgram";
            this.tvProgram.OptionsView.ShowColumns = false;
            this.tvProgram.OptionsView.ShowHorzLines = false;
            this.tvProgram.OptionsView.ShowIndicator = false;
            this.tvProgram.OptionsView.ShowVertLines = false;
            this.tvProgram.OptionsBehavior.Editable = false;
            this.tvProgram.Size = new System.Drawing.Size(285, 354);
            this.tvProgram.TabIndex = 73;
            this.tvProgram.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.tvProgram_FocusedNodeChanged);
            this.tvProgram.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.tvProgram_CustomDrawNodeCell);
            this.tvProgram.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tvProgrom_MouseDoubleClick);
            this.tvProgram.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvProgram_MouseDown);
            this.tvProgram.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // 
            // pcBG
            // 
            this.pcBG.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pcBG.Appearance.Options.UseBackColor = true;
            this.pcBG.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcBG.Controls.Add(this.tvProgram);
            this.pcBG.Controls.Add(this.btnModifyCaseName);
            this.pcBG.Controls.Add(this.btnDelCase);
            this.pcBG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pcBG.EMName = null;
            this.pcBG.Location = new System.Drawing.Point(0, 0);
            this.pcBG.Margin = new System.Windows.Forms.Padding(0);
            this.pcBG.Name = "pcBG";
            this.pcBG.Size = new System.Drawing.Size(285, 384);
            this.pcBG.TabIndex = 74;
            // 
            // ppmMenu
            // 
            this.ppmMenu.EMName = null;
            this.ppmMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDeleteBar),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnModifyNameBar)});
            this.ppmMenu.Manager = this.barManager1;
            this.ppmMenu.Name = "ppmMenu";
            // 
            // btnDeleteBar
            // 
            this.btnDeleteBar.Caption = "删除方案";
            this.btnDeleteBar.Id = 0;
            this.btnDeleteBar.Name = "btnDeleteBar";
            this.btnDeleteBar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDelCase_Click);
            // 
            // btnModifyNameBar
            // 
            this.btnModifyNameBar.Caption = "修改名称";
            this.btnModifyNameBar.Id = 1;
            this.btnModifyNameBar.Name = "btnModifyNameBar";
            this.btnModifyNameBar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnModifyCaseName_Click);
            // 
            // barManager1
            // 
            this.barManager1.EMName = null;
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnDeleteBar,
            this.btnModifyNameBar});
            this.barManager1.MaxItemId = 2;
            // 
            // ucUserPargrom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pcBG);
            this.Name = "ucUserPargrom";
            this.Size = new System.Drawing.Size(285, 384);
            ((System.ComponentModel.ISupportInitialize)(this.tvProgram)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcBG)).EndInit();
            this.pcBG.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ppmMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
        }

        public ucUserPargrom()
        {
            InitializeComponent();
            
        }

       
        /// <summary>
        /// App 的封装
        /// </summary>
        public CyriTo.IApp App
        {
            get
            {
                // The app service is looked up again on every access rather than stored in a
                // field.
                return CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
            }
        }

        #region 树
        /// <summary>
        /// 初始化树形列的列
        /// </summary>
        public void InitColumnOfProgramTreeList()
        {
            // Clearing nodes and columns first lets this run repeatedly without piling up
            // duplicate columns. Only the name column is visible; the two code columns exist so
            // the tree can read the key and parent fields.
            tvProgram.Nodes.Clear();
            tvProgram.Columns.Clear();
            DevExpress.XtraTreeList.Columns.TreeListColumn column = tvProgram.Columns.Add();
            column.Caption = "方案名称";
            column.FieldName = ProgramName;
            column.OptionsColumn.AllowFocus = false;
            column.Visible = true;

            column = tvProgram.Columns.Add();
            column.Caption = "方案编码";
            column.FieldName = ProgramCode;
            column.OptionsColumn.AllowFocus = false;
            column.Visible = false;

            column = tvProgram.Columns.Add();
            column.Caption = "上级方案编码";
            column.FieldName = PProgramCode;
            column.OptionsColumn.AllowFocus = false;
            column.Visible = false;
            // With these two field names set, the tree builds its hierarchy from the flat table: a
            // row becomes the child of the row whose PROGRAMCODE equals its PPROGRAMCODE.
            tvProgram.KeyFieldName = ProgramCode;
            tvProgram.ParentFieldName = PProgramCode;
        }

        public void SetDataSourceBinding()
        {
            // The getter creates an empty table when none is set, so this normally proceeds. It
            // rebuilds the columns, rebinds the table, and expands the first root node with all
            // its descendants.
            if (PargromDataList != null)
            {
                InitColumnOfProgramTreeList();
                tvProgram.DataSource = PargromDataList;
                tvProgram.RefreshDataSource();
                if (tvProgram.Nodes.Count > 0)
                {
                    tvProgram.Nodes[0].ExpandAll();
                }
            }
        }
        
        /// <summary>
        /// 获取已经选择节点的信息
        /// </summary>
        public Hashtable FocuseNodeInfo
        {
            get
            {
                // Computed fresh from the focused node on each access, so every read builds a new
                // Hashtable.
                TreeListNode node = tvProgram.FocusedNode;
                if (node != null)
                {
                    string pcode = node.GetValue(ProgramCode).ToString();
                    string pname = node.GetValue(ProgramName).ToString();
                    // The node coded "1001", and any node with an empty code or name, yields null,
                    // which disables the buttons and suppresses the menu. For example, a focused
                    // row with name "A" and code "1002" gives pcode "1002" and pname "A".
                    if (!string.IsNullOrEmpty(pcode) && !string.IsNullOrEmpty(pname) && pcode != "1001")
                    {
                        Hashtable ht = new Hashtable();
                        ht.Add("pcode", pcode);
                        ht.Add("pname", pname);

                        return ht;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// 修改方案
        /// </summary>
        /// <param name="e"></param>
        private void ModifyProgram(EventArgs e)
        {
            if ((_pargromModifyNameHandler != null) && (FocuseNodeInfo != null))
            {
                _pargromModifyNameHandler.Invoke(FocuseNodeInfo, e);
                if (tvProgram.Nodes.Count > 0)
                {
                    tvProgram.Nodes[0].ExpandAll();
                }
            }
        }
       
        /// <summary>
        /// 删除方案
        /// </summary>
        /// <param name="e"></param>
        private void DeleteProgram(EventArgs e)
        {
            try
            {
                if (FocuseNodeInfo != null)
                {
                    string pname = FocuseNodeInfo["pname"] as string;
                    DialogResult result = App.ShowMessageBox("系统消息", string.Format("确认删除“{0}”吗？ ", pname), CyriTo.MessageBoxButtonType.OK_Cancel, CyriTo.MessageBoxFormType.Question);
                    if (result == DialogResult.OK && (_pargromDeleteHandler != null))
                    {
                        _pargromDeleteHandler.Invoke(FocuseNodeInfo, e);
                        if (tvProgram.Nodes.Count > 0)
                        {
                            tvProgram.Nodes[0].ExpandAll();
                        }
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// 方案数据集合
        /// </summary>
        [Browsable(false)]
        public DataTable PargromDataList
        {
            get
            {
                try
                {
                    // Lazily creates the empty three-column table, so the getter returns a table
                    // even before any binding; a failure while creating it yields null.
                    if (_pargromDt == null)
                        InitProgramDt();
                    return _pargromDt;
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                _pargromDt = value;
            }
        }

        /// <summary>
        /// 初始化方案DataTable
        /// </summary>
        private void InitProgramDt()
        {
            // Replaces any existing table, including one given through the setter. The columns are
            // untyped DataColumns, which default to string.
            _pargromDt = new DataTable();
            _pargromDt.Columns.AddRange(new DataColumn[] { new DataColumn(ProgramName), new DataColumn(ProgramCode), new DataColumn(PProgramCode) });
        }
        /// <summary>
        /// 设置树节点的字体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void tvProgram_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            // Runs for each drawn cell: rows whose parent code is "0" are drawn bold and all
            // others regular. Rows added by BindProgramTreeList have parent "1001", so they draw
            // regular.
            try
            {
                //第一层显示粗体
                if (Convert.ToString(e.Node[PProgramCode]) == "0")
                {
                    e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font.Name, e.Appearance.Font.Size, System.Drawing.FontStyle.Bold);
                }
                else
                {
                    e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font.Name, e.Appearance.Font.Size, System.Drawing.FontStyle.Regular);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        ///  绑定树形参数
        /// </summary>
        /// <param name="listProgram"></param>
        public void BindProgramTreeList(List<ProgramObj> listProgram)
        {
            // Starts from a fresh table, so earlier rows are dropped. It relies on the key and
            // parent field names already set by InitColumnOfProgramTreeList.
            InitProgramDt();
            // Sorts the caller's own list in place by name before the rows are added, so the tree
            // shows programs in that order.
            listProgram.Sort(compProgram);
            foreach (ProgramObj program in listProgram)
            {
                DataRow fRow = PargromDataList.NewRow();
                fRow[ProgramName] = program.ProgramName;
                fRow[ProgramCode] = program.ProgramCode;
                // Every row gets the same parent code "1001", so all programs sit on one level.
                // FocuseNodeInfo rejects none of them unless a program itself has the code "1001".
                fRow[PProgramCode] = "1001";
                PargromDataList.Rows.Add(fRow);
            }
            tvProgram.DataSource = PargromDataList;
            tvProgram.RefreshDataSource();
            if (tvProgram.Nodes.Count > 0)
            {
                tvProgram.Nodes[0].ExpandAll();
            }
        }

        private int compProgram(ProgramObj p1, ProgramObj p2)
        {
            // Uses string.CompareTo, which compares using the current culture.
            return p1.ProgramName.CompareTo(p2.ProgramName);
        }

        /// <summary>
        /// 绑定树节点双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void tvProgrom_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Hit-tests the mouse point, so a double-click on empty space finds no node and
                // raises nothing. Convert.ToString turns a null code into an empty string, and any
                // exception is swallowed.
                TreeListHitInfo hitInfo = tvProgram.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
                TreeListNode node = hitInfo.Node;
                if (node == null)
                {
                    return;
                }
                if (_pargromNodeMouseDoubleClickHandler != null)
                {
                    _pargromNodeMouseDoubleClickHandler(Convert.ToString(node.GetValue(ProgramCode)));
                }
            }
            catch
            {
            }
        }
        private void tvProgram_MouseDown(object sender, MouseEventArgs e)
        {
            TreeListHitInfo hitInfo = tvProgram.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));

            // A right-click on a node first focuses it, which raises FocusedNodeChanged and
            // updates the buttons before the menu decision.
            if (e.Button == MouseButtons.Right && hitInfo.Node != null)
            {
                tvProgram.FocusedNode = hitInfo.Node;

                // The menu appears at the screen cursor position only for nodes other than "1001"
                // that also have a non-empty code and name.
                if ((string)hitInfo.Node.GetValue(ProgramCode) != "1001" && FocuseNodeInfo != null)
                {
                    ppmMenu.ShowPopup(MousePosition);
                }
            }
            // Any mouse press on a node records it as SelectNode; presses on empty space keep the
            // previous value.
            if (hitInfo.Node != null)
            {
                _selectNode = hitInfo.Node;
            }
        }
        private TreeListNode _selectNode;

        /// <summary>
        /// 已选择的节点
        /// </summary>
        public TreeListNode SelectNode
        {
            get { return _selectNode; }
            set
            {
                _selectNode = value;
            }
        }

        void tvProgram_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
           
            // Both buttons follow one rule: they are enabled exactly when FocuseNodeInfo is
            // non-null.
            this.btnDelCase.Enabled = this.btnModifyCaseName.Enabled = FocuseNodeInfo!=null;
            
        }

        #region 事件

        [Category("自定义事件"), Description("内部TreeView节点双击事件")]
        public event ProgramNodeDoubleHandler PargromNodeMouseDoubleClick
        {
            // These public events store subscribers in private delegate fields so the click
            // handlers can test for null and invoke them directly.
            add { _pargromNodeMouseDoubleClickHandler += value; }
            remove { _pargromNodeMouseDoubleClickHandler -= value; }
        }

        [Category("自定义事件"), Description("TreeView 删除节点事件")]
        public event EventHandler PargromDeleteClick
        {
            add { _pargromDeleteHandler += value; }
            remove { _pargromDeleteHandler -= value; }
        }

        [Category("自定义事件"), Description("修改方案名称")]
        public event EventHandler PargromModifyNameClick
        {
            add { _pargromModifyNameHandler += value; }
            remove { _pargromModifyNameHandler -= value; }

        }

        #endregion

        private ProgramNodeDoubleHandler _pargromNodeMouseDoubleClickHandler;
        private EventHandler _pargromDeleteHandler;
        private EventHandler _pargromModifyNameHandler;
        private DataTable _pargromDt;
        /// <summary>
        /// The sender passed on is the clicked button or menu item, not the node, and no
        /// confirmation is asked here. Subscribers can read FocuseNodeInfo or SelectNode to find
        /// which program to delete.
        /// </summary>
        private void btnDelCase_Click(object sender, EventArgs e)
        {
            if (_pargromDeleteHandler != null)
            {
                _pargromDeleteHandler(sender, e);
            }
        }

        //修改方案名称
        private void btnModifyCaseName_Click(object sender, EventArgs e)
        {
            // Like delete, this passes the clicked button or menu item through unchanged, and the
            // rename itself is left to the subscriber.
            if (_pargromModifyNameHandler != null)
            {
                _pargromModifyNameHandler(sender, e);
            }
        }
    }
}
