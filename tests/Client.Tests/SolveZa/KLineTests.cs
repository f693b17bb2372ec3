using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DalsaVexInd;
using LorreNor;
using SolveZa.KLineComponent;
using Xunit;
using Client.Tests.QuoteServer;
using QS = QuoteServer;

namespace Client.Tests.SolveZa
{
    /// <summary>The K-line screen of 600901.SH fed by the quote-server stand-in.</summary>
    [Collection("WinForms")]
    public class KLineTests : IClassFixture<QuoteServerFixture>
    {
        private const int Bank = 101;
        private readonly QuoteServerFixture f;

        public KLineTests(QuoteServerFixture fixture)
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            f = fixture;
            if (!DetailData.EmCodeToUnicode.ContainsKey("600901.SH"))
                Assert.NotNull(f.Ask<ResStockDictDataPacket>(new ReqStockDictDataPacket()));
        }

        [Fact]
        public void DayKLine_DrawsBarsAndComputesMovingAverages()
        {
            Assert.NotNull(f.Ask<ResHisKLineOrgDataPacket>(new ReqHisKLineOrgDataPacket { Code = Bank, Cycle = KLineCycle.CycleDay, ApplySize = 200 }));
            using (Panel host = new Panel())
            using (Bitmap bmp = new Bitmap(800, 600))
            {
                // Set up as the stock page (CtrlQuoteStock) sets up its K-line tab.
                KlineContainerConstructor screen = new KlineContainerConstructor(2)
                {
                    ParentControl = host, HasTopReRec = true, HasHTabFlag = true, HasCoordinateY = true, HasCoordinateX = true,
                    HasTitle = true, HasAction = true, HasNoticeFlag = true, HasDataTitle = true
                };
                screen.SetMarket(DllImportHelper.GetMarketType(Bank));
                screen.SetCode(Bank, false);
                screen.Active = true;
                screen.ClientRectangle = new Rectangle(0, 0, 800, 600);
                KLineContainer k = screen.CurrentKlineContainer;
                k.GetAndDealKData();
                using (Graphics g = Graphics.FromImage(bmp))
                    screen.DrawBackground(g);

                Assert.True(k.KData.Count > 0 && k.CurrentNumber > 0);
                // The main chart's MA lines come from the formula engine: MA1 is the 5-bar mean of the closes.
                Indicator ma = k.ChartMain.Data.Single(i => i.IndicatorName == "MA");
                Assert.Equal(4, ma.QuoteData.Count);
                int last = k.KData.Count - 1;
                float mean = k.KData.Skip(last - 4).Take(5).Average(b => b.Close);
                Assert.Equal(mean, ma.QuoteData[0].QuoteDataList[last], 2);
                // A mean over fewer bars than its period has no value: MA's title shows NaN as ----, the VOL title skips
                // only infinite points (NaN printed its MAVOL1/MAVOL2 as -9223372036854775808).
                Assert.True(float.IsNaN(ma.QuoteData[0].QuoteDataList[0]));
                Indicator vol = k.ShowChartList.SelectMany(c => c.Data).First(i => i.IndicatorName == "VOL");
                Assert.True(float.IsInfinity(vol.QuoteData[2].QuoteDataList[0]));
                Assert.False(float.IsInfinity(vol.QuoteData[2].QuoteDataList[last]));
                // VOL's averages are drawn in hands, at the bars' scale, inside the VOL pane.
                Rectangle va = k.ShowChartList.First(c => c.Data.Contains(vol)).DataArea;
                int avg = vol.QuoteData[1].QuoteColor.ToArgb();
                Assert.Contains(avg, Enumerable.Range(va.Top + 20, va.Height - 20).Select(y => bmp.GetPixel(va.Left + va.Width / 2, y).ToArgb()));
                // Rising bars are drawn in the rise colour inside the main chart.
                Rectangle main = k.ChartMain.DataArea;
                Color up = ColorThemeManager.CurrentColorTheme.ColorUp;
                bool drawn = false;
                for (int x = main.Left; x < main.Right && !drawn; x++)
                    for (int y = main.Top; y < main.Bottom && !drawn; y++)
                        drawn = bmp.GetPixel(x, y).ToArgb() == up.ToArgb();
                Assert.True(drawn);

                // 周 (CycleWeek, as the trend page's cycle row sends it) is a long cycle: one history request, no minute request.
                k.KLineCycle = KLineCycle.CycleWeek;
                Assert.Equal(KLineCycle.CycleWeek, ((ReqHisKLineOrgDataPacket)k.ChartMain.AddRequestPacket().Single()).Cycle);
                // 周 VOL(5,10): MAVOL1 starts at its first value on the 5th week, MAVOL2 on the 10th; the weeks before (no value)
                // draw nothing, no line up from the pane's floor (their infinite mark, cast to long and times 10000, came out 0).
                Assert.NotNull(f.Ask<ResHisKLineOrgDataPacket>(new ReqHisKLineOrgDataPacket { Code = Bank, Cycle = KLineCycle.CycleWeek, ApplySize = 200 }));
                k.GetAndDealKData();
                using (Graphics g = Graphics.FromImage(bmp))
                    screen.DrawBackground(g);
                vol = k.ShowChartList.SelectMany(c => c.Data).First(i => i.IndicatorName == "VOL");
                va = k.ShowChartList.First(c => c.Data.Contains(vol)).DataArea;
                Assert.Equal(0, k.CurrentIndex);
                foreach (QuoteDataStru line in vol.QuoteData.Skip(1))
                {
                    int first = line.QuoteDataList.FindIndex(v => !float.IsInfinity(v)), right = (int)(va.Left + (first * 1.5f + 1.25f) * k.BarWidth);
                    Assert.Equal(line.QuoteName == "MAVOL1" ? 4 : 9, first);
                    Assert.DoesNotContain(line.QuoteColor.ToArgb(), Enumerable.Range(va.Left, right - va.Left)
                        .SelectMany(x => Enumerable.Range(va.Top, va.Height).Select(y => bmp.GetPixel(x, y).ToArgb())));
                }
            }
        }

