using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using LorreNor;
using SolveZa.Base;
using SolveZa.ReportForm;
using Xunit;
using Client.Tests.QuoteServer;

namespace Client.Tests.SolveZa
{
    /// <summary>A quote screen (CtrlCommon) holding one container, as the report page holds its current grid.</summary>
    internal class Host : CtrlCommon
    {
        public void Add(QuoteControlBase container)
        {
            ControlBases.Add(container);
        }
    }

    /// <summary>The quote-list grid (沪深A股 001004) fed by the quote-server stand-in, hosted as the report page hosts it.</summary>
    [Collection("WinForms")]
    public class ReportGridTests : IClassFixture<QuoteServerFixture>
    {
        private readonly QuoteServerFixture f;

        public ReportGridTests(QuoteServerFixture fixture)
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            f = fixture;
            if (!DetailData.EmCodeToUnicode.ContainsKey("600901.SH"))
                Assert.NotNull(f.Ask<ResStockDictDataPacket>(new ReqStockDictDataPacket()));
        }

        [Fact]
        public void TheSelectedRowsDetailPackets_KeepItsPEAndMarketValues()
        {
            // the lower trend's detail and order-detail answers for 600903 and 000903 recompute 市值 from the share counts
            foreach (int code in new[] { 103, 107 })
            {
                Assert.NotNull(f.Ask<ResStockDetailLev2DataPacket>(new ReqStockDetailLev2DataPacket { Code = code }));
                Assert.NotNull(f.Ask<ResNOrderStockDetailLev2DataPacket>(new ReqNOrderStockDetailLevel2DataPacket { Code = code }));
                Assert.True(DllImportHelper.GetFieldDataSingle(code, FieldIndex.PE) > 0);
                Assert.True(DllImportHelper.GetFieldDataDouble(code, FieldIndex.ZSZ) > DllImportHelper.GetFieldDataDouble(code, FieldIndex.LTSZ));
                Assert.True(DllImportHelper.GetFieldDataDouble(code, FieldIndex.LTSZ) > 0);
            }
        }

        /// <summary>
        /// A screen built with the shell's block service registered (it listens for custom block changes); the registration
        /// is put back as it was, so later tests see the program state they expect.
        /// </summary>
        internal static Host NewHost()
        {
            IBlockService before = ServiceHelper.GetService<IBlockService>();
            if (before == null)
                ServiceHelper.Register<IBlockService>(new global::TorroVan.Service.BlockService());
            try
            {
                return new Host { Dock = DockStyle.Fill };
            }
            finally
            {
                ServiceHelper.Register<IBlockService>(before);
            }
        }

