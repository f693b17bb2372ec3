using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CyriTo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace RenmeDor
{
    /// <summary>
    /// 选择参考曲线：曲线树（AppDir\data\mdata\BondData\CurvesTreeList.dat）与曲线日期。
    /// 确定后 CurrentNode 为选中的曲线（叶子节点），CurveDateTime 为选中的日期。
    /// </summary>
    public class SelectCurve : Form
    {
        private readonly TreeList treeList = new TreeList();
        private readonly DevExpress.XtraEditors.DateEdit dateEdit = new DevExpress.XtraEditors.DateEdit();

        public DateTime CurveDateTime { get; set; }

        public TreeListNode CurrentNode { get; set; }

        /// <summary>打开时定位到的曲线代码</summary>
        public string CurrentNodeCode { get; set; }

        public SelectCurve()
        {
            CurveDateTime = DateTime.Now;
            this.Text = "选择曲线";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(340, 420);

            Label label = new Label { Text = "曲线日期", Location = new Point(10, 12), AutoSize = true };
            dateEdit.Location = new Point(80, 9);
            dateEdit.Size = new Size(120, 21);
            TreeListColumn name = new TreeListColumn { FieldName = QuotedPricesOfBonds.NAME_CURVE_NODE_NAME, Caption = "曲线", Visible = true, VisibleIndex = 0 };
            treeList.Columns.AddRange(new TreeListColumn[] { name });
            treeList.KeyFieldName = QuotedPricesOfBonds.NAME_CURVE_NODE_ID;
            treeList.ParentFieldName = QuotedPricesOfBonds.NAME_CURVE_NODE_PID;
            treeList.RootValue = " ";
            treeList.OptionsBehavior.Editable = false;
            treeList.OptionsView.ShowColumns = false;
            treeList.Location = new Point(10, 38);
            treeList.Size = new Size(320, 340);
            treeList.DoubleClick += new EventHandler(btnOK_Click);
            Button ok = new Button { Text = "确定", Location = new Point(170, 386), Size = new Size(75, 25) };
            Button cancel = new Button { Text = "取消", Location = new Point(255, 386), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            ok.Click += new EventHandler(btnOK_Click);
            this.AcceptButton = ok;
            this.CancelButton = cancel;
            this.Controls.AddRange(new Control[] { label, dateEdit, treeList, ok, cancel });
            this.Load += new EventHandler(SelectCurve_Load);
        }

        private void SelectCurve_Load(object sender, EventArgs e)
        {
            dateEdit.DateTime = CurveDateTime;
            string filePath = ServiceHelper.GetService<IApp>().AppDir + "\\data\\mdata\\BondData\\CurvesTreeList.dat";
            if (!System.IO.File.Exists(filePath))
            {
                return;
            }
            DataTable tree = ZenraBex.Utils.ReadCurveTree(filePath);
            if (tree == null || tree.Rows.Count < 1)
            {
                return;
            }
            // 第一行不是曲线节点
            tree.Rows.RemoveAt(0);
            treeList.DataSource = tree;
            treeList.ExpandAll();
            if (!string.IsNullOrEmpty(CurrentNodeCode))
            {
                TreeListNode node = treeList.FindNodeByFieldValue(QuotedPricesOfBonds.NAME_CURVE_NODE_Code, CurrentNodeCode);
                if (node != null)
                {
                    treeList.FocusedNode = node;
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            TreeListNode node = treeList.FocusedNode;
            // 只有叶子节点是曲线
            if (node == null || node.HasChildren)
            {
                MessageBox.Show(this, "请选择一条曲线", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            CurrentNode = node;
            CurveDateTime = dateEdit.DateTime;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
