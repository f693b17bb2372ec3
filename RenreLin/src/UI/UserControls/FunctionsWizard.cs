/*
 * A WinForms user control that shows a tree of financial-function categories, with the functions
 * as leaves, and opens a parameter wizard for the one the user picks. On load it shows a busy
 * picture and starts a background worker, which fetches the function and category tables through
 * FunctionWizardBLL. When the worker completes, the category table is bound to the tree through
 * CATEGORYCODE/PCATEGORYCODE, function rows are appended under leaf categories, and the picture is
 * hidden. A single click shows a function's abstract in the memo box, while a double click or the
 * insert button hands the function name and dtfunc to FunctionParameterWizard, so these handlers
 * only find data after loading has finished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

using Excel = Microsoft.Office.Interop.Excel;
using BrisaTia.Entity.FunctionLib;
using GalraNix.Globals;
using GaldaLix.OfficeData.DatabaseBLL;
using DevExpress.XtraTreeList.Nodes;
using RenreLin.UI.Forms;

namespace RenreLin.UI.UserControls
{
    [ComVisible(true)]
    public class FunctionsWizard : UserControl
    {
        #region 组件设计器生成的代码
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.MemoEdit meFunc;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private System.Windows.Forms.FlowLayoutPanel flpPos;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraTreeList.TreeList FunctionTreeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CATEGORYNAME;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CATEGORYCODE;
        private DevExpress.XtraTreeList.Columns.TreeListColumn FUNCABSTRACT;
        private DevExpress.XtraTreeList.Columns.TreeListColumn FUNCPARA;
        private DevExpress.XtraTreeList.Columns.TreeListColumn FUNCNAME;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a vertical split: the tree and busy picture fill the top 440 pixels, and the
        /// memo box and button strip sit below. CATEGORYNAME is the only visible column. The other
        /// columns are hidden and hold per-node data that the click handlers read.
        /// </summary>
        private void InitializeComponent()
        {
            this.meFunc = new DevExpress.XtraEditors.MemoEdit();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.FunctionTreeList = new DevExpress.XtraTreeList.TreeList();
            this.CATEGORYNAME = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.CATEGORYCODE = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.FUNCABSTRACT = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.FUNCPARA = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.FUNCNAME = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.flpPos = new System.Windows.Forms.FlowLayoutPanel();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.meFunc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FunctionTreeList)).BeginInit();
            this.flpPos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // meFunc
            // 
            this.meFunc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.meFunc.Location = new System.Drawing.Point(0, 0);
            this.meFunc.Name = "meFunc";
            this.meFunc.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(245)))), ((int)(((byte)(241)))));
            this.meFunc.Properties.Appearance.Options.UseBackColor = true;
            this.meFunc.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.meFunc.Size = new System.Drawing.Size(334, 40);
            this.meFunc.TabIndex = 1;
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.pictureBox1);
            this.splitContainerControl1.Panel1.Controls.Add(this.FunctionTreeList);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.meFunc);
            this.splitContainerControl1.Panel2.Controls.Add(this.flpPos);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(334, 518);
            this.splitContainerControl1.SplitterPosition = 440;
            this.splitContainerControl1.TabIndex = 1;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // FunctionTreeList
            // 
            this.FunctionTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.CATEGORYNAME,
            this.CATEGORYCODE,
            this.FUNCABSTRACT,
            this.FUNCPARA,
            this.FUNCNAME});
            this.FunctionTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FunctionTreeList.KeyFieldName = "CATEGORYCODE";
            this.FunctionTreeList.Location = new System.Drawing.Point(0, 0);
            this.FunctionTreeList.Name = "FunctionTreeList";
            this.FunctionTreeList.OptionsView.ShowColumns = false;
            this.FunctionTreeList.OptionsView.ShowHorzLines = false;
            this.FunctionTreeList.OptionsView.ShowIndicator = false;
            this.FunctionTreeList.OptionsView.ShowVertLines = false;
            this.FunctionTreeList.ParentFieldName = "PCATEGORYCODE";
            this.FunctionTreeList.Size = new System.Drawing.Size(334, 440);
            this.FunctionTreeList.TabIndex = 0;
            this.FunctionTreeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.FunctionTreeList_FocusedNodeChanged);
            // 
            // CATEGORYNAME
            // 
            this.CATEGORYNAME.Caption = "金融工程函数";
            this.CATEGORYNAME.FieldName = "CATEGORYNAME";
            this.CATEGORYNAME.Name = "CATEGORYNAME";
            this.CATEGORYNAME.OptionsColumn.AllowEdit = false;
            this.CATEGORYNAME.OptionsColumn.AllowFocus = false;
            this.CATEGORYNAME.OptionsColumn.AllowMove = false;
            this.CATEGORYNAME.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.CATEGORYNAME.OptionsColumn.AllowSize = false;
            this.CATEGORYNAME.OptionsColumn.AllowSort = false;
            this.CATEGORYNAME.OptionsColumn.ReadOnly = true;
            this.CATEGORYNAME.Visible = true;
            this.CATEGORYNAME.VisibleIndex = 0;
            // 
            // CATEGORYCODE
            // 
            this.CATEGORYCODE.Caption = "CATEGORYCODE";
            this.CATEGORYCODE.FieldName = "CATEGORYCODE";
            this.CATEGORYCODE.Name = "CATEGORYCODE";
            this.CATEGORYCODE.OptionsColumn.AllowEdit = false;
            this.CATEGORYCODE.OptionsColumn.AllowFocus = false;
            this.CATEGORYCODE.OptionsColumn.AllowMove = false;
            this.CATEGORYCODE.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.CATEGORYCODE.OptionsColumn.AllowSize = false;
            this.CATEGORYCODE.OptionsColumn.AllowSort = false;
            this.CATEGORYCODE.OptionsColumn.ReadOnly = true;
            // 
            // FUNCABSTRACT
            // 
            this.FUNCABSTRACT.Caption = "FUNCABSTRACT";
            this.FUNCABSTRACT.FieldName = "FUNCABSTRACT";
            this.FUNCABSTRACT.Name = "FUNCABSTRACT";
            this.FUNCABSTRACT.OptionsColumn.AllowEdit = false;
            this.FUNCABSTRACT.OptionsColumn.AllowFocus = false;
            this.FUNCABSTRACT.OptionsColumn.AllowMove = false;
            this.FUNCABSTRACT.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.FUNCABSTRACT.OptionsColumn.AllowSize = false;
            this.FUNCABSTRACT.OptionsColumn.AllowSort = false;
            this.FUNCABSTRACT.OptionsColumn.ReadOnly = true;
            // 
            // FUNCPARA
            // 
            this.FUNCPARA.Caption = "FUNCPARA";
            this.FUNCPARA.FieldName = "FUNCPARA";
            this.FUNCPARA.Name = "FUNCPARA";
            // 
            // FUNCNAME
            // 
            this.FUNCNAME.Caption = "FUNCNAME";
            this.FUNCNAME.FieldName = "FUNCNAME";
            this.FUNCNAME.Name = "FUNCNAME";
            // 
            // flpPos
            // 
            this.flpPos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flpPos.Controls.Add(this.simpleButton1);
            this.flpPos.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpPos.Location = new System.Drawing.Point(1, 43);
            this.flpPos.Name = "flpPos";
            this.flpPos.Size = new System.Drawing.Size(333, 27);
            this.flpPos.TabIndex = 0;
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(255, 3);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(75, 21);
            this.simpleButton1.TabIndex = 0;
            this.simpleButton1.Text = "插入函数";
            this.simpleButton1.Click += new System.EventHandler(this.bt_InsertClick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.Image = global::RenreLin.Properties.Resources._294;
            this.pictureBox1.Location = new System.Drawing.Point(95, 188);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(131, 13);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // FunctionsWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "FunctionsWizard";
            this.Size = new System.Drawing.Size(334, 518);
            this.Load += new System.EventHandler(this.FunctionWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.meFunc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FunctionTreeList)).EndInit();
            this.flpPos.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region 初始化——控件加载
        public FunctionsWizard()
        {
            InitializeComponent();       
        }
        /// <summary>
        /// Static, so one list is shared by every instance, and each instance's InitFuncList
        /// replaces it.
        /// </summary>
        static List<PAD_FinaFunction> _iclist = null;
        public static List<PAD_FinaFunction> iclist
        {
            get { return _iclist; }
            set { _iclist = value; }
        }
        List<PAD_FinaFuncCategory> _idlist = null;
        public List<PAD_FinaFuncCategory> idlist
        {
            get { return _idlist; }
            set { _idlist = value; }
        }
        /// <summary>
        /// Both tables are filled on the worker thread and stay null until DoWork has run.
        /// </summary>
        DataTable _dtfunccategory = null;
        public DataTable dtfunccategory
        {
            get { return _dtfunccategory; }
            set { _dtfunccategory = value; }
        }
        DataTable _dtfunc = null;
        public DataTable dtfunc
        {
            get { return _dtfunc; }
            set { _dtfunc = value; }
        }

        /// <summary>
        /// 初始化消息处理绑定
        /// </summary>
        private void FunctionWizard_Load(object sender, EventArgs e)
        {
            // Handlers are wired before loading starts. The tree stays empty until the worker
            // completes, so early clicks find no selection.
            MapMessageEvent();
            
            InitTreeListNote();

        }
        /// <summary>
        /// 消息绑定
        /// </summary>
        private void MapMessageEvent()
        {
            FunctionTreeList.MouseDoubleClick += new MouseEventHandler(FunctionTreeList_MouseDoubleClick);
            FunctionTreeList.MouseClick += new MouseEventHandler(FunctionTreeList_MouseClick);
        }
        private void InitTreeListNote()
        {
            pictureBox1.Visible = true;
            // Loading runs off the UI thread. Nothing is bound here; binding happens in
            // RunWorkerCompleted.
            backgroundWorker1.RunWorkerAsync();
        }
        private void InitFuncList()
        {
            iclist = new List<PAD_FinaFunction>();
            // Reads dtfunc, so it has to run after the worker has filled that table, which is why
            // it is called from the completion handler.
            FunctionWizardBLL.InitFuncTopic(iclist, dtfunc);
        }
        /// <summary>
        /// 递归加载自定义函数树节点数据
        /// </summary>
        /// <param name="nodes">Parent节点</param>
        private void LoadFunctions(TreeListNodes nodes)
        {
            // Walks the tree recursively and attaches functions only to categories with no child
            // categories. Each such leaf scans every dtfunc row, so the cost is leaves times rows.
            // For example, a leaf with CATEGORYCODE "A01" and two dtfunc rows coded "A01" gets two
            // child nodes.
            foreach (TreeListNode node in nodes)
            {
                if (!node.HasChildren)
                {
                    for (int i = 0; i < dtfunc.Rows.Count; i++)
                    {
                        string a = dtfunc.Rows[i]["CATEGORYCODE"].ToString();
                        if (a == Convert.ToString(node["CATEGORYCODE"]))
                        {
                             // The node is created with no data object, so each cell the handlers
                             // later read is set one by one below.
                             TreeListNode child = FunctionTreeList.AppendNode(null,node);
                             // The label joins the Chinese and English names. A row with
                             // FUNCCHINAME "Alpha" and FUNCENGNAME "Beta" shows as "Alpha(Beta)".
                             child["CATEGORYNAME"] = dtfunc.Rows[i]["FUNCCHINAME"].ToString() + "(" + dtfunc.Rows[i]["FUNCENGNAME"].ToString() + ")";
                             child["FUNCNAME"] = dtfunc.Rows[i]["FUNCNAME"].ToString();
                             child["FUNCABSTRACT"] = dtfunc.Rows[i]["FUNCABSTRACT"].ToString();
                        }
                    }  
                }
                else
                {
                    LoadFunctions(node.Nodes);
                }
            }
        }
        #endregion
        #region Tree鼠标事件——点击后事件
        private void FunctionTreeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
           
            // Category nodes come from the bound table, where FUNCNAME is an empty added column.
            // That gives an empty string, so only function leaves open the wizard.
            if (FunctionTreeList.Selection.Count == 0)
            {
                return;
            }
            TreeListNode tny = FunctionTreeList.Selection[0];
            string sname=tny["FUNCNAME"].ToString();
            
            if(!string.IsNullOrEmpty(sname))
            {
              FunctionParameterWizard.FunctionParameterWizardInstance.SingleShow(sname, dtfunc);
            }
        } 
        /// <summary>
        /// Exact, case-sensitive matches against these get "1" appended, which is why both "result"
        /// and "Result" are listed.
        /// </summary>
        static string[] specialEngNames = new string[] { "Return", "Type", "result", "Result" }; 

        /// <summary>
        /// 获得绑定的参数列表
        /// </summary>
        /// <param name="list"></param>
        /// <param name="paramCount"></param>
        /// <param name="paras"></param>
        /// <returns></returns>
        string AppendFuncParameter(List<FuncParameterJson> list, ref int paramCount, ref string paras)
        {
            // Builds a "name As Variant" declaration list from list[0] and, when its
            // ParameterValue is not null, list[1]. The call list is appended to paras and padded
            // with "Null" to ten entries. For parameters Rate and Type, this returns "Rate As
            // Variant,Type1 As Variant" and adds "Rate,Type1" followed by eight "Null" entries.
            // list must hold at least two entries. With no parameters at all, the trailing-comma
            // trim gets length -1 and Substring throws.
            StringBuilder strParams = new StringBuilder();
            var list1 = list[0].ParameterValue;
            paramCount = list1.Count;
            foreach (FuncParameter item in list1)
            {
                if (IsSpecialName(item.ParamEngName))
                {
                    strParams.Append(string.Format("{0} As Variant,", item.ParamEngName + "1"));
                    paras += item.ParamEngName + "1,";
                }
                else
                {
                    strParams.Append(string.Format("{0} As Variant,", item.ParamEngName));
                    paras += item.ParamEngName + ",";
                }
            }
            var list2 = list[1].ParameterValue;
            if (list2 != null)
            {
                paramCount += list2.Count;
                foreach (FuncParameter item in list2)
                {
                    if (IsSpecialName(item.ParamEngName))
                    {
                        strParams.Append(string.Format("{0} As Variant,", item.ParamEngName + "1"));
                        paras += item.ParamEngName + "1,";
                    }
                    else
                    {
                        strParams.Append(string.Format("{0} As Variant,", item.ParamEngName));
                        paras += item.ParamEngName + ",";
                    }
                }
            }
            // Does nothing when there are ten or more parameters, so paras then holds only the
            // real names.
            for (int i = paramCount; i < 10; i++)
            {
                paras += "Null,";
            }
            paras = paras.Substring(0, paras.Length - 1);
            return strParams.ToString().Substring(0, strParams.Length - 1);
        }

        /// <summary>
        /// Linear search using ordinal string equality, so "TYPE" is not treated as special.
        /// </summary>
        private bool IsSpecialName(string p)
        {
            int i = 0, j = specialEngNames.Length;
            while (i < j)
            {
                if (specialEngNames[i] == p)
                {
                    return true;
                }
                i++;
            }
            return false;
        }

        /// <summary>
        /// 单击树节点，解析参数获取相应的函数简要介绍
        /// </summary>
        private void FunctionTreeList_MouseClick(object sender, MouseEventArgs e)
        {
            if (FunctionTreeList.Selection.Count == 0)
            {
                return;
            }
            TreeListNode tny = FunctionTreeList.Selection[0];
            // Only leaves change the memo. A click on a category keeps the previous text.
            if (!tny.HasChildren)
            {
                if (tny["FUNCABSTRACT"] != null)
                {
                    string s = null;
                    if(tny["FUNCABSTRACT"].ToString()!=null)
                    { 
                        s= tny["FUNCABSTRACT"].ToString();
                    }
                    // An empty or DBNull abstract also keeps the old text. Only a null cell clears
                    // it, through the else branch.
                    if(!string.IsNullOrEmpty(s))
                    {
                        meFunc.Text = s;
                    }                   
                }
                else
                {
                    meFunc.Text = "";
                }
            }
        }
        /// <summary>
        /// 树节点触发事件
        /// </summary>
      
        private void FunctionTreeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
        }

        private void bt_InsertClick(object sender, EventArgs e)
        {
            if (FunctionTreeList.Selection.Count == 0)
            {
                return;
            }
            TreeListNode tny = FunctionTreeList.Selection[0];
            string sname = tny["FUNCNAME"].ToString();

            // Uses the same rule as the double-click handler, so the button and a double click
            // open the same wizard.
            if (!string.IsNullOrEmpty(sname))
            {
                FunctionParameterWizard.FunctionParameterWizardInstance.SingleShow(sname, dtfunc);
            }
        }
        #endregion
        #region 按钮面板位置
        /// <summary>
        /// 改变按钮的位置
        /// </summary>
        /// <param name="app"></param>
        public void ChangePosition(ActionPanelPosition app)
        {
            // RIGHT_BOTTOM flows the button to the right edge and LEFT_BTTOM to the left. Any
            // other value leaves the layout unchanged.
            switch (app)
            {
                case ActionPanelPosition.RIGHT_BOTTOM:
                    flpPos.FlowDirection = FlowDirection.RightToLeft;
                    break;
                case ActionPanelPosition.LEFT_BTTOM:
                    flpPos.FlowDirection = FlowDirection.LeftToRight;
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Runs on the worker thread and touches no controls. The three added empty columns give
        /// the bound category rows the FUNCPARA, FUNCABSTRACT and FUNCNAME fields that the hidden
        /// tree columns and the click handlers read.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            dtfunccategory = new DataTable();
            dtfunc = new DataTable();
            dtfunc = FunctionWizardBLL.LoadFunc();
            dtfunccategory = FunctionWizardBLL.LoadFuncCategory();
            dtfunccategory.Columns.Add("FUNCPARA");
            dtfunccategory.Columns.Add("FUNCABSTRACT");
            dtfunccategory.Columns.Add("FUNCNAME");
        }

        /// <summary>
        /// Runs back on the UI thread. The order matters: binding first creates the category nodes,
        /// so LoadFunctions can find the leaves. Functions are appended only after that, and iclist
        /// is built from dtfunc before the busy picture is hidden.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            FunctionTreeList.DataSource = dtfunccategory;
            FunctionTreeList.ExpandAll();
            LoadFunctions(FunctionTreeList.Nodes);
            InitFuncList();
            pictureBox1.Visible = false;
        }
    }
}
