using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LanraVel;
using RenreLin.OfficeData;
using TalreRo.Entity;

namespace RenreLin.UI.UserControls
{
    /// <summary>
    /// 专题统计向导: the topic tree of one category (Code: 102 股票, 107 基金, 109 债券, 117 行业, 120:119 宏观,
    /// 113 商品) above the topic's parameters (specialManager1), whose 插入 button writes =EM_ST(...) into a sheet.
    /// </summary>
    [ComVisible(true), ProgId("RenreLin.UI.UserControls.SpecialStatisticWizard")]
    public class SpecialStatisticWizard : UserControl
    {
        private SplitContainer splitContainer1;
        private TreeView treeView1;
        public SpecialManager specialManager1;
        private SpecialTreeData specialTreeData = new SpecialTreeData();

        /// <summary>
        /// 专题类别
        /// </summary>
        public string Code { get; set; }

        public SpecialStatisticWizard()
        {
            // the topics' parameter bar (layout type SCCompanyLnszie) is the Excel variant here
            TalreRo.SpecialCommon.CommonService.ControlTypes["SCCompanyLnszie"] = typeof(SCCompanyLnszieE);
            InitializeComponent();
            specialManager1.LoadSpecialData = specialTreeData.LoadSpecialData;
            specialManager1.CommonContant = specialTreeData.CommonContant;
            specialManager1.LayoutlHelper = specialTreeData.LayoutlHelper;
            specialManager1.LayoutlHelper.LoadSpecialData = specialManager1.LoadSpecialData;
        }

        /// <summary>
        /// 加载专题目录树: the category's table from SpecialTreeData, rows joined by PARENTID -> ID.
        /// </summary>
        public void InitTreeData()
        {
            treeView1.Nodes.Clear();
            Dictionary<string, DataTable> dic = SpecialTreeData.GetData(new SpecialStatisticData().QuerySpecialTopic());
            DataTable dt;
            if (Code == null || !dic.TryGetValue(Code, out dt) || dt == null)
            {
                return;
            }
            var nodes = new Dictionary<string, TreeNode>();
            foreach (DataRow dr in dt.Rows)
            {
                TreeNode node = new TreeNode(dr["NAME"].ToString());
                node.Name = dr["ID"].ToString();
                node.Tag = dr["ISLEAF"].ToString() == "1" ? node.Name : null;
                nodes[node.Name] = node;
            }
            foreach (DataRow dr in dt.Rows)
            {
                TreeNode parent;
                TreeNode node = nodes[dr["ID"].ToString()];
                if (nodes.TryGetValue(dr["PARENTID"].ToString(), out parent) && parent != node)
                    parent.Nodes.Add(node);
                else
                    treeView1.Nodes.Add(node);
            }
            treeView1.ExpandAll();
        }

        /// <summary>
        /// 选中专题: shows the topic's parameters in specialManager1.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            string code = e.Node.Tag as string;
            if (code == null)
            {
                return;
            }
            ModSpecialtopic mod = specialManager1.GetModSpecialtopicFromDataRow(code);
            if (mod == null)
            {
                return;
            }
            SpecialConstData.currentNodeText = e.Node.Text;
            specialManager1.ShowSpecialTopicForModSpecialtopic(new BindingType(code, e.Node.Text, null, "0", mod, mod.CateGoryCode));
        }

        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.specialManager1 = new RenreLin.UI.UserControls.SpecialManager();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            this.splitContainer1.Panel2.Controls.Add(this.specialManager1);
            this.splitContainer1.Size = new System.Drawing.Size(285, 540);
            this.splitContainer1.SplitterDistance = 220;
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.HideSelection = false;
            this.treeView1.Name = "treeView1";
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // specialManager1
            // 
            this.specialManager1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.specialManager1.Name = "specialManager1";
            // 
            // SpecialStatisticWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "SpecialStatisticWizard";
            this.Size = new System.Drawing.Size(285, 540);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
