using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BraraTo.Common;
using BraraTo.Componet;
using BraraTo.Data;
using BraraTo.UserControls;
using CyriTo;
using LanraVel;
using Xunit;
using App = Client.Tests.CyriTo.CyriToApp;

namespace Client.Tests.BraraTo
{
    /// <summary>The quote-sequence export screen as the shell opens it (EM://QuoteSequence), on the data stand-in's bars.</summary>
    [Collection("WinForms")]
    public class ExportTests
    {
        static ControlBaseForm Start(out QuoteSequence screen)
        {
            string root;
            ControlBaseForm shell = App.Start(out root);
            File.WriteAllText(Path.Combine(root, "config", "ModuleTable.xml"),
                "<Modules><Module key=\"QuoteSequence\" type=\"BraraTo.Componet.QuoteSequence, BraraTo\" /></Modules>");
            shell.OpenPage("行情序列", "EM://QuoteSequence", true);
            App.Pump(20);
            screen = (QuoteSequence)shell.SelectedModule;
            return shell;
        }

        /// <summary>Picks the securities through the picker's security-assistant callback.</summary>
        static void Pick(QuoteSequence screen, params string[] codeAndName)
        {
            ImportByManualControl picker = App.Field<ImportByManualControl>(screen, "selectStock");
            for (int i = 0; i < codeAndName.Length; i += 2)
                picker.SecurityCallBack(new Security { EmCode = codeAndName[i], Chinese = codeAndName[i + 1] });
        }

        static void Check(QuoteSequence screen, string control, bool value = true)
        {
            object c = App.Field<object>(screen, control);
            c.GetType().GetProperty("Checked").SetValue(c, value, null);
        }

        /// <summary>Reads the conditions off the screen and runs the export worker, closing its message boxes.</summary>
        static List<string> Export(QuoteSequence screen, string saveTo)
        {
            App.Call(screen, "ClearOutPutValue");
            typeof(QuoteSequence).GetField("_sequenceSearchConditionData", App.Private).SetValue(screen, App.Call(screen, "GetSequenceSearchConditionData"));
            typeof(QuoteSequence).GetField("_saveFilePath", App.Private).SetValue(screen, saveTo);
            return App.WithDialogs(() => { App.Call(screen, "SearchData"); App.Pump(20); });
        }

        [Fact]
        public void Weekly_bars_of_two_stocks_are_written_to_one_csv_in_order()
        {
            QuoteSequence screen;
            using (ControlBaseForm shell = Start(out screen))
            {
                Pick(screen, "600901.SH", "示例银行", "000902.SZ", "范例电子");
                Check(screen, "radFromTo");
                App.Field<DevExpress.XtraEditors.DateEdit>(screen, "fromDateEdit1").DateTime = new DateTime(2023, 12, 1);
                App.Field<DevExpress.XtraEditors.DateEdit>(screen, "toDateEdit").DateTime = new DateTime(2023, 12, 29);
                Check(screen, "radWeek");
                Check(screen, "Chk19TVol");
                Check(screen, "radFileFormatCsv");
                App.Field<DevExpress.XtraEditors.ComboBoxEdit>(screen, "cmbOutputTypeEdit").SelectedIndex = 1;
                string file = Path.Combine(TestFiles.NewDir(), "seq.csv");

                List<string> messages = Export(screen, file);

                Assert.Contains("数据导出成功", messages);
                string[] lines = File.ReadAllLines(file, Encoding.Default);
                Assert.Equal("\"代码\",\"简称\",\"时间\",\"开盘价\",\"收盘价\",\"最高价\",\"最低价\",\"成交量\"", lines[0]);
                // five weeks each (ending Dec 1, 8, 15, 22, 29), stock by stock in the picked order
                Assert.Equal(11, lines.Length);
                Assert.StartsWith("\"600901.SH\",\"示例银行\",\"2023-12-01\"", lines[1]);
                Assert.StartsWith("\"000902.SZ\",\"范例电子\",\"2023-12-29\"", lines[10]);
                // the week's close and volume are the stand-in's weekly bar (last close, summed volume of the days)
                string bar = File.ReadAllLines(TestFiles.BinPath("stubdata/tables/SPE_HQXLGPZHOU.csv")).First(l => l.StartsWith("000902.SZ,2023-12-29"));
                string[] cells = bar.Split(',');
                Assert.Contains("\"" + double.Parse(cells[3]).ToString("#,##0.0000") + "\"", lines[10]);
                Assert.EndsWith("\"" + long.Parse(cells[10]).ToString("#,##0.0000") + "\"", lines[10]);
            }
        }

        [Fact]
        public void Empty_cells_are_written_as_the_chosen_null_format_and_filled_cells_unchanged()
        {
            QuoteSequence screen;
            using (ControlBaseForm shell = Start(out screen))
            {
                // an A share: its B股流通市值 (BGSZBHXSZRM) is empty in the stand-in's day bars
                Pick(screen, "600901.SH", "示例银行");
                Check(screen, "radFromTo");
                App.Field<DevExpress.XtraEditors.DateEdit>(screen, "fromDateEdit1").DateTime = new DateTime(2024, 1, 2);
                App.Field<DevExpress.XtraEditors.DateEdit>(screen, "toDateEdit").DateTime = new DateTime(2024, 1, 2);
                Check(screen, "Chk27BGCirMarketValue");
                Check(screen, "radFileFormatCsv");
                App.Field<DevExpress.XtraEditors.ComboBoxEdit>(screen, "cmbOutputTypeEdit").SelectedIndex = 1;
                string[] bar = File.ReadAllLines(TestFiles.BinPath("stubdata/tables/SPE_HQXLGPRI.csv")).First(l => l.StartsWith("600901.SH,2024-01-02")).Split(',');
                string filled = "\"600901.SH\",\"示例银行\",\"2024-01-02\"," + string.Join(",", bar.Skip(2).Take(4).Select(v => "\"" + double.Parse(v).ToString("#,##0.0000") + "\""));

                foreach (string[] choice in new[] { new[] { "radNullFormatZero", "0" }, new[] { "radNullFormatNA", "N/A" }, new[] { "radNullFormatBlank", "" }, new[] { "radNullFormatNone", "" } })
                {
                    Check(screen, choice[0]);
                    string file = Path.Combine(TestFiles.NewDir(), "seq.csv");
                    Assert.Contains("数据导出成功", Export(screen, file));
                    Assert.Equal(filled + ",\"" + choice[1] + "\"", File.ReadAllLines(file, Encoding.Default)[1]);
                }
            }
        }

