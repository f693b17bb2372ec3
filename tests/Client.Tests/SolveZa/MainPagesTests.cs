using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CyriTo;
using LorreNor;
using SolveZa.Base;
using SolveZa.QuoteMain;
using SolveZa.ReportForm;
using Xunit;
using Client.Tests.QuoteServer;

namespace Client.Tests.SolveZa
{
    /// <summary>The market main pages (CtrlQuoteMain, pages made from MainNavigation.config) and the info-panel widgets they
    /// share with the stock page, fed by the quote-server stand-in.</summary>
    [Collection("WinForms")]
    public class MainPagesTests : IClassFixture<QuoteServerFixture>
    {
        private const int Bank = 101;
        private readonly QuoteServerFixture f;

        public MainPagesTests(QuoteServerFixture fixture)
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            f = fixture;
            if (!DetailData.EmCodeToUnicode.ContainsKey("600901.SH"))
                Assert.NotNull(f.Ask<ResStockDictDataPacket>(new ReqStockDictDataPacket()));
        }

        /// <summary>The parameters of a navigation row's address, as the quote page loader hands them to CtrlQuoteMain.</summary>
        private static Hashtable Params(string name)
        {
            Navigation nav = NavigationManager.GetInstance().Navigations.Single(n => n.Name == name);
            Hashtable param = new Hashtable();
            foreach (string pair in nav.Url.Substring(nav.Url.IndexOf('?') + 1).Split('&'))
                param[pair.Split('=')[0]] = pair.Split('=')[1];
            return param;
        }

        private static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                System.Reflection.FieldInfo fi = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (fi != null)
                    return (T)fi.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>The market main page, built with the shell's block service registered (as ReportGridTests.NewHost).</summary>
        private static CtrlQuoteMain NewQuoteMain()
        {
            IBlockService before = ServiceHelper.GetService<IBlockService>();
            if (before == null)
                ServiceHelper.Register<IBlockService>(new global::TorroVan.Service.BlockService());
            try
            {
                return new CtrlQuoteMain { Dock = DockStyle.Fill };
            }
            finally
            {
                ServiceHelper.Register<IBlockService>(before);
            }
        }

        [Fact]
        public void ShHkCirculation_OpensFromTheNavigation_ListsItsBlock_AndSwitchesToTheOverview()
        {
            using (Form form = new Form { ClientSize = new Size(1000, 700) })
            using (CtrlQuoteMain main = NewQuoteMain())
            {
                form.Controls.Add(main);
                form.Show();
                // As the quote page loader does: load the page's parameters, then activate.
                main.CtrlLoadIn(Params("qm_sh_hk_circulation"));
                main.Active = true;

                QuoteControlBase page = Field<QuoteControlBase>(main, "_CurrentContainer");
                Assert.Equal("QM_SH_HK_Circulation", page.GetType().Name);
                ReportFormContainer grid = Assert.IsAssignableFrom<ReportFormContainer>(Field<QuoteControlBase>(page, "_CurrentContainer"));
                // 沪股通 (003001) lists its four members with their quotes.
                Func<List<int>> codes = () => { try { return grid.GetCodes(); } catch (ArgumentNullException) { return new List<int>(); } };
                Assert.True(ReportGridTests.Pump(() => codes().Count == 4 && codes().All(c => ReportGridTests.Value(c, FieldIndex.Now) > 0)));
                Assert.Equal(new[] { "600901.SH", "600902.SH", "600903.SH", "600904.SH" },
                    codes().Select(c => DetailData.EmCodeToUnicode.Single(kv => kv.Value == c).Key).OrderBy(k => k));

                // The sector bar's 沪港通总览 id switches the page to the overview of both connect lists.
                Hashtable overview = Params("qm_sh_hk_circulation");
                overview["blockid"] = "sys_sh_hk_circulation_fullview";
                main.CtrlLoadIn(overview);
                Assert.Equal("SH_HK_CirculationFullView", Field<QuoteControlBase>(page, "_CurrentContainer").GetType().Name);
                // A page name the navigation doesn't have leaves the current page in place.
                main.CtrlLoadIn(new Hashtable { { "container", "qm_nosuchpage" } });
                Assert.Same(page, Field<QuoteControlBase>(main, "_CurrentContainer"));
                main.Active = false;
                DateTime settle = DateTime.Now.AddMilliseconds(500);
                ReportGridTests.Pump(() => DateTime.Now > settle);
            }
        }

