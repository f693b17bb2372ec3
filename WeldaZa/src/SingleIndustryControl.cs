using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using EmSocketClient;
using LanraVel;

namespace WeldaZa
{
    /// <summary>
    /// 单行业数据输出：选行业标准(新标准/旧标准)和行业，列出该行业各效益指标各期的值
    /// </summary>
    public class SingleIndustryControl : IndustryControlBase
    {
        private RadioButton rbNew;
        private RadioButton rbOld;
        private TreeView treeIndustry;
        private DataGridView gridValue;
        private Label lblTitle;
        private DataTable indexes;

        public SingleIndustryControl()
        {
            InitializeComponent();
            this.LoadIn += new EventHandler(SingleIndustryControl_LoadIn);
            this.HandleCreated += new EventHandler(SingleIndustryControl_LoadIn);
        }

        private void InitializeComponent()
        {
            Panel left = new Panel();
            left.Dock = DockStyle.Left;
            left.Width = 220;
            Panel radios = new Panel();
            radios.Dock = DockStyle.Top;
            radios.Height = 28;
            this.rbNew = new RadioButton();
            this.rbNew.Text = "新标准";
            this.rbNew.Location = new Point(6, 4);
            this.rbNew.Width = 80;
            this.rbNew.Checked = true;
            this.rbOld = new RadioButton();
            this.rbOld.Text = "旧标准";
            this.rbOld.Location = new Point(96, 4);
            this.rbOld.Width = 80;
            this.rbNew.CheckedChanged += new EventHandler(rb_CheckedChanged);
            radios.Controls.Add(this.rbNew);
            radios.Controls.Add(this.rbOld);
            this.treeIndustry = new TreeView();
            this.treeIndustry.Dock = DockStyle.Fill;
            this.treeIndustry.HideSelection = false;
            this.treeIndustry.AfterSelect += new TreeViewEventHandler(treeIndustry_AfterSelect);
            left.Controls.Add(this.treeIndustry);
            left.Controls.Add(radios);
            this.lblTitle = new Label();
            this.lblTitle.Dock = DockStyle.Top;
            this.lblTitle.Height = 24;
            this.lblTitle.TextAlign = ContentAlignment.MiddleLeft;
            this.lblTitle.Text = "请选择行业";
            this.gridValue = new DataGridView();
            this.gridValue.Dock = DockStyle.Fill;
            this.gridValue.ReadOnly = true;
            this.gridValue.AllowUserToAddRows = false;
            this.gridValue.RowHeadersVisible = false;
            this.gridValue.BackgroundColor = Color.White;
            this.gridValue.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.Controls.Add(this.gridValue);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(left);
            this.BackColor = Color.White;
        }

        /// <summary>
        /// 当前行业标准：新标准 / 旧标准
        /// </summary>
        public string Standard
        {
            get { return this.rbOld.Checked ? "旧标准" : "新标准"; }
        }

        /// <summary>
        /// 当前行业各指标的值(行=指标，列=期)
        /// </summary>
        public DataTable ValueTable
        {
            get { return this.gridValue.DataSource as DataTable; }
        }

        internal TreeView IndustryTree
        {
            get { return this.treeIndustry; }
        }

        /// <summary>
        /// 按 Parameters["treeType"] 选行业标准：1 或 "旧标准" 为旧标准，其他为新标准
        /// </summary>
        public void SetRadioSelectIndex()
        {
            string treeType = Convert.ToString(Parameters["treeType"]);
            bool old = treeType == "1" || treeType == "旧标准";
            this.rbOld.Checked = old;
            this.rbNew.Checked = !old;
        }

        private void SingleIndustryControl_LoadIn(object sender, EventArgs e)
        {
            if (this.treeIndustry.Nodes.Count == 0)
            {
                LoadIndustries();
            }
        }

        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            if (this.IsHandleCreated)
            {
                LoadIndustries();
            }
        }

        /// <summary>
        /// 行业：先取本地缓存，没有缓存时向服务查询(异步)
        /// </summary>
        private void LoadIndustries()
        {
            IndexBusiness.SetIndustry();
            DataTable cached = this.rbOld.Checked ? IndexBusiness.OldIndustryTree : IndexBusiness.NewIndustryTree;
            if (cached != null && cached.Rows.Count > 0)
            {
                FillTree(cached);
                return;
            }
            Thread thread = new Thread(new IndexBusiness().StartAddDataToTreeList);
            thread.IsBackground = true;
            thread.Start(new object[] { new DelegateMgr.QueryHandle(AfterGetIndustry), this.Standard });
        }

        private void AfterGetIndustry(ResultData data)
        {
            if (data == null || data.Data == null || data.Data.Tables.Count == 0) return;
            DataTable table = data.Data.Tables[0];
            if (!this.IsHandleCreated || this.IsDisposed) return;
            try
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    // 切换标准后，先前标准的应答不再显示
                    if (table.Rows.Count > 0 && table.Rows[0]["STR_BIAOZHUN"].ToString().Trim() != this.Standard) return;
                    FillTree(table);
                }));
            }
            catch (InvalidOperationException)
            {
                // 控件已释放
            }
        }

        internal void FillTree(DataTable industries)
        {
            this.treeIndustry.BeginUpdate();
            // 先取消选择：删去选中的行业时树会改选另一行业(如旧标准下选中新标准的N03)
            this.treeIndustry.SelectedNode = null;
            this.treeIndustry.Nodes.Clear();
            this.gridValue.DataSource = null;
            this.lblTitle.Text = "请选择行业";
            Dictionary<string, TreeNode> nodes = new Dictionary<string, TreeNode>();
            foreach (DataRow dr in industries.Rows)
            {
                TreeNode node = new TreeNode(dr["STR_INDUSTRYNAME"].ToString());
                node.Tag = dr["STR_INDUSTRYCODE"].ToString();
                nodes[node.Tag.ToString()] = node;
            }
            foreach (DataRow dr in industries.Rows)
            {
                TreeNode node = nodes[dr["STR_INDUSTRYCODE"].ToString()];
                TreeNode parent;
                if (nodes.TryGetValue(dr["STR_PARENTCODE"].ToString(), out parent))
                    parent.Nodes.Add(node);
                else
                    this.treeIndustry.Nodes.Add(node);
            }
            this.treeIndustry.ExpandAll();
            this.treeIndustry.EndUpdate();
        }

        private void treeIndustry_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node == null) return;
            ShowIndustry(e.Node.Tag.ToString(), e.Node.Text);
        }

        internal void ShowIndustry(string industryCode, string industryName)
        {
            try
            {
                if (this.indexes == null) this.indexes = IndustryValueQuery.GetIndexes();
                List<KeyValuePair<string, string>> names = new List<KeyValuePair<string, string>>();
                foreach (DataRow dr in this.indexes.Rows)
                {
                    names.Add(new KeyValuePair<string, string>(dr["STR_ZBCODE"].ToString(),
                        string.Format("{0}({1})", dr["STR_ZBNAME"], dr["STR_UNIT"])));
                }
                DataTable values = IndustryValueQuery.GetValues(new string[] { industryCode }, null);
                this.gridValue.DataSource = IndustryValueQuery.Pivot(values, "STR_ZBCODE", names, "指标名称");
                this.gridValue.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                this.gridValue.Columns[0].Width = 200;
                this.lblTitle.Text = string.Format("{0}({1})  {2}", industryName, industryCode, this.Standard);
            }
            catch (Exception ex)
            {
                LogHelper.Write(ex);
                this.lblTitle.Text = "数据获取失败";
            }
        }
    }
}