        [Fact]
        public void DoubleClickShowsTheCrosshairBarsData_AndEnterOpensThatDaysHistoryTrend()
        {
            // The shell registers the block service every quote screen subscribes to.
            global::CyriTo.IBlockService before = global::CyriTo.ServiceHelper.GetService<global::CyriTo.IBlockService>();
            global::CyriTo.ServiceHelper.Register<global::CyriTo.IBlockService>(new global::TorroVan.Service.BlockService());
            Assert.NotNull(f.Ask<ResHisKLineOrgDataPacket>(new ReqHisKLineOrgDataPacket { Code = Bank, Cycle = KLineCycle.CycleDay, ApplySize = 200 }));
            using (Form host = new Form { Size = new Size(820, 640) })
            {
                KlineContainerConstructor screen = new KlineContainerConstructor(2) { ParentControl = host };
                screen.SetMarket(DllImportHelper.GetMarketType(Bank));
                screen.SetCode(Bank, false);
                screen.Active = true;
                screen.ClientRectangle = new Rectangle(0, 0, 800, 600);
                KLineContainer k = screen.CurrentKlineContainer;
                k.GetAndDealKData();
                host.Show();
                Rectangle area = k.ChartMain.DataArea;
                // The crosshair lands on the bar under the mouse: the window's first bar at the left edge.
                k.OnMouseDoubleClick(k, new MouseEventArgs(MouseButtons.Left, 2, area.Left + 2, area.Top + 50, 0));
                Assert.True(k.DrawCross);
                Assert.Equal(k.CurrentIndex, k.CurrentKeyIndex);
                KlineLabelForm label = host.OwnedForms.OfType<KlineLabelForm>().Single();
                Assert.True(label.Visible);
                // Enter opens the history trend of the crossed day (the day before the last), asking the server for that date.
                int day = k.KData.Count - 2 - k.CurrentIndex;
                k.OnMouseMove(k, new MouseEventArgs(MouseButtons.None, 0, (int)(area.Left + day * 1.5 * k.BarWidth + 1.75 * k.BarWidth), area.Top + 50, 0));
                Assert.Equal(k.KData.Count - 2, k.CurrentKeyIndex);
                global::SolveZa.Controls.FormHistoryTrend history = k.ShowHistoryTrend();
                int date = global::SolveZa.Service.KlineAndTrendCommonTool.CombineKlineDataDate(k.KData[k.CurrentKeyIndex]);
                Assert.Equal(date, history.CtrlHistoryTrend.HistoryTradeDate);
                // that day's volume in hands (600901 trades about a million hands a day)
                Assert.InRange(history.CtrlHistoryTrend.Volume, 100000, 10000000);
                System.Func<float> first = () =>
                {
                    global::LorreNor.OneDayTrendDataRec t = global::DalsaVexDataCore.DataCenterCore.CreateInstance().GetTrendData(Bank, date);
                    return t == null || t.MintDatas == null || t.MintDatas.Length == 0 ? 0 : t.MintDatas[0].Price;
                };
                System.DateTime end = System.DateTime.Now.AddSeconds(60);
                while (first() <= 0 && System.DateTime.Now < end)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Assert.True(first() > 0);
                history.Close();
                Assert.True(k.OnKeyDown(k, new KeyEventArgs(Keys.Escape)));
                Assert.False(k.DrawCross || label.Visible);
            }
            // later tests' shells run without it (it waits for a block host that is not there)
            global::CyriTo.ServiceHelper.Register<global::CyriTo.IBlockService>(before);
        }