        [Fact]
        public void NavigationColumn_APageShownAgainAtTheSameSize_IsDrawnWhole()
        {
            using (Form form = new Form { ClientSize = new Size(1000, 700) })
            using (CtrlQuoteMain main = NewQuoteMain())
            {
                form.Controls.Add(main);
                form.Show();
                main.CtrlLoadIn(Params("qm_sh_hk_circulation"));
                main.Active = true;
                QuoteControlBase page = Field<QuoteControlBase>(main, "_CurrentContainer");
                // Another page from the left column, drawn; then back to the cached page, whose rectangle is unchanged.
                main.CtrlLoadIn(Params("qm_shsz"));
                List<PaintObject> queued = Field<List<PaintObject>>(Field<PaintManager>(main, "_paintMgr"), "_queuePaintObject");
                Assert.True(ReportGridTests.Pump(() => queued.Count == 0));
                main.CtrlLoadIn(Params("qm_sh_hk_circulation"));
                Assert.Same(page, Field<QuoteControlBase>(main, "_CurrentContainer"));
                // The page is queued for a whole redraw, not only the navigation column.
                Assert.Contains(queued, p => p.ChartPaintType == PaintType.All || (p.ChartPaintType == PaintType.SingleChart && p.Chart == page));
                main.Active = false;
                DateTime settle = DateTime.Now.AddMilliseconds(500);
                ReportGridTests.Pump(() => DateTime.Now > settle);
            }
        }

        [Fact]
        public void ImportantIndices_Widget_IsMadeByName_AndShowsTheIndicesTheServerKnows()
        {
            using (Form form = new Form { ClientSize = new Size(300, 300) })
            using (Host host = ReportGridTests.NewHost())
            {
                form.Controls.Add(host);
                form.Show();
                QuoteControlBase widget = (QuoteControlBase)ReflectService.GetService("indeximportant");
                Assert.NotNull(widget);
                widget.ParentControl = host;
                widget.SetCode(Bank, false);
                widget.ClientRectangle = new Rectangle(0, 0, 300, 300);
                host.Add(widget);
                host.Active = true;
                // Of the main indices only the two the stand-in has are listed, and their prices arrive.
                List<int> codes = Field<List<int>>(widget, "_resultItems");
                Assert.Equal(new[] { DetailData.EmCodeToUnicode["000001.SH"], DetailData.EmCodeToUnicode["399001.SZ"] }, codes);
                Assert.True(ReportGridTests.Pump(() => codes.All(c => ReportGridTests.Value(c, FieldIndex.Now) > 0)));
                ReportGridTests.Close(host);
            }
        }

        [Fact]
        public void ReportPage_MultiStockListTab_ShowsTheBlocksMembersByTheChosenOrder()
        {
            using (Form form = new Form { ClientSize = new Size(1000, 700) })
            {
                IBlockService before = ServiceHelper.GetService<IBlockService>();
                if (before == null)
                    ServiceHelper.Register<IBlockService>(new global::TorroVan.Service.BlockService());
                CtrlCommon list;
                try
                {
                    // The report page makes its 多股同列 tab by the tab id.
                    list = Assert.IsAssignableFrom<CtrlCommon>(ReflectService.GetService("multiStockList"));
                }
                finally
                {
                    ServiceHelper.Register<IBlockService>(before);
                }
                list.Dock = DockStyle.Fill;
                form.Controls.Add(list);
                form.Show();
                list.Active = true;
                list.GetType().GetMethod("SetSector").Invoke(list, new object[] { "001004", FieldIndex.Code, SortMode.Mode_ASC, true });
                List<int> codes = null;
                Assert.True(ReportGridTests.Pump(() => (codes = Field<List<int>>(Field<object>(list, "_multiStockListContainer"), "_codes")).Count == 10));
                // The members come in code order as asked (the block lists them unordered).
                Func<int, string> em = c => DetailData.EmCodeToUnicode.Single(kv => kv.Value == c).Key;
                Assert.Equal(codes.Select(em).OrderBy(k => k, StringComparer.Ordinal), codes.Select(em));
                // Left as the program leaves it: subscriptions cancelled, answers on their way let through.
                list.Active = false;
                DateTime settle = DateTime.Now.AddMilliseconds(500);
                ReportGridTests.Pump(() => DateTime.Now > settle);
                list.Dispose();
            }
        }
    }
}
