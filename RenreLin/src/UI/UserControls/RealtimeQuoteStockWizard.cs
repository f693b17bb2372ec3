/*
 * A panel where the user picks securities from a pool and real-time indicators from a check-box
 * tree, then inserts a sheet of them. On load, the indicator rows are fetched into dtIndex and
 * built into the tree recursively by parent ID. The insert button and the pool's InsertEvent share
 * one handler. It updates selectedIndex from the tree's checked leaves and passes the list, the
 * chosen securities and StyleId to ExcelStockHelper.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WellaNia;
using GaldaLix.ComponentUI.UserControls;
using GalraNix.Helper;
using PriroVel;
using System.Data;
using RenreLin.OfficeData;
using GalraNix.Const;
using RenreLin.Utils;

namespace RenreLin.UI.UserControls
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public partial class RealtimeQuoteStockWizard : UserControl
    {
        DataTable dtIndex = new DataTable();

        string StyleId = "CAIWUBAOBIAO_COL_TITLE";

        /// <summary>
        /// Code and title pairs in selection order; the list lasts across insert clicks and is
        /// updated from the tree each time rather than rebuilt.
        /// </summary>
        List<KeyValuePair<string, string>> selectedIndex = new List<KeyValuePair<string, string>>();

        public Dictionary<string, Dictionary<FieldIndex, object>> realTimeStockData = 
            new Dictionary<string, Dictionary<FieldIndex, object>>();

        public RealtimeQuoteStockWizard() {
            InitializeComponent();
        }

        private void spSecuPool_InsertEvent(object sender, EventArgs e)
        {
            if (spSecuPool.SecuCodeContainMarketCollection.Count == 0)
            {
                MessageBox.Show("请选择一支股票");
                return;
            }

            //更新时间默认添加
            KeyValuePair<string, string> dateTimeIndex = new KeyValuePair<string, string>("Time", "更新时间(Time)");
            // KeyValuePair equality compares both key and value, so the update-time entry is added
            // on the first click only and stays ahead of tree selections.
            if (!selectedIndex.Contains(dateTimeIndex))
            {
                selectedIndex.Add(dateTimeIndex);
            }

            //获取用户选择的指标
            GetSelectedIndex(selectedIndex, threeStateOfficeTree1.Nodes);

            if (selectedIndex.Count == 0)
            {
                MessageBox.Show("请选择一项指标");
                return;
            }

            //开始创建sheet
            ExcelHelper.UpdateStatusBar(Messages.RealtimeStock_PreparingInsertRTD);

            ExcelStockHelper excelStockHelper = new ExcelStockHelper();
            excelStockHelper.RealtimeStock_InsertSheet(
                selectedIndex, spSecuPool.SecuCodeContainMarketCollection, spSecuPool.SecuInfoContainMarket, StyleId, true, true);
        }

        private void RealtimeQuoteStockWizard_Load(object sender, EventArgs e)
        {
            dtIndex = ExcelIndexTreeData.GetRealtimeStockIndex();

            try
            {
                // Roots are the rows whose PARENTID is '-1', and each level is sorted by ID.
                threeStateOfficeTree1.Nodes.AddRange(CreateIndexTreeNode(dtIndex.Select("PARENTID = '-1'", "ID ASC")));
                threeStateOfficeTree1.ExpandAll();

                spSecuPool.HideOpenPanelBtn();
                spSecuPool.InsertEvent += new EventHandler(spSecuPool_InsertEvent);

                // After ExpandAll, the vertical scroll goes back to the top while the horizontal
                // position is kept.
                RenreLin.Utils.WindowsAPI.SetTreeViewScrollPos(
                    threeStateOfficeTree1,
                    new Point(RenreLin.Utils.WindowsAPI.GetTreeViewScrollPos(threeStateOfficeTree1).X, 0));

            }
            catch (Exception ex) {
                // A failure here is only logged, so the tree may be left partly built.
                LogHelper.Error(ex);
            }
        }

        private TreeNode[] CreateIndexTreeNode(DataRow[] drs) {
            List<TreeNode> nodes = new List<TreeNode>();

            foreach (DataRow dr in drs) {
                string title = dr["TITLE"].ToString() + "(" + dr["CODE"].ToString() + ")";
                
                // Children come from a recursive query on this row's ID; a row with no children
                // becomes a leaf and ends the recursion.
                TreeNode nd = new TreeNode(title, CreateIndexTreeNode(dtIndex.Select("PARENTID = '" + dr["ID"] + "'", "ID ASC")));
                // GetSelectedIndex reads the CODE and the TITLE(CODE) text from positions 1 and 2
                // of this array.
                nd.Tag = new object[] { dr["ID"].ToString(), dr["CODE"].ToString(), title, dr["PARENTID"].ToString() };
                nodes.Add(nd);
            }

            return nodes.ToArray();
        }

        private DataRow[] GetChildRows(string id)
        {
            return dtIndex.Select("PARENTID = '" + id + "'", "ID ASC");
        }

        public void GetSelectedIndex(List<KeyValuePair<string, string>> selectedIndex, TreeNodeCollection nodes)
        {
            foreach (TreeNode nd in nodes)
            {
                // Only leaves count: a checked leaf is appended if absent and an unchecked one is
                // removed, so the list follows the tree and keeps its earlier order; a parent's
                // own check state is ignored.
                bool isChecked = nd.Checked;
                object[] tag = nd.Tag as object[];

                //叶子节点
                if (nd.Nodes.Count == 0)
                {
                    string code = tag[1].ToString();
                    string title = tag[2].ToString();
                    KeyValuePair<string, string> codeTitle = new KeyValuePair<string, string>(code, title);

                    //添加
                    if (isChecked)
                    {
                        if (!selectedIndex.Contains(codeTitle))
                        {
                            selectedIndex.Add(codeTitle);
                        }
                    }
                    else//删除
                    {
                        if (selectedIndex.Contains(codeTitle))
                        {
                            selectedIndex.Remove(codeTitle);
                        }
                    }
                }
                else
                {
                    GetSelectedIndex(selectedIndex, nd.Nodes);
                }
            }
        }

    }
}