        internal static bool Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return done();
        }

        /// <summary>Leaves the screen as the program does (cancels its subscriptions) and lets answers still on their way
        /// reach the window thread, so that none waits on a closed window.</summary>
        internal static void Close(Host host)
        {
            host.Active = false;
            DateTime settle = DateTime.Now.AddMilliseconds(500);
            Pump(() => DateTime.Now > settle);
        }

        internal static float Value(int code, FieldIndex field)
        {
            return Convert.ToSingle(DllImportHelper.GetFieldData(code, field) ?? 0f);
        }

        [Fact]
        public void MarketQuotation_ListsTheBlockSortedByTheClickedColumn()
        {
            using (Form form = new Form { ClientSize = new Size(900, 500) })
            using (Host host = ReportGridTests.NewHost())
            {
                form.Controls.Add(host);
                form.Show();
                MarketQuoteReportContainer grid = new MarketQuoteReportContainer(MarketType.AStock, ReportConfigDefines.Rep_MarketQuote, true, true);
                grid.ParentControl = host;
                grid.ClientRectangle = new Rectangle(0, 0, 900, 500);
                host.Add(grid);
                grid.SectorID = "001004";
                host.Active = true;

                // The first answer fills the grid with the block's ten members and their quotes, ordered by the configured
                // column (涨跌幅, descending). (GetCodes throws until the member list has been ordered.)
                Func<List<int>> codes = () => { try { return grid.GetCodes(); } catch (ArgumentNullException) { return new List<int>(); } };
                Assert.True(Pump(() => codes().Count == 10 && codes().Select(c => Value(c, FieldIndex.DifferRange)).Distinct().Count() > 5
                    && codes().SequenceEqual(codes().OrderByDescending(c => Value(c, FieldIndex.DifferRange)))));
                Assert.Equal("DifferRange", grid.SortColumnName);

                // Sorting by 最新 ascending, as a click on its header does, reorders the same members.
                grid.SetGridSortInfo("Now", SortMode.Mode_ASC);
                Assert.True(Pump(() => grid.GetCodes().SequenceEqual(grid.GetCodes().OrderBy(c => Value(c, FieldIndex.Now)))), "resort");
                Assert.Equal("ASC", grid.SortType);
                Assert.Equal(10, grid.GetCodes().Count);
                Close(host);
                grid.DestroyWorkThread();
            }
        }

        [Fact]
        public void ColumnFormatComparedWithAnotherField_ColoursTheValueByThatField()
        {
            // A 最新 column whose format compares it with 昨收 (CompareTo="PreClose"): a price under the pre-close is down.
            const int Bank = 101;
            Assert.NotNull(f.Ask<ResStockDetailLev2DataPacket>(new ReqStockDetailLev2DataPacket { Code = Bank }));
            float preClose = Value(Bank, FieldIndex.PreClose);
            Assert.True(preClose > 1);
            Dictionary<string, ReportColumnFormat> formats = ReportColumnFormatCollection.GetInstance().ColFormatCollection[DllImportHelper.GetMarketType(Bank)];
            formats["NowToPreClose"] = new ReportColumnFormat { Name = "NowToPreClose", Format = "F:2", CompareTo = "PreClose", DefColor = "Normal", GtColor = "PriceUp", LtColor = "PriceDown", EqColor = "PriceSame" };
            try
            {
                GridColumn col = new GridColumn { Name = "Now", BindIndex = FieldIndex.Now, Format = "NowToPreClose", ReportFieldConfig = new ReportField { DataTypeStr = "Single" } };
                System.Reflection.MethodInfo format = typeof(QuoteControlBase).Assembly.GetType("SolveZa.Service.ReportGridDrawTools").GetMethod("Format");
                object[] args = { Bank, preClose - 1f, col, null };
                Assert.Equal((preClose - 1f).ToString("F2"), format.Invoke(null, args));
                Assert.Same(QuoteDrawService.BrushColorDown, args[3]);
            }
            finally
            {
                formats.Remove("NowToPreClose");
            }
        }

        [Fact]
        public void ReportPagesSectorBar_TakesABlockWhoseBarHasNoButtons()
        {
            // The report page hands its block to the bar below the grid; 期权 (sys_option) has no bar in SectorBar.xml.
            Type type = Type.GetType("SolveZa.SectorCtrl.SectorBarContainer, SolveZa");
            QuoteControlBase bar = (QuoteControlBase)Activator.CreateInstance(type);
            type.GetMethod("SetSectorID").Invoke(bar, new object[] { "sys_option" });
            Assert.Equal("Option", type.GetProperty("SectorBarType").GetValue(bar));
            bar.Dispose();
        }

        [Fact]
        public void BlockOwnerWindow_ShowsEachBlocksChangeAndLeader_AtTheClock()
        {
            // 所属板块 (a report row's menu) of 范例电子 000902: 电子 (016006.BK) at the stand-in's clock, led by the member with
            // the larger change (000902.SZ, 688901.SH), whose own change is 领涨股涨跌幅; a minute on, the change moves with the clock.
            global::QuoteServer.Security block = f.Data.Find("016006.BK");
            Func<global::QuoteServer.Security, string> changeOf = s => ((double)(float)f.Server.Market.Quote(s).ChangeRatio * 100).ToString("0.00") + "%";
            Func<string> change = () => changeOf(block);
            Func<global::QuoteServer.Security> leader = () => f.Data.FindBlock("016006").EmCodes.Select(f.Data.Find).OrderByDescending(m => f.Server.Market.Quote(m).ChangeRatio).First();
            using (global::SolveZa.Service.frmBlockOwner form = new global::SolveZa.Service.frmBlockOwner())
            {
                form.SetCode(106);
                form.Show();
                DataGridView grid = (DataGridView)typeof(global::SolveZa.Controls.CtrlBlockOwner).GetField("gvItems", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form.Controls[0]);
                Func<int, string> cell = c => grid.Rows.Cast<DataGridViewRow>().Where(r => Equals(r.Cells[1].Value, "电子")).Select(r => Convert.ToString(r.Cells[c].Value)).FirstOrDefault();
                Assert.True(Pump(() => cell(5) == leader().EmCode && cell(4) == change() && cell(6).TrimStart('+') == changeOf(leader())), cell(4) + " " + cell(5) + " " + cell(6));
                string before = cell(4);
                while (change() == before && f.Server.Tick())
                {
                }
                Assert.True(Pump(() => cell(4) == change()), before + " -> " + cell(4));
                form.Close();
            }
        }
    }
}

