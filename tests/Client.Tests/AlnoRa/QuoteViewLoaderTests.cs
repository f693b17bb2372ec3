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
                return new ReturnMessage(call.MethodName == "get_SelectedModule" ? module : null, null, 0, call.LogicalCallContext, call);
            }
        }

        private static QuoteControlBase[] Containers(CtrlCommon page)
        {
            object list = typeof(CtrlCommon).GetField("ControlBases", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
            return ((System.Collections.IEnumerable)list).Cast<QuoteControlBase>().ToArray();
        }

        private static T WaitFor<T>(Func<T> get, Func<T, bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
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
            System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("csharp", "-r:Client.Tests.dll -e \"Client.Tests.AlnoRa.QuoteViewLoaderTests.StockPage()\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Bin,
            };
            start.EnvironmentVariables["MONO_PATH"] = Bin;
            using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(start))
            {
                System.Threading.Tasks.Task<string> output = process.StandardOutput.ReadToEndAsync();
                if (!process.WaitForExit(120000))
                    process.Kill();
                Assert.True(output.Result.Trim().EndsWith("true"), output.Result);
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

                // A view the loader does not know leaves the page shown.
                loader.GotoPage("EM://quoteloader?view=nosuchview", true);
                Assert.Same(view, loader.Controls.OfType<QuoteBaseView>().Single());
                loader.OnLoadOut(loader, EventArgs.Empty);
            }
            }
            finally
            {
                global::CyriTo.ServiceHelper.Register<global::CyriTo.IApp>(before);
            }
        }

        private static DalsaVexDataCore.DataCenterCore Dc
        {
            get { return DalsaVexDataCore.DataCenterCore.CreateInstance(); }
        }
    }
}