        [Fact]
        public void VolPanesChangePara_ConfirmedAveragesOverTheNewPeriod_ClosedUnconfirmedKeepsTheOld_AndNoDialogIsLeftToTheFinalizer()
        {
            Assert.NotNull(f.Ask<ResHisKLineOrgDataPacket>(new ReqHisKLineOrgDataPacket { Code = Bank, Cycle = KLineCycle.CycleDay, ApplySize = 200 }));
            using (Form host = new Form { Size = new Size(820, 640) })
            {
                KlineContainerConstructor screen = new KlineContainerConstructor(2) { ParentControl = host };
                screen.SetMarket(DllImportHelper.GetMarketType(Bank));
                screen.SetCode(Bank, false);
                screen.Active = true;
                screen.ClientRectangle = new Rectangle(0, 0, 800, 600);
                KLineContainer k = screen.CurrentKlineContainer;
                k.GetAndDealKData();
                host.Show();
                KLineQuoteChartBase pane = k.ShowChartList.First(c => c.Data.Any(i => i.IndicatorName == "VOL"));
                Indicator vol = pane.Data.Single(i => i.IndicatorName == "VOL");
                int cycle = (int)k.IndexCycle, m1 = (int)vol.ParaData[0].uservalue[cycle], last = k.KData.Count - 1;
                // 改参数: M1 set in the dialog, then 确认; the pane disposes the dialog once it is closed
                System.Func<int, FormSetPara> change = value =>
                {
                    FormSetPara dialog = null;
                    Client.Tests.TorroVan.Dialogs.Answer(() => Client.Tests.TorroVan.Dialogs.Call(pane, "ButUpdateParaOnClick", pane, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)), form =>
                    {
                        dialog = (FormSetPara)form;
                        dialog._numericUpDownList[0].Value = value;
                        form.Controls.OfType<Button>().Single(b => b.Text == "确认").PerformClick();
                        return true;
                    });
                    return dialog;
                };
                Assert.True(change(m1 + 1).IsDisposed);
                Assert.Equal(m1 + 1, (int)vol.ParaData[0].uservalue[cycle]);
                // MAVOL1 is now the mean of the last M1 + 1 volumes
                double mean = vol.QuoteData[0].QuoteDataList.Skip(last - m1).Take(m1 + 1).Average(v => (double)v);
                Assert.InRange(vol.QuoteData[1].QuoteDataList[last], mean * 0.9999, mean * 1.0001);
                Assert.True(change(m1).IsDisposed);

                // Closed without 确认, after a live change and after a value the range check refuses: the pane and the
                // library keep M1, and the file is not written.
                string file = System.IO.File.Exists(DllImportHelper.UserFormulaFile) ? System.IO.File.ReadAllText(DllImportHelper.UserFormulaFile) : null;
                System.Func<decimal, bool, List<string>> close = (value, confirm) => Client.Tests.TorroVan.Dialogs.Answer(() => Client.Tests.TorroVan.Dialogs.Call(pane, "ButUpdateParaOnClick", pane, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)), form =>
                {
                    ((FormSetPara)form)._numericUpDownList[0].Value = value;
                    Button ok = form.Controls.OfType<Button>().Single(b => b.Text == "确认");
                    if (confirm) form.BeginInvoke(ok.PerformClick); else form.Close();
                    return true;
                });
                foreach (List<string> texts in new[] { close(m1 + 3, false), close(1000, true) })
                {
                    double before = vol.QuoteData[0].QuoteDataList.Skip(last - m1 + 1).Take(m1).Average(v => (double)v);
                    Assert.Equal(m1, (int)vol.ParaData[0].uservalue[cycle]);
                    Assert.InRange(vol.QuoteData[1].QuoteDataList[last], before * 0.9999, before * 1.0001);
                    Formula saved = new Formula();
                    Assert.True(DllImportHelper.GetDbFormulaByName(1, "VOL", ref saved));
                    Assert.Equal(m1, (int)DllImportHelper.ConvertToArray<FormulaPara>(saved.para, saved.paracount)[0].uservalue[cycle]);
                    Assert.Equal(file, System.IO.File.Exists(DllImportHelper.UserFormulaFile) ? System.IO.File.ReadAllText(DllImportHelper.UserFormulaFile) : null);
                }