namespace Client.Tests.SolveZa
{
    /// <summary>The market page's complex rank tab (综合排名 of QM_SHSZ) for 沪深A股, created by type name as the page does.</summary>
    [Collection("WinForms")]
    public class ComplexRankTests : IClassFixture<QuoteServerFixture>
    {
        private readonly QuoteServerFixture f;

        public ComplexRankTests(QuoteServerFixture fixture)
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            f = fixture;
            if (!DetailData.EmCodeToUnicode.ContainsKey("600901.SH"))
                Assert.NotNull(f.Ask<ResStockDictDataPacket>(new ReqStockDictDataPacket()));
        }

        [Fact]
        public void RankTab_ShowsTheBlocksGainersAndLosersInOrder()
        {
            using (Form form = new Form { ClientSize = new Size(900, 600) })
            using (Host host = ReportGridTests.NewHost())
            {
                form.Controls.Add(host);
                form.Show();
                Type type = Type.GetType("SolveZa.QuoteMain.QM_NewSysBlockComplexRank, SolveZa");
                QuoteControlBase page = (QuoteControlBase)Activator.CreateInstance(type, true);
                page.ParentControl = host;
                page.ClientRectangle = new Rectangle(0, 0, 900, 600);
                type.GetMethod("SetBlockId").Invoke(page, new object[] { "001004" });
                host.Add(page);
                host.Active = true;

                DalsaVexDataCore.DataCenterCore dc = DalsaVexDataCore.DataCenterCore.CreateInstance();
                Assert.True(ReportGridTests.Pump(() => dc.GetRankOrgData("001004") != null));
                RankOrgDataRec rank = dc.GetRankOrgData("001004");
                List<int> up = rank.RankData[RankType.DiffRangeTop], down = rank.RankData[RankType.DiffRangeBottom];
                Assert.Equal(10, up.Count);
                Assert.Equal(up.OrderByDescending(c => ReportGridTests.Value(c, FieldIndex.DifferRange)).ToList(), up);
                Assert.Equal(Enumerable.Reverse(up).ToList(), down);

                // The gainers cell (top left) draws its rows: more than the background and border colours.
                DateTime settle = DateTime.Now.AddSeconds(1);
                ReportGridTests.Pump(() => DateTime.Now > settle);
                // (drawn off the screen host: the saved-image copy it makes on the screen needs gdi32)
                page.ParentControl = form;
                using (Bitmap bmp = new Bitmap(900, 600))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                        page.DrawBackground(g);
                    HashSet<int> colours = new HashSet<int>();
                    for (int x = 0; x < 300; x += 2)
                        for (int y = 0; y < 200; y += 2)
                            colours.Add(bmp.GetPixel(x, y).ToArgb());
                    Assert.True(colours.Count > 3);
                }
                ReportGridTests.Close(host);
            }
        }

        [Fact]
        public void AClickOnACellsTitleRow_SelectsNoStock()
        {
            using (Form form = new Form { ClientSize = new Size(900, 600) })
            using (Host host = ReportGridTests.NewHost())
            {
                form.Controls.Add(host);
                form.Show();
                Type type = Type.GetType("SolveZa.QuoteMain.QM_NewSysBlockComplexRank, SolveZa");
                QuoteControlBase page = (QuoteControlBase)Activator.CreateInstance(type, true);
                page.ParentControl = host;
                page.ClientRectangle = new Rectangle(0, 0, 900, 600);
                type.GetMethod("SetBlockId").Invoke(page, new object[] { "001004" });
                host.Add(page);
                host.Active = true;
                System.Reflection.FieldInfo current = type.GetField("_CurrentRank", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                QuoteChartBase gainers = page.Charts[0], losers = page.Charts[3];
                System.Reflection.FieldInfo rows = losers.GetType().GetField("RankData");
                Assert.True(ReportGridTests.Pump(() => ((System.Collections.ICollection)rows.GetValue(losers)).Count > 0));

                // The title row of the losers cell selects nothing; a stock row below it does.
                Rectangle cell = losers.ClientRectangle;
                page.OnMouseDown(page, new MouseEventArgs(MouseButtons.Left, 1, cell.X + 20, cell.Y + 2, 0));
                Assert.Same(gainers, current.GetValue(page));
                page.OnMouseDown(page, new MouseEventArgs(MouseButtons.Left, 1, cell.X + 20, cell.Y + cell.Height / 4, 0));
                Assert.Same(losers, current.GetValue(page));
                ReportGridTests.Close(host);
            }
        }
    }
}
