using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using Client.Tests.DraviNix;
using Client.Tests.TorroVan;
using DevExpress.XtraTreeList.Nodes;
using global::TorroVan.BlockDetails;
using global::TorroVan.BlockTreeList;
using SolvaNo;
using SolvaNo.Componet;
using Xunit;
using App = Client.Tests.CyriTo.CyriToApp;

namespace Client.Tests.SolvaNo
{
    /// <summary>The Beta screen's pickers as a user answers them: 行业Beta (TorroVan's block tree over the data host's blocks), 选择指数 (QualaFen's index tree), and 导出到excel; DDM's 证券选择.</summary>
    [Collection("DraviNix")]
    public class PickerTests
    {
        private readonly HostFixture host;

        public PickerTests(HostFixture host)
        {
            this.host = host;
            BlockHost.Ready(host);
            BlockHost.OnWindowThread();
        }

        /// <summary>Answers a picker once answer holds; a picker that never gets there is closed after a while.</summary>
        static Func<Form, bool> Within(Func<Form, bool> answer)
        {
            int ticks = 0;
            return f =>
            {
                if (answer(f)) return true;
                if (++ticks < 300) return false;
                f.Close();
                return true;
            };
        }

        static string Row(DataTable result, string name)
        {
            return (string)result.Select("项目='" + name + "'")[0]["值"];
        }

