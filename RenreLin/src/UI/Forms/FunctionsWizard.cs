using System;
using System.Collections.Generic;
using BrisaTia.Entity.FunctionLib;
using GalraNix.Globals;
using System.Data;
using System.Text;
using System.Windows.Forms;
using RenreLin.UI.Forms;
using GaldaLix.OfficeData.DatabaseBLL;

namespace RenreLin.UI.Forms
{
    /// <summary>
    /// 表示下拉框的选项
    /// </summary>
    class FunctionComboBoxItem
    {
        public string Value;
        public string Name;

        public FunctionComboBoxItem(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}

#if DUPLICATE_OF_010 // FunctionsWizard is built from 010's UI/UserControls/FunctionsWizard.cs
namespace RenreLin.UI.UserControls
{
    /// <summary>
    /// 金融函数对话框组件
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class FunctionsWizard : UserControl
    {

        #region 属性

        /// <summary>
        /// Static, so every instance shares one list. Each completed load replaces it.
        /// </summary>
        private static List<PAD_FinaFunction> _iclist;

        public static List<PAD_FinaFunction> iclist
        {
            get { return _iclist; }
            set { _iclist = value; }
        }
        private List<PAD_FinaFuncCategory> _idlist;

        public List<PAD_FinaFuncCategory> idlist
        {
            get { return _idlist; }
            set { _idlist = value; }
        }

        private DataTable _dtfunccategory;

        public DataTable dtfunccategory
        {
            get { return _dtfunccategory; }
            set { _dtfunccategory = value; }
        }

        private DataTable _dtfunc;

        public DataTable dtfunc
        {
            get { return _dtfunc; }
            set { _dtfunc = value; }
        }

        #endregion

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

        private System.ComponentModel.IContainer components = null;

        public FunctionsWizard()
        {
            InitializeComponent();
        }

        private void FunctionWizard_Load(object sender, EventArgs e)
        {
            MapMessageEvent();
            InitTreeListNote();
        }

        private void MapMessageEvent()
        {

            // Subscribed in Load rather than in InitializeComponent, and only once per Load.
            this.FunctionTreeList.MouseDoubleClick += new MouseEventHandler(FunctionTreeList_MouseDoubleClick);
            this.FunctionTreeList.MouseClick += new MouseEventHandler(FunctionTreeList_MouseClick);
        }


        private void InitTreeListNote()
        {
            // The loading image stays visible until RunWorkerCompleted hides it.
            pictureBox1.Visible = true;
            backgroundWorker1.RunWorkerAsync();
        }

        private void InitFuncList()
        {
            // A new list is built on every call, so functions from earlier loads do not pile up.
            iclist = new List<PAD_FinaFunction>();
            FunctionWizardBLL.InitFuncTopic(iclist, dtfunc);
        }

        /// <summary>
        /// 循环加载数据
        /// </summary>
        private void LoadFunctions(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes)
        {

            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode tln in nodes)
            {
                // Functions are attached only under categories with no child category. Categories
                // that have children are searched recursively instead.
                if (!tln.HasChildren)
                {
                    for (int i = 0; i < dtfunc.Rows.Count; i++)
                    {
                        string funccategorycode = dtfunc.Rows[i]["CATEGORYCODE"].ToString();

                        // Category codes from both tables are compared as strings, so a number and
                        // its text form still match.
                        if (funccategorycode == Convert.ToString(tln["CATEGORYCODE"]))
                        {
                            DevExpress.XtraTreeList.Nodes.TreeListNode mytln = FunctionTreeList.AppendNode(null, tln);
                            // A row with FUNCCHINAME "甲" and FUNCENGNAME "A" shows as "甲(A)".
                            mytln["CATEGORYNAME"] = dtfunc.Rows[i]["FUNCCHINAME"].ToString() + "(" + dtfunc.Rows[i]["FUNCENGNAME"].ToString() + ")";
                            mytln["FUNCNAME"] = dtfunc.Rows[i]["FUNCNAME"].ToString();
                            mytln["FUNCABSTRACT"] = dtfunc.Rows[i]["FUNCABSTRACT"].ToString();
                        }

                    }
                }
                else
                {
                    LoadFunctions(tln.Nodes);

                }

            }
        }

        private void FunctionTreeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (FunctionTreeList.Selection.Count == 0) return;
            DevExpress.XtraTreeList.Nodes.TreeListNode mytln = FunctionTreeList.Selection[0];
            string funcName = mytln["FUNCNAME"].ToString();

            // Category nodes have no FUNCNAME value, so they read as empty here. Only function
            // nodes open the parameter dialog.
            if (!string.IsNullOrEmpty(funcName))
            {
                FunctionParameterWizard.FunctionParameterWizardInstance.SingleShow(funcName, dtfunc);
            }

        }