                // A dialog nobody disposes is finalized later: Dispose(false) on the finalizer's thread destroys none of its controls.
                using (FormSetPara left = new FormSetPara(pane.Data, k))
                {
                    System.Reflection.MethodInfo dispose = typeof(FormSetPara).GetMethod("Dispose", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(bool) }, null);
                    System.Exception error = null;
                    System.Threading.Thread finalizer = new System.Threading.Thread(() =>
                    {
                        try { dispose.Invoke(left, new object[] { false }); }
                        catch (System.Exception e) { error = e; }
                    });
                    finalizer.Start();
                    finalizer.Join();
                    Assert.Null(error);
                    Assert.False(Client.Tests.TorroVan.Dialogs.Field<ComboBox>(left, "comboBox_Cycle").IsDisposed);
                }
            }
        }

        [Fact]
        public void ChangeParaDialog_SwitchingThePeriodShowsThatPeriodsValues_AndLeavesThemUnchanged()
        {
            Assert.NotNull(f.Ask<ResHisKLineOrgDataPacket>(new ReqHisKLineOrgDataPacket { Code = Bank, Cycle = KLineCycle.CycleDay, ApplySize = 200 }));
            using (Form host = new Form { Size = new Size(820, 640) })
            {
                KlineContainerConstructor screen = new KlineContainerConstructor(2) { ParentControl = host };
                screen.SetMarket(DllImportHelper.GetMarketType(Bank));
                screen.SetCode(Bank, false);
                screen.Active = true;
                screen.ClientRectangle = new Rectangle(0, 0, 800, 600);
                KLineContainer k = screen.CurrentKlineContainer;
                k.GetAndDealKData();
                host.Show();
                KLineQuoteChartBase pane = k.ShowChartList.First(c => c.Data.Any(i => i.IndicatorName == "VOL"));
                Indicator vol = pane.Data.Single(i => i.IndicatorName == "VOL");
                int other = -1;
                double[] before = null, after = null;
                decimal shown = 0;
                // 改参数: M1 and M2 changed for this period, then another period picked in the list, then closed
                Client.Tests.TorroVan.Dialogs.Answer(() => Client.Tests.TorroVan.Dialogs.Call(pane, "ButUpdateParaOnClick", pane, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)), form =>
                {
                    FormSetPara dialog = (FormSetPara)form;
                    ComboBox periods = Client.Tests.TorroVan.Dialogs.Field<ComboBox>(dialog, "comboBox_Cycle");
                    int index = periods.Items.Cast<ItemObject>().ToList().FindIndex(i => i.Value != k.IndexCycle);
                    other = (int)((ItemObject)periods.Items[index]).Value;
                    before = new[] { vol.ParaData[0].uservalue[other], vol.ParaData[1].uservalue[other] };
                    dialog._numericUpDownList[0].Value = (decimal)before[0] + 1;
                    dialog._numericUpDownList[1].Value = (decimal)before[1] + 1;
                    periods.SelectedIndex = index;
                    after = new[] { vol.ParaData[0].uservalue[other], vol.ParaData[1].uservalue[other] };
                    shown = dialog._numericUpDownList[1].Value;
                    form.Close();
                    return true;
                });
                Assert.NotNull(after);
                // the other period keeps its own M1 and M2 (M2 was overwritten by this period's box), and the box shows its M2
                Assert.Equal(before, after);
                Assert.Equal((decimal)before[1], shown);
            }
        }

        [Fact]
        public void RightMoveByMoreBarsThanAreHidden_StopsAtTheNewestBar()
        {
            Assert.NotNull(f.Ask<ResHisKLineOrgDataPacket>(new ReqHisKLineOrgDataPacket { Code = Bank, Cycle = KLineCycle.CycleDay, ApplySize = 200 }));
            using (Panel host = new Panel())
            {
                KlineContainerConstructor screen = new KlineContainerConstructor(2) { ParentControl = host };
                screen.SetMarket(DllImportHelper.GetMarketType(Bank));
                screen.SetCode(Bank, false);
                screen.Active = true;
                screen.ClientRectangle = new Rectangle(0, 0, 800, 600);
                KLineContainer k = screen.CurrentKlineContainer;
                k.GetAndDealKData();
                // one bar back, then the X axis' ">>" button, which moves 3 bars
                k.IndexLeftMoveByOnKeyDown(1);
                Assert.Equal(1, k.CurrentOffset);
                int index = k.CurrentIndex;
                Assert.True(k.ChartMain.SetMouseDownMoveRight(3));
                Assert.Equal(0, k.CurrentOffset);
                Assert.Equal(index + 1, k.CurrentIndex);
            }
        }

        [Fact]
        public void UpKeyZoomsIn_AndALineFromTheRightMenusToolBoxIsSavedToDrawToolCfg()
        {
            Assert.NotNull(f.Ask<ResHisKLineOrgDataPacket>(new ReqHisKLineOrgDataPacket { Code = Bank, Cycle = KLineCycle.CycleDay, ApplySize = 200 }));
            using (Panel host = new Panel())
            {
                KlineContainerConstructor screen = new KlineContainerConstructor(2) { ParentControl = host };
                screen.SetMarket(DllImportHelper.GetMarketType(Bank));
                screen.SetCode(Bank, false);
                screen.Active = true;
                screen.ClientRectangle = new Rectangle(0, 0, 800, 600);
                KLineContainer k = screen.CurrentKlineContainer;
                k.GetAndDealKData();
                int shown = k.CurrentNumber;
                Assert.True(k.OnKeyDown(k, new KeyEventArgs(Keys.Up)));
                Assert.True(k.CurrentNumber < shown);

                k.ShowDrawToolsBox();
                // the tool box is a window of its own: closed with the screen's host
                using Form box = Application.OpenForms.OfType<global::SolveZa.KLineDrawTools.DrawToolsBoxForm>().Single();
                k.ChartMain.GList.ActiveTool = global::SolveZa.KLineDrawTools.ToolType.TrendLine;
                Rectangle area = k.ChartMain.DataArea;
                k.OnMouseDown(k, new MouseEventArgs(MouseButtons.Left, 1, area.Left + 100, area.Top + 100, 0));
                k.OnMouseMove(k, new MouseEventArgs(MouseButtons.Left, 0, area.Left + 300, area.Top + 50, 0));
                k.OnMouseUp(k, new MouseEventArgs(MouseButtons.Left, 1, area.Left + 300, area.Top + 50, 0));
                List<global::SolveZa.KLineDrawTools.LineShape> shapes;
                Assert.True(global::SolveZa.KLineDrawTools.DrawToolCfg.TryGetLineShapes(Bank, KLineCycle.CycleDay, out shapes));
                Assert.Contains(shapes, l => l.LineShapeType == global::SolveZa.KLineDrawTools.ToolType.TrendLine);
            }
        }

        [Fact]
        public void FiveMinuteKLineShownAgain_HoldsTheBarsFormedWhileItsPageWasHidden()
        {
            const int Electronics = 106;
            QS.Security s = f.Data.Find(Electronics);
            using (Form form = new Form { ClientSize = new Size(800, 600) })
            using (Host host = ReportGridTests.NewHost())
            {
                form.Controls.Add(host);
                form.Show();
                // Set up as the stock page sets up its K-line tab, in 5分钟.
                KlineContainerConstructor screen = new KlineContainerConstructor(2) { ParentControl = host };
                screen.SetMarket(DllImportHelper.GetMarketType(Electronics));
                screen.SetCode(Electronics, false);
                screen.ClientRectangle = new Rectangle(0, 0, 800, 600);
                host.Add(screen);
                KLineContainer k = screen.CurrentKlineContainer;
                k.KLineCycle = KLineCycle.CycleMint5;
                // the bars' times the stand-in holds up to its clock, and those the K-line holds
                System.Func<List<long>> served = () => f.Server.Market.KLine(s, QS.Cycle.CycleMint5).Select(b => (long)b.Date * 10000 + b.Time).ToList();
                System.Func<List<long>> shown = () => k.KData.Select(b => (long)(b.Year * 10000 + b.Month * 100 + b.Day) * 10000 + b.Hour * 100 + b.Minute).ToList();
                host.Active = true;
                Assert.True(ReportGridTests.Pump(() => shown().SequenceEqual(served())));
                // The page is left (its subscription cancelled before the clock runs on a quarter of an hour), then shown again.
                host.Active = false;
                Assert.NotNull(f.Ask<ResHeartOrgDataPacket>(new ReqHeartOrgDataPacket()));
                for (int i = 0; i < 15; i++)
                    f.Server.Tick();
                host.Active = true;
                Assert.True(ReportGridTests.Pump(() => shown().SequenceEqual(served())), string.Join(" ", shown().Skip(shown().Count - 4)));
                ReportGridTests.Close(host);
            }
        }

        [Fact]
        public void AddIndicatorMacd_OpensAPaneOfItsOwn_AClickedPanesChangeAndXActOnIt_AndMaOverlaysTheMainChart()
        {
            Assert.NotNull(f.Ask<ResHisKLineOrgDataPacket>(new ReqHisKLineOrgDataPacket { Code = Bank, Cycle = KLineCycle.CycleDay, ApplySize = 200 }));
            using (Form host = new Form { Size = new Size(820, 640) })
            {
                KlineContainerConstructor screen = new KlineContainerConstructor(2)
                {
                    ParentControl = host, HasTopReRec = true, HasHTabFlag = true, HasCoordinateY = true, HasCoordinateX = true,
                    HasTitle = true, HasAction = true, HasNoticeFlag = true, HasDataTitle = true
                };
                screen.SetMarket(DllImportHelper.GetMarketType(Bank));
                screen.SetCode(Bank, false);
                screen.Active = true;
                screen.ClientRectangle = new Rectangle(0, 0, 800, 600);
                KLineContainer k = screen.CurrentKlineContainer;
                k.GetAndDealKData();
                host.Show();
                // a click on a pane's title-bar button (drawn first, which places the buttons), answering the formula list if it opens
                System.Action<KLineQuoteChartBase, string, string> click = (pane, button, formula) =>
                {
                    using (Bitmap bmp = new Bitmap(800, 600))
                    using (Graphics g = Graphics.FromImage(bmp))
                        screen.DrawBackground(g);
                    Rectangle r = pane.ChartButtonContainer.RightButtonList.Single(b => b.ButtonName == button).PositionRect;
                    global::Client.Tests.TorroVan.Dialogs.Answer(() => k.OnMouseClick(k, new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0)), list =>
                    {
                        TreeView all = (TreeView)list.Controls.Find("tvAllFormulas", true).Single();
                        all.SelectedNode = all.Nodes.Cast<TreeNode>().SelectMany(t => t.Nodes.Cast<TreeNode>()).First(n => (string)n.Tag == formula);
                        ((Button)list.Controls.Find("btnOk", true).Single()).PerformClick();
                        return true;
                    });
                };
                int panels = k.HNumPanels, last = k.KData.Count - 1;
                // 加指标 on the VOL pane's title bar, then MACD (副图) in the formula list and 确定
                KLineQuoteChartBase vol = k.ShowChartList.First(c => c.Data.Any(i => i.IndicatorName == "VOL"));
                click(vol, "加指标", "MACD");
                Assert.Equal(panels + 1, k.HNumPanels);
                // the new pane holds MACD; the main chart keeps the candles and MA
                KLineQuoteChartBase pane = k.ShowChartList[panels];
                Indicator macd = pane.Data.Single();
                Assert.Equal("MACD", macd.IndicatorName);
                Assert.Equal(new[] { "KLine", "MA" }, k.ChartMain.Data.Select(i => i.IndicatorName));
                // computed for the shown stock: DIF = EMA(CLOSE,12) - EMA(CLOSE,26), DEA = EMA(DIF,9), from the first bar
                double e12 = k.KData[0].Close, e26 = e12, dea = 0, kk = 50, d = 50;
                foreach (OneKLineDataRec b in k.KData)
                {
                    e12 += (b.Close - e12) * 2 / 13;
                    e26 += (b.Close - e26) * 2 / 27;
                    dea += (e12 - e26 - dea) * 2 / 10;
                }
                Assert.Equal(e12 - e26, macd.QuoteData[0].QuoteDataList[last], 4);
                Assert.Equal(dea, macd.QuoteData[1].QuoteDataList[last], 4);

                // 换指标 on that pane (the click selects it): KDJ in its place, K = SMA(RSV,3,1), J = 3K - 2D (K and D seeded at 50, faded by the last bar)
                click(pane, "换指标", "KDJ");
                Assert.Equal(panels + 1, k.HNumPanels);
                Indicator kdj = k.ShowChartList[panels].Data.Single();
                Assert.Equal("KDJ", kdj.IndicatorName);
                for (int i = 8; i <= last; i++)
                {
                    List<OneKLineDataRec> w = k.KData.GetRange(i - 8, 9);
                    kk += ((k.KData[i].Close - w.Min(b => b.Low)) / (w.Max(b => b.High) - w.Min(b => b.Low)) * 100 - kk) / 3;
                    d += (kk - d) / 3;
                }
                Assert.Equal(kk, kdj.QuoteData[0].QuoteDataList[last], 2);
                Assert.Equal(3 * kk - 2 * d, kdj.QuoteData[2].QuoteDataList[last], 2);
                // 换指标 on VOL → MA (主图叠加): the main chart's MA is the chosen one, VOL stays, no pane opens
                Indicator ma = k.ChartMain.Data.Single(i => i.IndicatorName == "MA");
                click(vol, "换指标", "MA");
                Assert.Equal(panels + 1, k.HNumPanels);
                Assert.Equal("VOL", vol.Data.Single().IndicatorName);
                Assert.Equal(new[] { "KLine", "MA" }, k.ChartMain.Data.Select(i => i.IndicatorName));
                Assert.NotSame(ma, k.ChartMain.Data[1]);
                Assert.Equal(k.KData.Skip(last - 4).Average(b => b.Close), k.ChartMain.Data[1].QuoteData[0].QuoteDataList[last], 2);
                // a click into a pane selects it alone, one into the main chart none
                k.OnMouseClick(k, new MouseEventArgs(MouseButtons.Left, 1, 300, pane.DataArea.Bottom - 5, 0));
                Assert.Same(pane, k.GetSelectedChart());
                k.OnMouseClick(k, new MouseEventArgs(MouseButtons.Left, 1, 300, k.ChartMain.DataArea.Bottom - 5, 0));
                Assert.Null(k.GetSelectedChart());
                // each pane's X removes that pane: VOL's first (KDJ stays with its values), then KDJ's; the main chart stays
                click(vol, "X", null);
                Assert.Equal(new[] { k.ChartMain, pane }, k.Charts.Cast<KLineQuoteChartBase>());
                Assert.Equal(kk, kdj.QuoteData[0].QuoteDataList[last], 2);
                click(pane, "X", null);
                Assert.Equal(new[] { k.ChartMain }, k.Charts.Cast<KLineQuoteChartBase>());
                Assert.Equal(1, k.HNumPanels);
            }
        }

        [Fact]
        public void DayKLine_SubscribesItsLastBar_WhichFollowsTheClock()
        {
            Assert.NotNull(f.Ask<ResHisKLineOrgDataPacket>(new ReqHisKLineOrgDataPacket { Code = Bank, Cycle = KLineCycle.CycleDay, ApplySize = 200 }));
            using (Panel host = new Panel())
            {
                KlineContainerConstructor screen = new KlineContainerConstructor(2) { ParentControl = host };
                screen.SetMarket(DllImportHelper.GetMarketType(Bank));
                screen.SetCode(Bank, false);
                screen.ClientRectangle = new Rectangle(0, 0, 800, 600);
                KLineContainer k = screen.CurrentKlineContainer;
                k.GetAndDealKData();
                OneKLineDataRec before = k.KData[k.KData.Count - 1];
                // subscribed as QuoteControlBase.SubscribeData does; the next minute pushes today's bar
                DataPacket live = k.AddSubscribePacket().Single();
                live.IsPush = true;
                Assert.NotNull(f.Ask<ResHisKLineOrgDataPacket>(false, null, live));
                Assert.NotNull(f.Tick<ResHisKLineOrgDataPacket>(live.MsgId));
                k.GetAndDealKData();
                OneKLineDataRec after = k.KData[k.KData.Count - 1];
                Assert.Equal(before.DateTimeKey, after.DateTimeKey);
                Assert.True(after.Volume > before.Volume);
                live.IsPush = false;
                f.Cm.Request(live);
            }
        }
    }
}