        [Fact]
        public void Block_and_index_pickers_feed_the_beta_and_export_writes_the_result()
        {
            string root;
            using (ControlBaseForm main = App.Start(out root))
            {
                File.Copy(TestFiles.BinPath(Path.Combine("config", "ModuleTable.xml")), Path.Combine(root, "config", "ModuleTable.xml"), true);
                main.OpenPage("估值", "EM://Valuation?modType=beta&StockCode=600902.SH&StockName=样本钢铁", true);
                BetaControl beta = Assert.IsType<BetaControl>(Assert.IsType<ValuationMain>(main.SelectedModule).Controls.Cast<Control>().Single());

                // 行业板块/钢铁 clicked, then 确定: its members' betas averaged (its one member is 600902.SH itself)
                Dialogs.Answer(() => App.Call(beta, "btnBlock_Click", beta, EventArgs.Empty), Within(picker =>
                {
                    BlockTreeList tree = Dialogs.Field<BlockTreeList>(picker, "_blockTree");
                    BindingType steel = (tree.treeList.DataSource as List<BindingType> ?? new List<BindingType>()).FirstOrDefault(b => b.Name == "钢铁");
                    if (steel == null) return false;
                    Dialogs.Call(tree, "GetSelectBlockData", tree.treeList, null, steel, "one");
                    return Dialogs.Click(picker, "BtnConfirm");
                }));
                Assert.True(Dialogs.PumpUntil(() => App.Field<DataTable>(beta, "_dtResult") != null));
                DataTable result = App.Field<DataTable>(beta, "_dtResult");
                Assert.Equal("钢铁", Row(result, "行业"));
                Assert.Equal("1", Row(result, "参与计算的公司数"));
                Assert.Equal(Row(result, "原始Beta"), Row(result, "加权原始Beta"));
                double industry = double.Parse(Row(result, "加权原始Beta"));
                Assert.Equal(0.67 * industry + 0.33, double.Parse(Row(result, "加权调整Beta")), 3);

                string dir = TestFiles.NewDir(), current = Environment.CurrentDirectory;
                Environment.CurrentDirectory = dir;
                try { App.Call(beta, "btnExcel_Click", beta, EventArgs.Empty); }
                finally { Environment.CurrentDirectory = current; }
                Assert.Contains(Row(result, "加权原始Beta"), File.ReadAllText(Path.Combine(dir, "Beta计算_600902.SH.xls")));

                // 沪深300 double-clicked in the index tree (its code comes without the market); the tree is read from the
                // global data package, as downloaded at sign-in, in the folder the index tree reads from
                string trees = (string)typeof(global::QualaFen.Utility.LocalDataRetriver).GetField("LocalStorageRootDir", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
                Directory.CreateDirectory(trees);
                File.Copy(host.Sdata("NecessaryData", "ISPE_BLOCKTREE"), Path.Combine(trees, "ISPE_BLOCKTREE"), true);
                Dialogs.Answer(() => App.Call(beta, "btnIndex_Click", beta, EventArgs.Empty), Within(picker =>
                {
                    var tree = picker.Controls.OfType<global::QualaFen.CustomControls.Controls.IndexTree>().Single();
                    TreeListNode hs300 = tree.treeList.FindNodeByFieldValue("Name", "沪深300");
                    if (hs300 == null) return false;
                    tree.treeList.FocusedNode = hs300;
                    Dialogs.Call(picker, "treeList_MouseDoubleClick", tree.treeList, null);
                    return true;
                }));
                App.Field<DataTable>(beta, "_dtResult").Clear();
                App.Call(beta, "btnCalculate_Click", beta, EventArgs.Empty);
                Assert.True(Dialogs.PumpUntil(() => App.Field<DataTable>(beta, "_dtResult").Rows.Count > 0));
                result = App.Field<DataTable>(beta, "_dtResult");
                Assert.Equal("000300.SH 沪深300", Row(result, "基准指数"));
                Assert.Equal("40", Row(result, "观察值点数"));
            }
        }

        [Fact]
        public void Ddm_fetches_the_stock_picked_in_its_security_picker_and_leaves_nothing_to_the_finalizer()
        {
            string root;
            using (ControlBaseForm main = App.Start(out root))
            {
                File.Copy(TestFiles.BinPath(Path.Combine("config", "ModuleTable.xml")), Path.Combine(root, "config", "ModuleTable.xml"), true);
                main.OpenPage("估值", "EM://Valuation?modType=ddm&StockCode=600901.SH&StockName=示例银行", true);
                DDMControl ddm = Assert.IsType<DDMControl>(Assert.IsType<ValuationMain>(main.SelectedModule).Controls.Cast<Control>().Single());
                Control cost = App.Field<Control>(ddm, "txtCostDefaultEdit"), dps = App.Field<Control>(ddm, "txtYearProfitPerShareDefaultEdit");
                Assert.True(Dialogs.PumpUntil(() => cost.Text == "6.35"));

                // … -> 证券选择: 上证A股, 600902.SH, >, 确定; the stand-in's 600902.SH: 最新收盘价 9.06, DPS 0.18
                bool asked = false;
                Form shown = null;
                Dialogs.Answer(() => App.Call(ddm, "securityCodeButtonEdit_ButtonClick", ddm, null), Within(picker =>
                {
                    shown = picker;
                    ImportByManualControl control = ((ImportByManual)picker).OImportByManualControl;
                    BlockTreeList tree = Dialogs.Field<BlockTreeList>(control, "systemTreeList");
                    DevExpress.XtraGrid.Views.Grid.GridView members = Dialogs.Field<DevExpress.XtraGrid.Views.Grid.GridView>(control, "gridView1");
                    TreeListNode shanghaiA = tree.SearchSpecifyTreeListNode("001005");
                    if (!asked && shanghaiA != null)
                    {
                        asked = true;
                        tree.TreeListItemSelected(tree.treeList, shanghaiA);
                    }
                    int row = Enumerable.Range(0, members.RowCount).Where(i => "600902.SH".Equals(members.GetRowCellValue(i, "SECURITYCODE"))).DefaultIfEmpty(-1).First();
                    if (row < 0) return false;
                    members.FocusedRowHandle = row;
                    members.ClearSelection();
                    members.SelectRow(row);
                    Dialogs.Call(control, "btnAddOne_Click", null, EventArgs.Empty);
                    Dialogs.Call(control, "btnSave_Click_1", null, EventArgs.Empty);
                    return true;
                }));
                // the screen disposes the picker once it has the stock
                Assert.True(shown.IsDisposed);
                Assert.Equal("600902.SH", App.Field<Control>(ddm, "securityCodeButtonEdit").Text);
                Assert.True(Dialogs.PumpUntil(() => cost.Text == "9.06", 10000));
                Assert.Equal("0.18", dps.Text);
            }

            // A picker nobody disposes is finalized later, it and its control each with Dispose(false) on the finalizer's
            // thread: that destroys none of their controls.
            using (ImportByManual left = new ImportByManual())
            {
                System.Exception error = null;
                System.Threading.Thread finalizer = new System.Threading.Thread(() =>
                {
                    try
                    {
                        foreach (Control c in new Control[] { left, left.OImportByManualControl })
                            c.GetType().GetMethod("Dispose", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(bool) }, null).Invoke(c, new object[] { false });
                    }
                    catch (System.Exception e) { error = e; }
                });
                finalizer.Start();
                finalizer.Join();
                Assert.Null(error);
                Control save = Dialogs.Field<Control>(left.OImportByManualControl, "btnSave");
                Assert.False(save == null || save.IsDisposed);
            }
        }
    }
}
