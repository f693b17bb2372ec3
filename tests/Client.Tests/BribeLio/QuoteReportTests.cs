using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BribeLio.Controls;
using BribeLio.Data;
using Client.Tests.QuoteServer;
using LorreNor;
using SolveZa.ReportForm;
using Xunit;

namespace Client.Tests.BribeLio
{
    /// <summary>The market report widget and the text protocol for custom quote lists, fed by the quote-server stand-in.</summary>
    [Collection("WinForms")]
    public class QuoteReportTests : IClassFixture<QuoteServerFixture>
    {
        private const int Bank = 101, Estate = 105;
        private readonly QuoteServerFixture f;

        public QuoteReportTests(QuoteServerFixture fixture)
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            f = fixture;
            if (!DetailData.EmCodeToUnicode.ContainsKey("600901.SH"))
                Assert.NotNull(f.Ask<ResStockDictDataPacket>(new ReqStockDictDataPacket()));
        }

        private static bool Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        [Fact]
        public void MarketReport_ShowsTheSectorsQuotes()
        {
            // The shell registers the block service that a quote screen listens to for custom block changes.
            global::CyriTo.IBlockService before = global::CyriTo.ServiceHelper.GetService<global::CyriTo.IBlockService>();
            if (before == null)
                global::CyriTo.ServiceHelper.Register<global::CyriTo.IBlockService>(new global::TorroVan.Service.BlockService());
            QuoteMarketReportControl created = new QuoteMarketReportControl { Dock = DockStyle.Fill };
            global::CyriTo.ServiceHelper.Register<global::CyriTo.IBlockService>(before);
            using (Form form = new Form { ClientSize = new Size(800, 400) })
            using (QuoteMarketReportControl report = created)
            {
                form.Controls.Add(report);
                form.Show();
                report.SetSector("001004", ReportConfigDefines.Rep_MarketQuote);
                report.Active = true;
                ReportFormContainer grid = (ReportFormContainer)typeof(QuoteMarketReportControl)
                    .GetField("_ReportContainer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(report);
                // 沪深A股 has ten members in the stand-in's data; the first full answer selects the first row.
                Assert.True(Pump(() => report.SelectCode != 0 && grid.GetCodes().Count == 10));
                Assert.Contains(report.SelectCode, grid.GetCodes());
                report.Active = false;
            }
        }

        [Fact]
        public void AlertWindow_ListsTheDaysAlertsOfTheUsersTypes()
        {
            DalsaVexDataCore.DataCenterCore dc = DalsaVexDataCore.DataCenterCore.CreateInstance();
            IList<ShortLineType> kept = dc.UserShortLineTypes;
            dc.UserShortLineTypes = new List<ShortLineType> { ShortLineType.RocketLaunch };
            global::CyriTo.IBlockService before = global::CyriTo.ServiceHelper.GetService<global::CyriTo.IBlockService>();
            if (before == null)
                global::CyriTo.ServiceHelper.Register<global::CyriTo.IBlockService>(new global::TorroVan.Service.BlockService());
            frmTransaction created = new frmTransaction();
            global::CyriTo.ServiceHelper.Register<global::CyriTo.IBlockService>(before);
            try
            {
                using (frmTransaction form = created)
                {
                    form.Show();
                    form.IsActive = true;
                    CtrlTransactionSingleShow show = form.Controls.OfType<CtrlTransactionSingleShow>().Single();
                    object container = typeof(CtrlTransactionSingleShow).GetField("_container", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(show);
                    System.Reflection.FieldInfo data = container.GetType().GetField("_data", BindingFlags.Instance | BindingFlags.NonPublic);
                    // Only the user's kind (火箭发射) is listed.
                    Assert.True(Pump(() => ((List<OneShortLineDataRec>)data.GetValue(container)).Count > 0));
                    Assert.All((List<OneShortLineDataRec>)data.GetValue(container), l => Assert.Equal(ShortLineType.RocketLaunch, l.SlType));
                    form.IsActive = false;
                }
            }
            finally
            {
                dc.UserShortLineTypes = kept;
            }
        }

        [Fact]
        public void CustomQuotes_AnswerRequestStrings_WithFormattedRowsAndOrder()
        {
            using (CustQuoteReportData data = new CustQuoteReportData())
            {
                List<string> pushes = new List<string>();
                data.OnDataReceived += (s, e) => { lock (pushes) pushes.Add(e.Data); };
                // Each security as the page knows it: code|exchange code|type|name.
                Func<int, string> seg = c => c + "|" + DllImportHelper.GetFieldData(c, FieldIndex.StockCode) + "|"
                    + DllImportHelper.GetFieldDataInt32(c, FieldIndex.MarketType) + "|" + DllImportHelper.GetFieldData(c, FieldIndex.StockName);
                short[] fields = { (short)ReqFieldIndexOrg.Code, (short)ReqFieldIndexOrg.Name, (short)ReqFieldIndexOrg.Now, (short)ReqFieldIndexOrg.DifferRange };
                data.RequestDataByReqFieldIndex(seg(Bank) + ";" + seg(Estate) + "≮" + string.Join("|", fields));
                // The full answer is announced with an empty string (the page rereads every cell).
                Assert.True(Pump(() => { lock (pushes) return pushes.Contains(string.Empty); }));

                string rows = data.GetGridShowInfo("AStock|MarketQuoteZHP_Cust^" + Bank + "|" + Estate + "^StockName|Now");
                string[] cells = rows.Split('≮');
                Assert.Equal(4, cells.Length);
                Assert.StartsWith("示例银行∽#", cells[0]);
                Assert.StartsWith("模拟地产∽#", cells[2]);
                Assert.Equal(DllImportHelper.GetFieldDataSingle(Bank, FieldIndex.Now), float.Parse(cells[1].Split('∽')[0]), 2);

                // Order by the last price: "2" ascending, anything else descending.
                bool bankCheaper = DllImportHelper.GetFieldDataSingle(Bank, FieldIndex.Now) < DllImportHelper.GetFieldDataSingle(Estate, FieldIndex.Now);
                string asc = data.DoOrder("AStock|MarketQuoteZHP_Cust|Now|2^" + Bank + "|" + Estate);
                Assert.Equal(bankCheaper ? Bank + ";" + Estate : Estate + ";" + Bank, asc);
                Assert.Equal(string.Join(";", Enumerable.Reverse(asc.Split(';'))), data.DoOrder("AStock|MarketQuoteZHP_Cust|Now|1^" + Bank + "|" + Estate));

                // A request string with a broken field list is refused; a malformed grid request gives no rows.
                Assert.Throws<Exception>(() => data.RequestDataByReqFieldIndex(seg(Bank) + "≮300|"));
                Assert.Equal(string.Empty, data.GetGridShowInfo("AStock|MarketQuoteZHP_Cust^" + Bank));
                data.CancelSubscribeData();
            }
        }
    }
}
