using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LorreNor;
using SolveZa.KlineTinyComponent;
using Xunit;
using Client.Tests.QuoteServer;

namespace Client.Tests.SolveZa
{
    /// <summary>The small K-line (as 034's QuoteKLineControl hosts it) of 600901.SH fed by the quote-server stand-in.</summary>
    [Collection("WinForms")]
    public class TinyKLineTests : IClassFixture<QuoteServerFixture>
    {
        private const int Bank = 101;
        private readonly QuoteServerFixture f;

        public TinyKLineTests(QuoteServerFixture fixture)
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            f = fixture;
            if (!DetailData.EmCodeToUnicode.ContainsKey("600901.SH"))
                Assert.NotNull(f.Ask<ResStockDictDataPacket>(new ReqStockDictDataPacket()));
        }

        [Fact]
        public void DayBars_FillTheWindowFromTheNewest()
        {
            Assert.NotNull(f.Ask<ResHisKLineOrgDataPacket>(new ReqHisKLineOrgDataPacket { Code = Bank, Cycle = KLineCycle.CycleDay, ApplySize = 200 }));
            using (Panel host = new Panel())
            using (Bitmap bmp = new Bitmap(400, 300))
            {
                TinyKlineContainerConstructor screen = new TinyKlineContainerConstructor(2) { ParentControl = host };
                screen.SetMarket(DllImportHelper.GetMarketType(Bank));
                screen.SetCode(Bank, false);
                screen.Active = true;
                screen.ClientRectangle = new Rectangle(0, 0, 400, 300);
                TinyKLineContainer k = screen.CurrentKlineContainer;
                k.GetAndDealKData();
                using (Graphics g = Graphics.FromImage(bmp))
                    screen.DrawBackground(g);

                // The window ends on the newest bar: its first bar is CurrentNumber bars before the end.
                Assert.True(k.KData.Count > 0 && k.CurrentNumber > 0);
                Assert.Equal(System.Math.Max(0, k.KData.Count - k.CurrentNumber), k.CurrentIndex);
            }
        }

        [Fact]
        public void PaneWithTwoIndicators_FreesEachIndicatorsFormulaOutput()
        {
            Assert.NotNull(f.Ask<ResHisKLineOrgDataPacket>(new ReqHisKLineOrgDataPacket { Code = Bank, Cycle = KLineCycle.CycleDay, ApplySize = 200 }));
            using (Panel host = new Panel())
            {
                TinyKlineContainerConstructor screen = new TinyKlineContainerConstructor(2) { ParentControl = host };
                screen.SetMarket(DllImportHelper.GetMarketType(Bank));
                screen.SetCode(Bank, false);
                screen.ClientRectangle = new Rectangle(0, 0, 400, 300);
                TinyKLineContainer k = screen.CurrentKlineContainer;
                k.GetAndDealKData();
                // The VOL pane also carries MACD; recomputing it leaves no formula output behind.
                KLineQuoteChartBase pane = k.ShowChartList[1];
                pane.Data.Add((DalsaVexInd.Indicator)typeof(TinyKLineContainer).GetMethod("NewSubIndicator", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { "MACD" }));
                System.Collections.IDictionary outputs = (System.Collections.IDictionary)typeof(DllImportHelper).GetField("_outputBlocks", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                int before = outputs.Count;
                pane.CalculateIndicatorData();
                Assert.All(pane.Data, i => Assert.NotEmpty(i.QuoteData));
                Assert.Equal(before, outputs.Count);
            }
        }

        [Fact]
        public void IndexDayVolumeAxis_InHandsWithoutSetMarket()
        {
            // 分时页信息栏里的小 K 线只收到代码（不经 SetMarket）：日线量以万股为单位，轴顶应为窗口最大量的手数
            const int Index = 1000158679;
            Assert.NotNull(f.Ask<ResHisKLineOrgDataPacket>(new ReqHisKLineOrgDataPacket { Code = Index, Cycle = KLineCycle.CycleDay, ApplySize = 200 }));
            using (Panel host = new Panel())
            using (Bitmap bmp = new Bitmap(400, 300))
            {
                TinyKlineContainerConstructor screen = new TinyKlineContainerConstructor(2) { ParentControl = host };
                screen.SetCode(Index, false);
                screen.Active = true;
                screen.ClientRectangle = new Rectangle(0, 0, 400, 300);
                TinyKLineContainer k = screen.CurrentKlineContainer;
                k.GetAndDealKData();
                using (Graphics g = Graphics.FromImage(bmp))
                    screen.DrawBackground(g);
                long top = k.KData.GetRange(k.CurrentIndex, k.CurrentNumber).Max(b => b.Volume) * 10000 / 100;
                float axis = k.Charts.OfType<KLineQuoteChartBase>().Max(c => c.AllMaxQuota);
                Assert.InRange(axis, top * 0.999f, top * 1.001f);
            }
        }
    }
}
