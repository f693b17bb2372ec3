using System.IO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;
using Client.Tests.DraviNix;
using Client.Tests.TorroVan;
using GalraNix.Globals;
using GalraNix.Manager;
using RenreLin.UI.Forms;
using RenreLin.UI.UserControls;
using RenreLin.Utils;
using global::TorroVan.BlockDetails;
using global::TorroVan.BlockTreeList;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using ApplicationClass = Microsoft.Office.Interop.Excel.ApplicationClass;

namespace Client.Tests.RenreLin
{
    /// <summary>
    /// History quotes to the sheet (ribbon 历史行情, HistroyQuoteForm) after sign-in: a stock from the block tree, the
    /// indicators of its type (Config/Office/Schema/QuoteInd.xml over the catalogue), a date range, then a new sheet
    /// with the quotes the data stand-in serves for the $-quote request.
    /// </summary>
    [Collection("DraviNix")]
    public class HistoryQuoteTests
    {
        private readonly HostFixture host;

        public HistoryQuoteTests(HostFixture host)
        {
            this.host = host;
        }

        /// <summary>Signs in, opens a workbook and shows the wizard (the indicator lists copied to the add-in's root).</summary>
        private HistroyQuoteForm Open(out Form excel)
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            BlockHost.Ready(host);
            BlockHost.OnWindowThread();
            // the add-in's indicator cache over the signed-in program's catalogue
            CacheManager.Instance.LoadAllCache();
            excel = new Form();
            var app = new ApplicationClass();
            app.Hwnd = excel.Handle.ToInt32();
            ExcelGlobals.Init(app);
            ExcelGlobal.Init(app);
            ExcelGlobals.Workbooks.Add(Type.Missing);
            // the add-in's program root is the first root this test process took: the indicator lists ship there
            string schema = Path.Combine(global::GalraNix.Helper.PathHelper.Instance.RootPath, "Config", "Office", "Schema");
            Directory.CreateDirectory(schema);
            string shipped = TestFiles.BinPath(Path.Combine("Config", "Office", "Schema", "QuoteInd.xml"));
            if (Path.GetFullPath(shipped) != Path.GetFullPath(Path.Combine(schema, "QuoteInd.xml")))
                File.Copy(shipped, Path.Combine(schema, "QuoteInd.xml"), true);
            var form = new HistroyQuoteForm();
            form.Show();
            Dialogs.Pump();
            return form;
        }

        [Fact]
        public void Job1_quotes_of_the_chosen_stock_go_to_a_new_sheet()
        {
            using var form = Open(out Form excel);
            using var owner = excel;

            ImportByManualControl picker = Dialogs.Field<ImportByManualControl>(form, "importBK");
            BlockTreeList tree = Dialogs.Field<BlockTreeList>(picker, "systemTreeList");
            tree.TreeListItemSelected(tree.treeList, tree.SearchSpecifyTreeListNode("001005")); // 上证A股
            Assert.True(Dialogs.PumpUntil(() => Dialogs.Field<DevExpress.XtraGrid.Views.Grid.GridView>(picker, "gridView1").RowCount > 0));
            Dialogs.Call(picker, "btnAddOne_Click", null, EventArgs.Empty); // > 600901.SH
            Dialogs.Call(form, "btnNext_Click", null, EventArgs.Empty);
            // the stock's type is ticked: 通用 and 股票 list the quote indicators; none chosen yet
            Assert.True(Dialogs.Field<CheckBox>(form, "ck_Stock").Checked);
            DataGridView candidates = Dialogs.Field<DataGridView>(form, "gv_2_Ind");
            Assert.Equal(new[] { "开盘价", "收盘价", "成交量" }, candidates.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value));
            Assert.Equal(new[] { "请选择指标" }, Dialogs.Answer(() => Dialogs.Call(form, "btnNext_Click", null, EventArgs.Empty)));
            candidates.SelectAll();
            Dialogs.Call(form, "btn_2_IndSeleted_Click", null, EventArgs.Empty);
            Dialogs.Call(form, "btnNext_Click", null, EventArgs.Empty);
            Control_DateRange range = Dialogs.Field<Control_DateRange>(form, "control_DateRange1");
            range.rbtnCheckedIndex = 3;
            Dialogs.Field<DateTimePicker>(range, "txt_Date31").Value = new DateTime(2024, 1, 3);
            Dialogs.Field<DateTimePicker>(range, "txt_Date32").Value = new DateTime(2024, 1, 8);
            Dialogs.Call(form, "btnNext_Click", null, EventArgs.Empty);
            // 完成: the progress window only, no failure message
            Assert.Single(Dialogs.Answer(() => Dialogs.Call(form, "btnFin_Click", null, EventArgs.Empty), progress => true));

