using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using AlnoRa;
using LorreNor;
using SolveZa.Base;
using SolveZa.Controls;
using Xunit;
using Client.Tests.QuoteServer;

namespace Client.Tests.AlnoRa
{
    /// <summary>
    /// The quote page loader as the shell opens it (EM://quoteloader?...), fed by the quote-server stand-in. The page's
    /// subscriptions stay with the quote connection for the rest of a program run, so the test runs in a new process
    /// (mono's C# evaluator calls its body over the test folder).
    /// </summary>
    [Collection("WinForms")]
    public class QuoteViewLoaderTests
    {
        private const int Bank = 101;

        private static string Bin
        {
            get { return System.IO.Path.GetDirectoryName(new Uri(typeof(QuoteViewLoaderTests).Assembly.CodeBase).LocalPath); }
        }

        /// <summary>The shell's IApp as the views see it: the loader is the selected module (other members answer null).</summary>
        private class ShellApp : RealProxy
        {
            private readonly Control module;

            public ShellApp(Control module) : base(typeof(global::CyriTo.IApp)) { this.module = module; }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                return new ReturnMessage(call.MethodName == "get_SelectedModule" ? module : call.MethodName == "get_IsShowSecuAsst" ? true : null, null, 0, call.LogicalCallContext, call);
            }
        }

        private static QuoteControlBase[] Containers(CtrlCommon page)
        {
            object list = typeof(CtrlCommon).GetField("ControlBases", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
            return ((System.Collections.IEnumerable)list).Cast<QuoteControlBase>().ToArray();
        }

        private static T WaitFor<T>(Func<T> get, Func<T, bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            T value = get();
            while (!done(value) && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
                value = get();
            }
            return value;
        }

        [Fact]
        public void StockView_ShowsTrendThenKLine_BackAndF4Navigate_UnknownViewKeepsPage()
        {
            RunBody("StockPage");
        }

        /// <summary>
        /// Runs a test body in a new process on an X server of its own and waits for its answer, a line (the evaluator prints a
        /// value without a line end, which is read only when the process ends); the process is ended then (the pages' quote
        /// threads would keep it running): its windows, gone at once, were never on the test host's display.
        /// </summary>
        private static void RunBody(string body)
        {
            System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("csharp", "-r:Client.Tests.dll -e \"System.Console.WriteLine(Client.Tests.AlnoRa.QuoteViewLoaderTests." + body + "().ToString().ToLower())\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Bin,
            };
            start.EnvironmentVariables["MONO_PATH"] = Bin;
            System.Text.StringBuilder output = new System.Text.StringBuilder();
            using (System.Threading.ManualResetEventSlim answered = new System.Threading.ManualResetEventSlim())
            using (new OwnDisplay(start))
            using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(start))
            {
                process.OutputDataReceived += (s, e) =>
                {
                    lock (output)
                        output.AppendLine(e.Data);
                    if (e.Data == null || e.Data.Trim() == "true")
                        answered.Set();
                };
                process.BeginOutputReadLine();
                answered.Wait(180000);
                if (!process.HasExited)
                    process.Kill();
                process.WaitForExit();
                lock (output)
                    Assert.True(output.ToString().Trim().EndsWith("true"), output.ToString());
            }
        }