        /// <summary>
        /// 拼接参数声明
        /// </summary>
        private string AppendFuncParameter(List<FuncParameterJson> list, ref int paramCount, ref string paras)
        {
            StringBuilder sb = new StringBuilder();

            // The list needs at least two entries. The first entry's ParameterValue is read
            // unchecked. The second one's may be null, and it is then skipped.
            List<FuncParameter> parameterlist = list[0].ParameterValue;
            paramCount = parameterlist.Count;
            foreach (FuncParameter parameter in parameterlist)
            {
                // Names in specialEngNames get a trailing 1 in both the declaration and the
                // argument list, so "Type" becomes "Type1 As Variant" and "Type1,". The match is
                // case-sensitive; only the four spellings listed are caught.
                if (IsSpecialName(parameter.ParamEngName))
                {
                    sb.Append(string.Format("{0} As Variant,", parameter.ParamEngName + "1"));
                    paras += parameter.ParamEngName + "1,";
                }
                else
                {
                    sb.Append(string.Format("{0} As Variant,", parameter.ParamEngName));
                    paras += parameter.ParamEngName + ",";
                }
            }

            List<FuncParameter> resultparameterlist = list[1].ParameterValue;
            if (resultparameterlist != null)
            {
                paramCount += resultparameterlist.Count;
                foreach (FuncParameter parameter in resultparameterlist)
                {
                    if (IsSpecialName(parameter.ParamEngName))
                    {
                        sb.Append(string.Format("{0} As Variant,", parameter.ParamEngName + "1"));
                        paras += parameter.ParamEngName + "1,";
                    }
                    else
                    {
                        sb.Append(string.Format("{0} As Variant,", parameter.ParamEngName));
                        paras += parameter.ParamEngName + ",";
                    }
                }
            }

            // Pads the argument list to ten slots with Null. With 3 parameters, "a,b,c" becomes
            // "a,b,c,Null,Null,Null,Null,Null,Null,Null". At 10 or more parameters nothing is
            // added.
            for (int i = paramCount; i < 10; i++)
            {
                paras += "Null" + ",";
            }
            // Every entry appended above ends with a comma, so the last character is always one
            // and is removed here.
            paras = paras.Substring(0, paras.Length - 1);

            return sb.ToString().Substring(0, sb.Length - 1);

        }

        private bool IsSpecialName(string p)
        {
            for (int i = 0, iLen = specialEngNames.Length; i < iLen; i++)
            {
                if (specialEngNames[i] == p) return true;
            }

            return false;
        }

        private static string[] specialEngNames = new string[] { "Return", "Type", "result", "Result" };

        private void FunctionTreeList_MouseClick(object sender, MouseEventArgs e)
        {
            if (FunctionTreeList.Selection.Count == 0) return;
            DevExpress.XtraTreeList.Nodes.TreeListNode mytln = FunctionTreeList.Selection[0];
            // Clicking a category that has children leaves the description unchanged.
            if (!mytln.HasChildren)
            {
                if (mytln["FUNCABSTRACT"] != null)
                {
                    string memo = mytln["FUNCABSTRACT"] == null ? null : mytln["FUNCABSTRACT"].ToString() == null ? null : mytln["FUNCABSTRACT"].ToString();
                    // An empty abstract leaves the previous description in meFunc.
                    if (!string.IsNullOrEmpty(memo))
                    {
                        meFunc.Text = memo;
                    }
                }
                else
                {
                    meFunc.Text = "";
                }
            }
        }

        private void FunctionTreeList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
        }
        private void bt_InsertClick(object sender, EventArgs e)
        {
            if (FunctionTreeList.Selection.Count == 0) return;
            DevExpress.XtraTreeList.Nodes.TreeListNode mytln = FunctionTreeList.Selection[0];
            string funcName = mytln["FUNCNAME"].ToString();

            if (!string.IsNullOrEmpty(funcName))
            {
                FunctionParameterWizard.FunctionParameterWizardInstance.SingleShow(funcName, dtfunc);
            }
        }

        /// <summary>
        /// 转化按钮的位置至前端
        /// </summary>
        public void ChangePosition(ActionPanelPosition app)
        {
            // Top and Buttom keep whatever FlowDirection is already set.
            switch (app)
            {
                case ActionPanelPosition.Top:
                    break;
                case ActionPanelPosition.Right:
                    this.flpPos.FlowDirection = FlowDirection.RightToLeft;
                    break;
                case ActionPanelPosition.Left:
                    this.flpPos.FlowDirection = FlowDirection.LeftToRight;
                    break;
                case ActionPanelPosition.Buttom:
                    break;
            }
        }

        /// <summary>
        /// Runs on the worker thread, so it only loads tables and touches no control.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            dtfunccategory = new DataTable();
            dtfunc = new DataTable();
            dtfunc = FunctionWizardBLL.LoadFunc();
            this.dtfunccategory = FunctionWizardBLL.LoadFuncCategory();
            // Function nodes are appended to a tree bound to this table. They can only hold
            // FUNCNAME and FUNCABSTRACT values if these columns exist here.
            this.dtfunccategory.Columns.Add("FUNCPARA");
            this.dtfunccategory.Columns.Add("FUNCABSTRACT");
            this.dtfunccategory.Columns.Add("FUNCNAME");
        }


        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // The order matters. Binding builds the category nodes from CATEGORYCODE and
            // PCATEGORYCODE. LoadFunctions walks those nodes, so it must run after the binding.
            // InitFuncList reads dtfunc, which DoWork filled.
            if (e.Error != null)
            {
                pictureBox1.Visible = false;
                MessageBox.Show(e.Error.Message);
                return;
            }
            this.FunctionTreeList.DataSource = dtfunccategory;
            FunctionTreeList.ExpandAll();
            LoadFunctions(FunctionTreeList.Nodes);
            InitFuncList();
            pictureBox1.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
    }
}

#endif