            Excel.Worksheet sheet = ExcelGlobals.CurrentWorksheet;
            Assert.Equal("历史行情", sheet.Name);
            Func<string, object> cell = a => sheet.get_Range(a, Type.Missing).Value2;
            Assert.Equal(new object[] { "600901.SH", "示例银行", "开盘价", "收盘价", "成交量" }, new[] { cell("B1"), cell("B2"), cell("B3"), cell("C3"), cell("D3") });
            // 2024-01-03 … 2024-01-08: four trade days, ascending
            Assert.Equal(new object[] { 5.16, 5.09, 98400000.0 }, new[] { cell("B4"), cell("C4"), cell("D4") }.Select(Convert.ToDouble).Cast<object>().ToArray());
            Assert.Equal(new object[] { 5.24, 5.21, 101200000.0 }, new[] { cell("B7"), cell("C7"), cell("D7") }.Select(Convert.ToDouble).Cast<object>().ToArray());
            // the date is a date in the sheet (Value hands out a DateTime for a date-formatted cell)
            Assert.Equal<object>(new DateTime(2024, 1, 8), sheet.get_Range("A7", Type.Missing).Value);
            Assert.Null(cell("B8"));
        }

        [Fact]
        public void Job1_closes_of_a_chosen_index_go_to_a_new_sheet()
        {
            using var form = Open(out Form excel);
            using var owner = excel;
            ImportByManualControl picker = Dialogs.Field<ImportByManualControl>(form, "importBK");
            BlockTreeList tree = Dialogs.Field<BlockTreeList>(picker, "systemTreeList");
            tree.TreeListItemSelected(tree.treeList, tree.SearchSpecifyTreeListNode("001000")); // 沪深指数
            Assert.True(Dialogs.PumpUntil(() => Dialogs.Field<DevExpress.XtraGrid.Views.Grid.GridView>(picker, "gridView1").RowCount > 0));
            Dialogs.Call(picker, "btnAddOne_Click", null, EventArgs.Empty); // > 000900.SH (示例综合指数)
            Dialogs.Call(form, "btnNext_Click", null, EventArgs.Empty);
            DataGridView candidates = Dialogs.Field<DataGridView>(form, "gv_2_Ind");
            candidates.ClearSelection();
            candidates.Rows[1].Selected = true; // 收盘价
            Dialogs.Call(form, "btn_2_IndSeleted_Click", null, EventArgs.Empty);
            Dialogs.Call(form, "btnNext_Click", null, EventArgs.Empty);
            Control_DateRange range = Dialogs.Field<Control_DateRange>(form, "control_DateRange1");
            range.rbtnCheckedIndex = 3;
            Dialogs.Field<DateTimePicker>(range, "txt_Date31").Value = new DateTime(2024, 1, 3);
            Dialogs.Field<DateTimePicker>(range, "txt_Date32").Value = new DateTime(2024, 1, 8);
            Dialogs.Call(form, "btnNext_Click", null, EventArgs.Empty);
            Dialogs.Field<RadioButton>(form, "rbtn_Fmat_yyyyMMdd").Checked = true; // 输出时间格式 YYYYMMDD
            // 完成: no failure message (the progress window may close before it is seen; a failure box is closed)
            Func<Form, bool> answer = f => { if (Dialogs.Text(f) == "查询失败") f.Close(); return true; };
            Assert.DoesNotContain("查询失败", Dialogs.Answer(() => Dialogs.Call(form, "btnFin_Click", null, EventArgs.Empty), answer, answer));

            Excel.Worksheet sheet = ExcelGlobals.CurrentWorksheet;
            Func<string, object> cell = a => sheet.get_Range(a, Type.Missing).Value2;
            Assert.Equal(new object[] { "000900.SH", "指数收盘价" }, new[] { cell("B1"), cell("B3") });
            // the index day table ISPE_ZSHQXLRI, 2024-01-03 … 2024-01-08
            Assert.Equal(new[] { 3305.42, 3297.78, 3349.38, 3200.33 }, new[] { cell("B4"), cell("B5"), cell("B6"), cell("B7") }.Select(Convert.ToDouble));
        }

        /// <summary>
        /// The result tables of all types are kept and read whole. A day found only in a later table (an index
        /// quoted a day the stock was not) still gets its row, and a second type's table under the same indicator code
        /// stays reachable by that code.
        /// </summary>
        [Fact]
        public void Days_and_values_of_every_result_table_are_kept()
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            using var form = new HistroyQuoteForm();
            Dialogs.Field<RadioButton>(form, "rbtn_Fmat_yyyy_MM_dd").Checked = true;
            Func<string, string, DateTime, double, DataSet> reply = (ind, code, day, value) =>
            {
                var table = new DataTable(ind);
                table.Columns.Add("SECURITYCODE");
                table.Columns.Add("ENDDATE", typeof(DateTime));
                table.Columns.Add("VALUE", typeof(double));
                table.Rows.Add(code, day, value);
                var set = new DataSet();
                set.Tables.Add(table);
                return set;
            };
            MethodInfo append = typeof(HistroyQuoteForm).GetMethod("AppendDataSet", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(DataSet), typeof(DataSet) }, null);
            var all = new DataSet();
            append.Invoke(form, new object[] { reply("HQ_STK_CLOSE", "600901.SH", new DateTime(2024, 1, 8), 5.21), all });
            append.Invoke(form, new object[] { reply("HQ_IDX_CLOSE", "000900.SH", new DateTime(2024, 1, 9), 3200.33), all });
            append.Invoke(form, new object[] { reply("HQ_STK_CLOSE", "900901.SH", new DateTime(2024, 1, 8), 0.61), all });
            var values = new Dictionary<string, string>();
            var days = new List<string>();
            Dialogs.Call(form, "CreateDicResult", all, values, days);
            Assert.Equal(new[] { "2024-01-08", "2024-01-09" }, days);
            Assert.Equal(new[] { "5.21", "3200.33", "0.61" }, new[] { "HQ_STK_CLOSE|2024-01-08|600901.SH", "HQ_IDX_CLOSE|2024-01-09|000900.SH", "HQ_STK_CLOSE|2024-01-08|900901.SH" }
                .Select(k => values.TryGetValue(k, out string v) ? v : null));
        }
    }
}
