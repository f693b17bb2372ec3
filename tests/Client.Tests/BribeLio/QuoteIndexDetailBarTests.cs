using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BribeLio.Controls;
using Client.Tests.QuoteServer;
using LorreNor;
using Xunit;

namespace Client.Tests.BribeLio
{
    /// <summary>The index ticker bar subscribes its indexes' details at the quote-server stand-in and draws them.</summary>
    [Collection("WinForms")]
    public class QuoteIndexDetailBarTests : IClassFixture<QuoteServerFixture>
    {
        private const int ShIndex = 1000158679;
        private readonly QuoteServerFixture f;

        public QuoteIndexDetailBarTests(QuoteServerFixture fixture)
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            f = fixture;
            if (!DetailData.EmCodeToUnicode.ContainsKey("600901.SH"))
                Assert.NotNull(f.Ask<ResStockDictDataPacket>(new ReqStockDictDataPacket()));
        }

        [Fact]
        public void IndexCodes_SubscribeTheDetails_AndTheBarDrawsThem()
        {
            using (QuoteIndexDetailBar bar = new QuoteIndexDetailBar { Size = new Size(400, 30) })
            {
                bar.IndexCodes = new Dictionary<int, string> { { ShIndex, "上证指数" } };
                DateTime end = DateTime.Now.AddSeconds(60);
                while (!f.Received.OfType<ResStockDetailLev2DataPacket>().Any(p => p.Code == ShIndex) && DateTime.Now < end)
                    Thread.Sleep(50);

                Assert.True(DllImportHelper.GetFieldDataSingle(ShIndex, FieldIndex.Now) > 0);
                // An index's 涨跌 is its price less the pre-close (CaculateIndexStaticData reads the pre-close as Close).
                Assert.Equal(DllImportHelper.GetFieldDataSingle(ShIndex, FieldIndex.Now) - DllImportHelper.GetFieldDataSingle(ShIndex, FieldIndex.PreClose), DllImportHelper.GetFieldDataSingle(ShIndex, FieldIndex.Difference), 2);
                using (Bitmap bmp = new Bitmap(400, 30))
                {
                    bar.DrawToBitmap(bmp, new Rectangle(0, 0, 400, 30));
                    // Label, change %, change and last price fill the slot from x=10 onwards (the rest stays black).
                    int lit = Enumerable.Range(10, 380).Count(x => bmp.GetPixel(x, 15).ToArgb() != Color.Black.ToArgb());
                    Assert.True(lit > 20);
                }
            }
        }

        [Fact]
        public void ClearedIndexCodesDoNotBreakPainting()
        {
            using (QuoteIndexDetailBar bar = new QuoteIndexDetailBar { Size = new Size(400, 30) })
            using (Bitmap bmp = new Bitmap(400, 30))
            {
                bar.IndexCodes = new Dictionary<int, string> { { ShIndex, "上证指数" } };
                bar.IndexCodes = null;
                bar.DrawToBitmap(bmp, new Rectangle(0, 0, 400, 30));
            }
        }
    }
}
