using System;
using System.Linq;
using System.Windows.Forms;
using Client.Tests.DraviNix;
using Client.Tests.TorroVan;
using GalraNix.Globals;
using GalraNix.Manager;
using RenreLin.UI.Forms;
using RenreLin.UI.UserControls;
using RenreLin.Utils;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using ApplicationClass = Microsoft.Office.Interop.Excel.ApplicationClass;

namespace Client.Tests.RenreLin
{
    [Collection("DraviNix")]
    public class QuoteChartTests
    {
        private readonly HostFixture host;

        public QuoteChartTests(HostFixture host)
        {
            this.host = host;
        }

        /// <summary>
        /// Quote chart (ribbon 行情图, QuotesChart): 导出(价格) without a stock asks for one; 600901.SH with the ticked 上证指数
        /// overlay and turnover gives a sheet "600901.SH-行情图" of the header rows and the day bars the data stand-in computes
        /// for indicator 100000000006690, and a line chart over it: the stock, the index rebased to the stock's first close
        /// (its own points, the "YS" series, dropped) and the turnover column.
        /// </summary>
        [Fact]
        public void Job2_trend_of_the_chosen_stock_goes_to_a_sheet_with_its_chart()
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            BlockHost.Ready(host);
            BlockHost.OnWindowThread();
            CacheManager.Instance.LoadAllCache();
            using var excel = new Form();
            var app = new ApplicationClass();
            app.Hwnd = excel.Handle.ToInt32();
            ExcelGlobals.Init(app);
            ExcelGlobal.Init(app);
            ExcelGlobals.Workbooks.Add(Type.Missing);
            using var form = new QuotesChart();
            form.Show();
            Dialogs.Pump();
            Button price = Dialogs.Field<Button>(form, "btnImportExcel_Price");
            Assert.Equal(new[] { "请至少选择一只要查看行情的股票" }, Dialogs.Answer(price.PerformClick));

            Dialogs.Field<global::GaldaLix.ComponentUI.UserControls.SecuritiesPool>(form, "securitiesPool1").SecurityCallBack(
                new global::LanraVel.Security { SecurityCode = "600901", EmCode = "600901.SH", Chinese = "示例银行", StrTypeCode = "1" });
            Control_DateRange range = Dialogs.Field<Control_DateRange>(form, "control_DateRange1");
            range.rbtnCheckedIndex = 3;
            Dialogs.Field<DateTimePicker>(range, "txt_Date31").Value = new DateTime(2024, 1, 2);
            Dialogs.Field<DateTimePicker>(range, "txt_Date32").Value = new DateTime(2024, 1, 9);
            Assert.Single(Dialogs.Answer(price.PerformClick, progress => true)); // the progress window only

            Excel.Worksheet sheet = ExcelGlobals.CurrentWorksheet;
            Assert.Equal("600901.SH-行情图", sheet.Name);
            Func<string, object> cell = a => sheet.get_Range(a, Type.Missing).Value2;
            Assert.Equal(new object[] { "交易日", "600901.SH", "000001.SH", "示例银行", "成交额(百万)" }, new[] { cell("A1"), cell("B1"), cell("C1"), cell("B2"), cell("E2") });
            // 2024-01-03: close 5.09, 上证指数 3305.42 rebased to 5.16 × 3305.42 / 3346.93, turnover 503991672 in millions
            Assert.Equal(new object[] { new DateTime(2024, 1, 3).ToOADate(), 5.09, 5.096, 3305.42, 503.9917 }, new[] { cell("A4"), cell("B4"), cell("C4"), cell("D4"), cell("E4") });
            Assert.Equal(new DateTime(2024, 1, 9).ToOADate(), cell("A8"));
            Assert.Null(cell("A9"));
            Excel.Chart chart = ((Excel.ChartObject)sheet.ChartObjects(1)).Chart;
            Assert.Equal(new[] { "示例银行", "000001.SH", "成交额(百万)" }, Enumerable.Range(1, 3).Select(i => (string)chart.SeriesCollection(i).Name));
            Assert.Equal(Excel.XlAxisGroup.xlSecondary, (Excel.XlAxisGroup)chart.SeriesCollection(3).AxisGroup);
            Assert.Throws<System.Runtime.InteropServices.COMException>(() => chart.SeriesCollection(4));
        }

        /// <summary>实时行情 (RealtimeQuoteStockWizard): 插入数据 always adds 更新时间, asked of the RTD server as the quote field Time (8103).</summary>
        [Fact]
        public void Job6_realtime_table_asks_the_update_time_as_the_time_field()
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            BlockHost.Ready(host);
            BlockHost.OnWindowThread();
            using var excel = new Form();
            var app = new ApplicationClass();
            app.Hwnd = excel.Handle.ToInt32();
            ExcelGlobals.Init(app);
            ExcelGlobal.Init(app);
            ExcelGlobals.Workbooks.Add(Type.Missing);
            using var form = new Form();
            var wizard = new RealtimeQuoteStockWizard();
            form.Controls.Add(wizard);
            form.Show();
            var pool = Dialogs.Field<global::GaldaLix.ComponentUI.UserControls.SecuritiesPool>(wizard, "spSecuPool");
            pool.SecurityCallBack(new global::LanraVel.Security { SecurityCode = "600901", EmCode = "600901.SH", Chinese = "示例银行", StrTypeCode = "1" });
            Dialogs.Answer(() => Dialogs.Call(wizard, "spSecuPool_InsertEvent", pool, EventArgs.Empty), progress => true);
            Excel.Range time = ExcelGlobals.CurrentWorksheet.get_Range("C3", Type.Missing);
            Assert.Equal("更新时间", ExcelGlobals.CurrentWorksheet.get_Range("C2", Type.Missing).Value2);
            Assert.Contains("\"Time\"", (string)time.Formula);
        }
    }
}