        public static bool StockPage()
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            string root = Bin + System.IO.Path.DirectorySeparatorChar;
            global::CyriTo.ServiceHelper.Register<global::LanraVel.IPathHelper>(new global::LanraVel.PathHelper { AppDir = root });
            PathUtilities.RootPath = root;
            // The shell registers the block service the stock page's banner subscribes to.
            global::CyriTo.ServiceHelper.Register<global::CyriTo.IBlockService>(new global::TorroVan.Service.BlockService());
            using (QuoteServerFixture f = new QuoteServerFixture())
            {
                Assert.NotNull(f.Ask<ResStockDictDataPacket>(new ReqStockDictDataPacket()));
                OpenAndNavigate();
            }
            return true;
        }

        [Fact]
        public void StockPage_InTheMainWindow_PageDownStepsAndItsReleaseRequestsTheNextStock()
        {
            RunBody("PageDownInMainWindow");
        }

        public static bool PageDownInMainWindow()
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            string root = Bin + System.IO.Path.DirectorySeparatorChar;
            global::CyriTo.ServiceHelper.Register<global::LanraVel.IPathHelper>(new global::LanraVel.PathHelper { AppDir = root });
            PathUtilities.RootPath = root;
            global::CyriTo.ServiceHelper.Register<global::CyriTo.IBlockService>(new global::TorroVan.Service.BlockService());
            using (QuoteServerFixture f = new QuoteServerFixture())
            using (global::CyriTo.ControlBaseForm main = new global::CyriTo.ControlBaseForm())
            {
                Assert.NotNull(f.Ask<ResStockDictDataPacket>(new ReqStockDictDataPacket()));
                main.Show();
                // 600902's trend opened from 行情报价, whose list (600902, then the bank) PageDown steps through.
                main.OpenPage("行情报价", "EM://quoteloader?view=quotestockview&type=trend&code=102", false);
                QuoteViewLoader loader = (QuoteViewLoader)main.SelectedModule;
                CtrlQuoteStock page = loader.Controls.OfType<QuoteStockContainerView>().Single().QuoteStock;
                loader.CurrentBlockStocks = new System.Collections.Generic.List<int> { 102, Bank };
                loader.CurrentStockIndex = 0;
                Assert.True(page.Focused);
                // PageDown pressed on the focused page as the message loop hands it on: it steps to the bank without a request.
                Action<int> key = msg =>
                {
                    Message m = Message.Create(page.Handle, msg, (IntPtr)Keys.Next, IntPtr.Zero);
                    if (!page.PreProcessMessage(ref m))
                        page.WindowTarget.OnMessage(ref m);
                };
                key(0x100);
                Assert.Equal(Bank, page.Code);
                DateTime second = DateTime.Now.AddSeconds(1);
                WaitFor(() => DateTime.Now, t => t > second);
                Assert.True(Dc.GetLastTrendPoint(Bank) <= 0);
                // Its release requests the bank's data: the day's minutes arrive.
                key(0x101);
                Assert.True(WaitFor(() => Dc.GetLastTrendPoint(Bank), p => p > 0) > 0);
                loader.OnLoadOut(loader, EventArgs.Empty);
            }
            return true;
        }

        private static void OpenAndNavigate()
        {
            global::CyriTo.IApp before = global::CyriTo.ServiceHelper.GetService<global::CyriTo.IApp>();
            QuoteViewLoader loader = new QuoteViewLoader { Dock = DockStyle.Fill };
            global::CyriTo.ServiceHelper.Register<global::CyriTo.IApp>((global::CyriTo.IApp)new ShellApp(loader).GetTransparentProxy());
            try
            {
            using (Form form = new Form { Size = new Size(1000, 700) })
            {
                form.Controls.Add(loader);
                form.Show();
                loader.GotoPage("EM://quoteloader?view=quotestockview&type=trend&code=" + Bank, true);
                QuoteStockContainerView view = (QuoteStockContainerView)loader.Controls.OfType<QuoteBaseView>().Single();
                CtrlQuoteStock page = view.Controls.OfType<CtrlQuoteStock>().Single();
                Assert.Equal("trend", page.CurrentStockCtrlId);
                global::SolveZa.TrendWidgetsUpdate.TrendContainer trend = Containers(page).OfType<global::SolveZa.TrendWidgetsUpdate.TrendContainer>().Single();
                // The day's minutes arrive from the stand-in (10:30: the 61 points from 09:30).
                WaitFor(() => Dc.GetLastTrendPoint(Bank), p => p > 0);
                using (Bitmap bmp = new Bitmap(trend.ClientRectangle.Right + 1, trend.ClientRectangle.Bottom + 1))
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    trend.ChartPrice.SetChartData();
                    trend.DrawBackground(g);
                    Assert.True(trend.ChartPrice.LastPointIndex > 0);
                    // The price line is drawn in the price colour inside the price chart.
                    Rectangle r = trend.ChartPrice.ClientRectangle;
                    int line = QuoteDrawService.PenSame.Color.ToArgb();
                    bool drawn = false;
                    for (int x = r.Left; x < r.Right && !drawn; x++)
                        for (int y = r.Top; y < r.Bottom && !drawn; y++)
                            drawn = bmp.GetPixel(x, y).ToArgb() == line;
                    Assert.True(drawn);
                }

                loader.GotoPage("EM://quoteloader?view=quotestockview&type=kline&code=" + Bank, true);
                Assert.Equal("kline", page.CurrentStockCtrlId);
                Assert.Single(Containers(page).OfType<global::SolveZa.KLineComponent.KlineContainerConstructor>());

                // Backspace goes back to the trend page of the stack; F4 opens the SZ index's trend.
                Assert.True(loader.ProcessGlobeCmdKey(Keys.Back));
                Assert.Equal("trend", page.CurrentStockCtrlId);
                Assert.True(loader.ProcessGlobeCmdKey(Keys.F4));
                Assert.Equal(DetailData.EmCodeToUnicode["399001.SZ"], page.Code);
                // F6: the 自选股 page; F7: the 24-hour rolling news list (news24view).
                Assert.True(loader.ProcessGlobeCmdKey(Keys.F6));
                Assert.IsType<QuoteMainView>(loader.Controls.OfType<QuoteBaseView>().Single());
                Assert.True(loader.ProcessGlobeCmdKey(Keys.F7));
                Assert.IsType<QuoteNewsView>(loader.Controls.OfType<QuoteBaseView>().Single());
                Assert.NotEmpty(WaitFor(() => Dc.GetNews24HOrgData(), n => n != null && n.Count > 0));
                Assert.True(loader.ProcessGlobeCmdKey(Keys.Back));
                Assert.True(loader.ProcessGlobeCmdKey(Keys.Back));
                Assert.Same(view, loader.Controls.OfType<QuoteBaseView>().Single());

                // A view the loader does not know leaves the page shown, and keys still reach it.
                loader.GotoPage("EM://quoteloader?view=nosuchview", true);
                Assert.Same(view, loader.Controls.OfType<QuoteBaseView>().Single());
                Assert.True(loader.ProcessGlobeCmdKey(Keys.F4));
                loader.OnLoadOut(loader, EventArgs.Empty);
            }
            }
            finally
            {
                global::CyriTo.ServiceHelper.Register<global::CyriTo.IApp>(before);
            }
        }

        private static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                System.Reflection.FieldInfo fi = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (fi != null)
                    return fi.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        private static System.Collections.Generic.IEnumerable<Control> Controls(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control inner in Controls(child))
                    yield return inner;
            }
        }

        private static int RowCount(object grid)
        {
            // (the grid holds no code list before its first answer)
            try { return ((global::SolveZa.ReportForm.ReportFormContainer)grid).GetCodes().Count; }
            catch (ArgumentNullException) { return 0; }
        }

        [Fact]
        public void MainPages_HomeDashboard_MarketList_Ranking_AndTheCustomerMonitors()
        {
            RunBody("MainPages");
        }

        public static bool MainPages()
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            string root = Bin + System.IO.Path.DirectorySeparatorChar;
            global::CyriTo.ServiceHelper.Register<global::LanraVel.IPathHelper>(new global::LanraVel.PathHelper { AppDir = root });
            PathUtilities.RootPath = root;
            // no data host answers here (the report view's block tree asks it twice), so a short wait
            global::CyriTo.ServiceHelper.Register<global::CyriTo.IBlockService>(new global::TorroVan.Service.BlockService { Timeout = 1000 });
            // A user of its own whose 自选股 holds the bank and the estate company.
            global::CyriTo.Authentication.UserID = "alnora_" + Guid.NewGuid().ToString("N");
            string user = global::CyriTo.Authentication.UserInfoDir;
            string blocks = System.IO.Path.Combine(root, "user", "login", global::CyriTo.Authentication.UserID, "CustomBlock");
            System.IO.Directory.CreateDirectory(blocks);
            System.IO.File.WriteAllText(System.IO.Path.Combine(blocks, "UserBlocks.dat"), "0.U$我的自选股$-100.U$0$$AStock$0$1}");
            System.IO.File.WriteAllText(System.IO.Path.Combine(blocks, "0.U"), "600901.SH$示例银行}000901.SZ$模拟地产}");
            try
            {
                using (QuoteServerFixture f = new QuoteServerFixture())
                {
                    Assert.NotNull(f.Ask<ResStockDictDataPacket>(new ReqStockDictDataPacket()));
                    OpenMainPages(user);
                }
            }
            finally
            {
                System.IO.Directory.Delete(user, true);
                System.IO.Directory.Delete(System.IO.Path.GetDirectoryName(blocks), true);
            }
            return true;
        }

        private static void OpenMainPages(string user)
        {
            QuoteViewLoader loader = new QuoteViewLoader { Dock = DockStyle.Fill };
            global::CyriTo.ServiceHelper.Register<global::CyriTo.IApp>((global::CyriTo.IApp)new ShellApp(loader).GetTransparentProxy());
            using (Form form = new Form { Size = new Size(1200, 800) })
            {
                form.Controls.Add(loader);
                form.Show();
                // The shell's home page: the market main view with the dashboard, whose SZ index cell asks for its minutes.
                loader.GotoPage("EM://quoteloader?view=quotemainview&container=qm_defaultview", true);
                QuoteBaseView mainView = loader.Controls.OfType<QuoteBaseView>().Single();
                global::SolveZa.QuoteMain.CtrlQuoteMain main = mainView.Controls.OfType<global::SolveZa.QuoteMain.CtrlQuoteMain>().Single();
                object home = Field(main, "_CurrentContainer");
                Assert.Equal("QM_DefaultView", home.GetType().Name);
                Assert.Equal("StockFullViewContainer", Field(home, "_CurrentContainer").GetType().Name);
                int szIndex = DetailData.EmCodeToUnicode["399001.SZ"];
                Assert.True(WaitFor(() => Dc.GetLastTrendPoint(szIndex), p => p > 0) > 0);
                // Its SH index cell asks for 上证指数 by its fixed internal code, which the stand-in's 000001.SH carries.
                Assert.True(WaitFor(() => Dc.GetLastTrendPoint(DetailData.EmCodeToUnicode["000001.SH"]), p => p > 0) > 0);

                // 沪深行情 lists the block's ten shares; an unknown page name keeps it.
                loader.GotoPage("EM://quoteloader?view=quotemainview&container=qm_shsz&blockid=001004&reporttype=marketQuotation", true);
                object shsz = Field(main, "_CurrentContainer");
                Assert.Equal("QM_SHSZ", shsz.GetType().Name);
                Assert.Equal(10, WaitFor(() => RowCount(Field(shsz, "_CurrentContainer")), n => n == 10));
                loader.GotoPage("EM://quoteloader?view=quotemainview&container=qm_nosuch", true);
                Assert.Same(shsz, Field(main, "_CurrentContainer"));

                // 综合排名: the nine rankings of 沪深A股; leaving the main view saved the user's column layouts.
                loader.GotoPage("EM://quoteloader?view=quotereportzhview", true);
                Assert.IsType<QuoteReportZHView>(loader.Controls.OfType<QuoteBaseView>().Single());
                Assert.NotNull(WaitFor(() => Dc.GetRankOrgData("001004"), r => r != null));
                Assert.True(System.IO.File.Exists(System.IO.Path.Combine(user, "Report", "CustomerReportConfig.xml")));

                // The report view: the block tree beside the report of the chosen block (沪深A股).
                loader.GotoPage("EM://quoteloader?view=quotereportformview_v2&sectorid=001004&reporttype=marketQuotation", true);
                QuoteReportsView_V2 reports = loader.Controls.OfType<QuoteReportsView_V2>().Single();
                Assert.Single(Controls(reports).OfType<global::TorroVan.BlockTreeList.BlockTreeList>());
                global::SolveZa.ReportForm.CtrlReportForm_V2 form2 = Controls(reports).OfType<global::SolveZa.ReportForm.CtrlReportForm_V2>().Single();
                Assert.Equal(10, WaitFor(() => RowCount(Field(form2, "_CurrentReportFormContainer")), n => n == 10));
                // The old report view (报价表) by its name: its 行情报价 is CtrlReportForm with the block's ten shares.
                loader.GotoPage("EM://quoteloader?view=quotereportformview&sectorid=001004&reporttype=marketQuotation", true);
                QuoteReportsView oldReports = loader.Controls.OfType<QuoteReportsView>().Single();
                global::SolveZa.ReportForm.CtrlReportForm form1 = Controls(oldReports).OfType<global::SolveZa.ReportForm.CtrlReportForm>().Single();
                Assert.Equal(10, WaitFor(() => RowCount(Field(form1, "_CurrentReportFormContainer")), n => n == 10));

                // 自选股: the watch-list page's 同步自选股 opens 终端设置 on its 自选股同步 page.
                loader.GotoPage("EM://quoteloader?view=quotemainview&container=qm_custholdstock&blockid=0.U&reporttype=marketQuotation", true);
                object cust = Field(main, "_CurrentContainer");
                int sync = ((System.Collections.Generic.List<global::DalsaVexDataIO.TabData>)Field(cust, "_HButtonData")).FindIndex(b => b.Id == "syncCustBlock");
                string page = null;
                Timer close = new Timer { Interval = 50 };
                close.Tick += delegate
                {
                    global::CyriTo.TerminalSettingForm setting = Application.OpenForms.OfType<global::CyriTo.TerminalSettingForm>().FirstOrDefault();
                    if (setting != null) { close.Stop(); page = setting.SelectedPage; setting.Close(); }
                };
                close.Start();
                cust.GetType().GetMethod("_HButtonContainer_ButtonClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cust, new object[] { new global::SolveZa.CommonControls.HButtonItemContainer { Index = sync }, null });
                close.Dispose();
                Assert.Equal("UserDataSync", page);

                // The customer-holding monitors list the user's 自选股.
                loader.GotoPage("EM://quoteloader?view=quotecustholdstockmonitorview", true);
                CtrlCommon monitor = loader.Controls.OfType<QuoteCustHoldStockMonitorView>().Single().Controls.OfType<CtrlCommon>().Single();
                Assert.Equal(2, WaitFor(() => RowCount(Field(monitor, "_ReportContainer")), n => n == 2));
                // 从自选股删除 takes the row out of the open list at once.
                Assert.True(Dc.DeleteUserSecurity("0.U", DetailData.EmCodeToUnicode["600901.SH"]));
                Assert.Equal(1, WaitFor(() => RowCount(Field(monitor, "_ReportContainer")), n => n == 1));
                loader.GotoPage("EM://quoteloader?view=quotecustholdstockmonitorview2", true);
                CtrlCommon monitor2 = loader.Controls.OfType<QuoteCustHoldStockMonitorView2>().Single().Controls.OfType<CtrlCommon>().Single();
                Assert.Equal(1, WaitFor(() => RowCount(Field(monitor2, "_ReportContainer")), n => n == 1));
                // 加入自选股 shows it there at once too.
                Assert.True(Dc.AddUserSecurity("0.U", DetailData.EmCodeToUnicode["600901.SH"]));
                Assert.Equal(2, WaitFor(() => RowCount(Field(monitor2, "_ReportContainer")), n => n == 2));

                // The bank's news list: its news, notices and reports.
                loader.GotoPage("EM://quoteloader?view=newslistview&code=101&infotype=CompanyNews|LatestNotice|CompanyReport", true);
                CtrlNewsListView news = loader.Controls.OfType<QuoteNewsListView>().Single().Controls.OfType<CtrlNewsListView>().Single();
                object newsList = Field(news, "_NewsListMoreViewContainer");
                int bankNews = WaitFor(() => (int)Field(newsList, "_NewsCount"), n => n > 0);
                Assert.True(bankNews > 0);
                Assert.True(loader.ProcessGlobeCmdKey(Keys.Back));
                // The menu's plain 资讯 entry: the rolling news of 沪深A股's shares, more than the bank's alone.
                System.Xml.XmlDocument menu = new System.Xml.XmlDocument();
                menu.Load(System.IO.Path.Combine(Bin, "stubdata", "menu.xml"));
                loader.GotoPage(((System.Xml.XmlElement)menu.SelectSingleNode("//Item[@title='资讯' and @url]")).GetAttribute("url"), true);
                newsList = Field(loader.Controls.OfType<QuoteNewsListView>().Single().Controls.OfType<CtrlNewsListView>().Single(), "_NewsListMoreViewContainer");
                Assert.True(WaitFor(() => (int)Field(newsList, "_NewsCount"), n => n > bankNews) > bankNews);
                Assert.True(loader.ProcessGlobeCmdKey(Keys.Back));

                // Backspace goes back to the first monitor.
                Assert.True(loader.ProcessGlobeCmdKey(Keys.Back));
                Assert.IsType<QuoteCustHoldStockMonitorView>(loader.Controls.OfType<QuoteBaseView>().Single());
                loader.OnLoadOut(loader, EventArgs.Empty);
            }
        }

        [Fact]
        public void BlockMonitor_DownOnTheClickedBoardList_LoadsTheNextBoardsMembersOnRelease()
        {
            RunBody("BlockMonitorKeys");
        }

        public static bool BlockMonitorKeys()
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            string root = Bin + System.IO.Path.DirectorySeparatorChar;
            global::CyriTo.ServiceHelper.Register<global::LanraVel.IPathHelper>(new global::LanraVel.PathHelper { AppDir = root });
            PathUtilities.RootPath = root;
            global::CyriTo.ServiceHelper.Register<global::CyriTo.IBlockService>(new global::TorroVan.Service.BlockService { Timeout = 1000 });
            using (QuoteServerFixture f = new QuoteServerFixture())
            using (Form form = new Form { Size = new Size(1200, 800) })
            {
                Assert.NotNull(f.Ask<ResStockDictDataPacket>(new ReqStockDictDataPacket()));
                QuoteViewLoader loader = new QuoteViewLoader { Dock = DockStyle.Fill };
                global::CyriTo.ServiceHelper.Register<global::CyriTo.IApp>((global::CyriTo.IApp)new ShellApp(loader).GetTransparentProxy());
                form.Controls.Add(loader);
                form.Show();
                loader.GotoPage("EM://quoteloader?view=quotemainview&container=qm_blockmonitor&blockid=allBlock&reporttype=marketQuotation", true);
                CtrlCommon main = loader.Controls.OfType<QuoteBaseView>().Single().Controls.OfType<CtrlCommon>().Single();
                object page = Field(Field(main, "_CurrentContainer"), "_CurrentContainer");
                var boards = (global::SolveZa.ReportForm.ReportFormContainer)Field(page, "_IndexMarketQuote");
                var members = (global::SolveZa.ReportForm.ReportFormContainer)Field(page, "_ElementMarketQuote");
                int steel = DetailData.EmCodeToUnicode["016002.BK"];
                // (the nine boards in their order once all have their prices)
                WaitFor(() => RowCount(boards) == 9 && boards.GetCodes().All(c => DllImportHelper.GetFieldDataSingle(c, FieldIndex.Now) > 0), done => done);
                int row = boards.GetCodes().IndexOf(steel);
                // A click on 钢铁's row (as the page's control gets it) loads its member, 样本钢铁.
                var grid = (global::SolveZa.ReportForm.ReportGrid)Field(boards, "_Grid");
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, boards.Left + 30, grid.GridLocation.Y + grid.ColumnHeight + grid.RowHeight * row + grid.RowHeight / 2, 0);
                foreach (string name in new[] { "OnMouseDown", "OnMouseUp" })
                    typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { click });
                Assert.Equal(steel, boards.SelectedCode);
                Func<string[]> shown = () => RowCount(members) == 0 ? new string[0] : members.GetCodes().Select(c => DetailData.EmCodeToUnicode.Single(kv => kv.Value == c).Key).ToArray();
                Assert.Equal(new[] { "600902.SH" }, WaitFor(shown, m => m.Length > 0));
                // Down, as the shell hands a press to the module, moves the board list; its release loads the next board's members.
                Assert.True(loader.ProcessGlobeCmdKey(Keys.Down));
                int next = boards.SelectedCode;
                Assert.NotEqual(steel, next);
                typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(loader, new object[] { new KeyEventArgs(Keys.Down) });
                string block = Dc.GetEmIndexPublishCode(next);
                Assert.Equal(block, members.SectorID);
                Assert.Equal(f.Data.FindBlock(block).EmCodes.OrderBy(c => c), WaitFor(shown, m => !m.Contains("600902.SH")).OrderBy(c => c));
                loader.OnLoadOut(loader, EventArgs.Empty);
            }
            return true;
        }

        [Fact]
        public void CustHoldStock_DownAfterAClickOnTheList_LoadsTheKLineOnlyOnRelease()
        {
            RunBody("CustHoldStockKeys");
        }

        public static bool CustHoldStockKeys()
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            string root = Bin + System.IO.Path.DirectorySeparatorChar;
            global::CyriTo.ServiceHelper.Register<global::LanraVel.IPathHelper>(new global::LanraVel.PathHelper { AppDir = root });
            PathUtilities.RootPath = root;
            global::CyriTo.ServiceHelper.Register<global::CyriTo.IBlockService>(new global::TorroVan.Service.BlockService { Timeout = 1000 });
            // A user of its own whose 自选股 holds three shares (shown in the user's order).
            global::CyriTo.Authentication.UserID = "alnora_" + Guid.NewGuid().ToString("N");
            string user = global::CyriTo.Authentication.UserInfoDir;
            string blocks = System.IO.Path.Combine(root, "user", "login", global::CyriTo.Authentication.UserID, "CustomBlock");
            System.IO.Directory.CreateDirectory(blocks);
            System.IO.File.WriteAllText(System.IO.Path.Combine(blocks, "UserBlocks.dat"), "0.U$我的自选股$-100.U$0$$AStock$0$1}");
            System.IO.File.WriteAllText(System.IO.Path.Combine(blocks, "0.U"), "600901.SH$示例银行}000901.SZ$模拟地产}600902.SH$样本钢铁}");
            try
            {
                using (QuoteServerFixture f = new QuoteServerFixture())
                using (Form form = new Form { Size = new Size(1200, 800) })
                {
                    Assert.NotNull(f.Ask<ResStockDictDataPacket>(new ReqStockDictDataPacket()));
                    QuoteViewLoader loader = new QuoteViewLoader { Dock = DockStyle.Fill };
                    global::CyriTo.ServiceHelper.Register<global::CyriTo.IApp>((global::CyriTo.IApp)new ShellApp(loader).GetTransparentProxy());
                    form.Controls.Add(loader);
                    form.Show();
                    loader.GotoPage("EM://quoteloader?view=quotemainview&container=qm_custholdstock&blockid=0.U&reporttype=marketQuotation", true);
                    CtrlCommon main = loader.Controls.OfType<QuoteBaseView>().Single().Controls.OfType<CtrlCommon>().Single();
                    object page = Field(Field(main, "_CurrentContainer"), "_CurrentContainer");
                    var list = (global::SolveZa.ReportForm.ReportFormContainer)Field(page, "_ReportContainer");
                    var kline = ((global::SolveZa.KlineTinyComponent.TinyKlineContainerConstructor)Field(page, "kLineStockContainer")).CurrentKlineContainer;
                    WaitFor(() => RowCount(list), n => n == 3);
                    // A click on the first row (the list hands the focus back to itself on the release).
                    var grid = (global::SolveZa.ReportForm.ReportGrid)Field(list, "_Grid");
                    MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, list.Left + 30, grid.GridLocation.Y + grid.ColumnHeight + grid.RowHeight / 2, 0);
                    foreach (string name in new[] { "OnMouseDown", "OnMouseUp" })
                        typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { click });
                    Assert.Equal(Bank, list.SelectedCode);
                    // Down moves the list and the K-line's code without a request; its release requests the K-line.
                    Assert.True(loader.ProcessGlobeCmdKey(Keys.Down));
                    Assert.NotEqual(Bank, kline.Code);
                    Assert.Equal(list.SelectedCode, kline.Code);
                    DateTime second = DateTime.Now.AddSeconds(1);
                    WaitFor(() => DateTime.Now, t => t > second);
                    Assert.Equal(0, kline.KDataCount);
                    typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(loader, new object[] { new KeyEventArgs(Keys.Down) });
                    Assert.True(WaitFor(() => kline.KDataCount, n => n > 0) > 0);
                    loader.OnLoadOut(loader, EventArgs.Empty);
                }
            }
            finally
            {
                System.IO.Directory.Delete(user, true);
                System.IO.Directory.Delete(System.IO.Path.GetDirectoryName(blocks), true);
            }
            return true;
        }

        [Fact]
        public void HomePage_FitsTheShellsTab_AlsoWhenShownAgain()
        {
            RunBody("HomePageInTab");
        }

        public static bool HomePageInTab()
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            // The home page reads its navigation config from the test folder.
            global::CyriTo.ServiceHelper.Register<global::LanraVel.IPathHelper>(new global::LanraVel.PathHelper { AppDir = Bin + System.IO.Path.DirectorySeparatorChar });
            PathUtilities.RootPath = Bin + System.IO.Path.DirectorySeparatorChar;
            using (QuoteServerFixture f = new QuoteServerFixture())
            {
                QuoteViewLoader loader = new QuoteViewLoader { Dock = DockStyle.Fill };
                global::CyriTo.ServiceHelper.Register<global::CyriTo.IApp>((global::CyriTo.IApp)new ShellApp(loader).GetTransparentProxy());
                // The loader on a page of the shell's tab control (宋体 9pt), in the page's size in the main window after sign-in,
                // 1016x616 (the fonts' factor, 7/8 x 14/15, takes its view's 1014x614 there and back without rounding).
                using (Form form = new Form { Size = new Size(1026, 669) })
                {
                    global::CyriTo.EMTabControl tabs = new global::CyriTo.EMTabControl { Dock = DockStyle.Fill };
                    global::CyriTo.EMTabPage page = new global::CyriTo.EMTabPage("行情首页");
                    page.Controls.Add(loader);
                    tabs.TabPages.Add(page);
                    tabs.SelectedTabPage = page;
                    form.Controls.Add(tabs);
                    form.Show();
                    // The view is the loader's size less 2 and the home page's content fills it: shown first, and shown again
                    // by Backspace after the news page (it lost the tab's font while it was out, and shrank).
                    Func<QuoteBaseView> fits = () =>
                    {
                        QuoteBaseView view = loader.Controls.OfType<QuoteBaseView>().Single();
                        Assert.Equal(new Size(loader.Width - 2, loader.Height - 2), view.Size);
                        return view;
                    };
                    loader.GotoPage("EM://quoteloader?view=quotemainview&container=qm_defaultview", true);
                    QuoteBaseView home = fits();
                    Assert.Equal(new Size(1016, 616), loader.Size);
                    Assert.Equal(home.ClientSize, home.Controls[0].Size);
                    loader.GotoPage("EM://quoteloader?view=news24view", true);
                    Assert.IsType<QuoteNewsView>(fits());
                    Assert.True(loader.ProcessGlobeCmdKey(Keys.Back));
                    Assert.Same(home, fits());
                    Assert.Equal(home.ClientSize, home.Controls[0].Size);
                    loader.OnLoadOut(loader, EventArgs.Empty);
                }
            }
            return true;
        }

        private static DalsaVexDataCore.DataCenterCore Dc
        {
            get { return DalsaVexDataCore.DataCenterCore.CreateInstance(); }
        }
    }
}