        [Fact]
        public void Stock_by_stock_dbf_export_writes_one_file_per_security()
        {
            QuoteSequence screen;
            using (ControlBaseForm shell = Start(out screen))
            {
                Pick(screen, "600903.SH", "演示航空", "300901.SZ", "假想科技");
                Check(screen, "radFromTo");
                App.Field<DevExpress.XtraEditors.DateEdit>(screen, "fromDateEdit1").DateTime = new DateTime(2024, 1, 2);
                App.Field<DevExpress.XtraEditors.DateEdit>(screen, "toDateEdit").DateTime = new DateTime(2024, 1, 9);
                Check(screen, "radFileFormatDbf");
                string dir = TestFiles.NewDir();

                Export(screen, dir);

                byte[] dbf = File.ReadAllBytes(Path.Combine(dir, "600903.SH.dbf"));
                Assert.True(File.Exists(Path.Combine(dir, "300901.SZ.dbf")));
                Assert.Equal(3, dbf[0]);
                Assert.Equal(6, BitConverter.ToInt32(dbf, 4));          // Jan 2, 3, 4, 5, 8, 9
                short headerLength = BitConverter.ToInt16(dbf, 8);
                short recordLength = BitConverter.ToInt16(dbf, 10);
                Assert.Equal(32 + 7 * 32 + 1, headerLength);             // code, name, date and four prices
                string firstRecord = Encoding.ASCII.GetString(dbf, headerLength + 1, recordLength - 1);
                Assert.StartsWith("600903.SH", firstRecord);
                Assert.Contains("2024-01-02", firstRecord);
            }
        }

        [Fact]
        public void Export_without_securities_or_with_a_hong_kong_code_is_refused()
        {
            QuoteSequence screen;
            using (ControlBaseForm shell = Start(out screen))
            {
                List<string> messages = App.WithDialogs(() => App.Call(screen, "btnExportData_Click", null, EventArgs.Empty));
                Assert.Contains(messages, m => m.Contains("请先选择要导出的证券"));

                Pick(screen, "00700.HK", "示例港股");
                messages = App.WithDialogs(() => App.Call(screen, "btnExportData_Click", null, EventArgs.Empty));
                Assert.Contains(messages, m => m.Contains("暂时不支持美股或港股的数据导出"));
            }
        }

        [Fact]
        public void A_field_missing_from_its_table_keeps_the_next_field_in_its_own_column()
        {
            DataTable bars = new DataTable("SPE_HQXLGPRI");
            bars.Columns.Add("SecuCode");
            bars.Columns.Add("TradeDate", typeof(DateTime));
            bars.Columns.Add("NEW", typeof(double));
            bars.Rows.Add("600901.SH", new DateTime(2024, 1, 2), 5.07);
            DataSet ds = new DataSet();
            ds.Tables.Add(bars);
            IDictionary<object, string> names = new Dictionary<object, string>();

            IDictionary<string, object[]> rows = Utility.GetDictionaryFromDataSet(new SequenceSearchConditionData(), ds,
                new SortedDictionary<string, string> { { "1", "SPE_HQXLGPRI" }, { "2", "SPE_HQXLGPRI" } },
                new SortedDictionary<string, string> { { "1", "OPEN" }, { "2", "NEW" } }, ref names);

            object[] row = rows.Values.Single();
            Assert.Null(row[3]);
            Assert.NotNull(row[4]);
        }

        [Fact]
        public void Item_by_time_rows_get_a_cell_for_a_date_a_security_has_no_bar_on()
        {
            SequenceSearchConditionData condition = new SequenceSearchConditionData { DtEnd = new DateTime(2024, 1, 3), CalcPeriod = CalculatePeriod.Day };
            List<DateTime> dates = new List<DateTime> { new DateTime(2024, 1, 2), new DateTime(2024, 1, 3) };
            IDictionary<string, object[]> bars = new Dictionary<string, object[]>();
            bars["600901.SH~" + dates[0]] = new object[] { "600901.SH", "示例银行", "2024-01-02", "5.07" };
            bars["600901.SH~" + dates[1]] = new object[] { "600901.SH", "示例银行", "2024-01-03", "5.10" };
            bars["000902.SZ~" + dates[0]] = new object[] { "000902.SZ", "范例电子", "2024-01-02", "9.80" };
            IDictionary<object, string> names = new Dictionary<object, string> { { "600901.SH", "示例银行" }, { "000902.SZ", "范例电子" } };

            List<object[]> rows = Utility.ConvertStockDataToOutputStringItemTime(condition, bars,
                new SortedDictionary<string, string> { { "1", "NEW" } }, names, dates);

            Assert.Equal(4, rows[0].Length);
            Assert.Equal(4, rows[1].Length);
        }
    }
}
