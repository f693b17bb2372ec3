using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using DraviNix;
using ExcelHost;
using GalraNix.Entity;
using GalraNix.Manager;
using IxtaLio;
using IxtaLio.Entity;
using LanraVel;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Xunit;
using QS = QuoteServer;

namespace Client.Tests.ExcelHost
{
    public class ExcelHostTests
    {
        static HostSession Open(string rows)
        {
            string file = Path.Combine(TestFiles.NewDir(), "ComRegistry.xml");
            File.WriteAllText(file, "<Registry>" + rows + "</Registry>");
            var session = new HostSession(new ComRegistry(file), "14.0");
            session.Start(null, new List<string>());
            return session;
        }

        /// <summary>The host loads the add-in TalvaTix.Connect (Excel 14, so the ribbon path runs) and shows its ribbon's buttons.</summary>
        [Fact]
        public void Job1_HostLoadsTheAddInAndShowsItsRibbon()
        {
            HostSession session = Open("<Class progId=\"TalvaTix.Connect\" assembly=\"TalvaTix\" />");
            try
            {
                HostSession.LoadedAddIn addIn = session.Load("TalvaTix.Connect");
                Assert.Same(addIn, Assert.Single(session.AddIns));
                Assert.Contains("btnHQWizard", addIn.Ribbon.ControlIds);
                Assert.Contains("btnStockSpecialStatistics", addIn.Ribbon.ControlIds);
            }
            finally
            {
                session.Shutdown();
                session.Window.Close();
            }
        }

        /// <summary>
        /// Signed in, a ribbon click runs the add-in's command on the in-memory workbook: 插入日期's dialog, confirmed,
        /// writes the data stand-in's trading days down from the active cell. The add-in runs a click only once it has
        /// recorded a control, so the very first click records it and writes nothing.
        /// </summary>
        [Fact]
        public void Job2_RibbonClickRunsTheCommandOnTheWorkbook()
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            LoginStatues state = UserManager.UserState;
            UserManager.UserState = LoginStatues.AlreadyLogined;
            global::TalvaTix.Connect.currentRibbonCtrl = null;
            HostSession session = Open("<Class progId=\"TalvaTix.Connect\" assembly=\"TalvaTix\" />");
            var confirm = new System.Windows.Forms.Timer { Interval = 100 };
            confirm.Tick += delegate
            {
                var dialog = System.Windows.Forms.Application.OpenForms.OfType<global::RenreLin.UI.Forms.InsertCodeDate>().FirstOrDefault();
                if (dialog == null) return;
                confirm.Stop();
                ((System.Windows.Forms.Button)dialog.Controls.Find("sbSubmit", true)[0]).PerformClick();
            };
            try
            {
                session.Load("TalvaTix.Connect");
                Worksheet sheet = (Worksheet)session.App.ActiveWorkbook.ActiveSheet;
                sheet.get_Range("B2", Type.Missing).Select();
                Assert.True(session.Click("btnInsertDate"));
                Assert.Null(sheet.get_Range("B2", Type.Missing).Value2);
                confirm.Start();
                Assert.True(session.Click("btnInsertDate"));
                Assert.Equal(new DateTime(2024, 1, 2).ToOADate(), (double)sheet.get_Range("B2", Type.Missing).Value2);
                Assert.Equal(new DateTime(2024, 1, 9).ToOADate(), (double)sheet.get_Range("B7", Type.Missing).Value2);
                Assert.Null(sheet.get_Range("B8", Type.Missing).Value2);
            }
            finally
            {
                confirm.Dispose();
                session.Shutdown();
                session.Window.Close();
                UserManager.UserState = state;
            }
        }

        /// <summary>
        /// The VBA add-in's =EM_ST("topic") is answered through the add-in's COM object: with the topics' pane open
        /// (债券专题统计), FunctionUtility queues the topic query and fills its captioned table below the cell (the bond-issue
        /// topic of the data stand-in: 12 issues).
        /// </summary>
        [Fact]
        public void EmStCellIsFilledBelowThroughTheAddInsComObject()
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            using var shell = Client.Tests.TalreRo.TalreRoApp.Start(out _);
            new global::DorsaTec.DataQuery();
            global::DorsaTec.DataQuery.ServerSysTime = new DateTime(2024, 6, 28, 10, 0, 0);
            global::GalraNix.Globals.ExcelGlobal._excelContext = new SynchronizationContext();
            LoginStatues state = UserManager.UserState;
            UserManager.UserState = LoginStatues.AlreadyLogined;
            HostSession session = Open("<Class progId=\"TalvaTix.Connect\" assembly=\"TalvaTix\" />"
                + "<Class progId=\"RenreLin.UI.UserControls.*\" assembly=\"RenreLin\" />");
            try
            {
                session.Load("TalvaTix.Connect");
                global::TalvaTix.Connect.currentRibbonCtrl = null;
                session.Click("btnBondSpecialStatistics");
                session.Click("btnBondSpecialStatistics");
                Worksheet sheet = (Worksheet)session.App.ActiveWorkbook.ActiveSheet;
                sheet.get_Range("A1", Type.Missing).Formula = "=EM_ST(\"100000000090011\")";
                Assert.IsType<string>(sheet.get_Range("A1", Type.Missing).Value2); // calculated: the query is queued, the cell shows the topic label
                DateTime until = DateTime.Now.AddSeconds(60);
                while (sheet.get_Range("A14", Type.Missing).Value2 == null && DateTime.Now < until)
                {
                    System.Windows.Forms.Application.DoEvents();
                    Thread.Sleep(50);
                }
                Assert.Equal("债券代码", sheet.get_Range("A2", Type.Missing).Value2);
                Assert.Equal("230001.IB", sheet.get_Range("A3", Type.Missing).Value2); // kept as text
                int issued = Enumerable.Range(1, 8).First(c => "发行日期".Equals(((Range)sheet.Cells[2, c]).Value2));
                Assert.Equal((object)new DateTime(2023, 1, 12), (object)((Range)sheet.Cells[3, issued]).Value); // a date, not its serial number
                Assert.NotNull(sheet.get_Range("A14", Type.Missing).Value2);
                Assert.Null(sheet.get_Range("A15", Type.Missing).Value2);
            }
            finally
            {
                session.Shutdown();
                session.Window.Close();
                UserManager.UserState = state;
            }
        }

        /// <summary>An =EM_ST with text for a date ends with the captions only (as a range without rows), so a later one still fills its table.</summary>
        [Fact]
        public void EmStWithTextForADateLeavesLaterEmStCellsFilled()
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            using var shell = Client.Tests.TalreRo.TalreRoApp.Start(out _);
            new global::DorsaTec.DataQuery();
            global::GalraNix.Globals.ExcelGlobal._excelContext = new SynchronizationContext();
            LoginStatues state = UserManager.UserState;
            UserManager.UserState = LoginStatues.AlreadyLogined;
            HostSession session = Open("<Class progId=\"TalvaTix.Connect\" assembly=\"TalvaTix\" />");
            try
            {
                session.Load("TalvaTix.Connect");
                Worksheet sheet = (Worksheet)session.App.ActiveWorkbook.ActiveSheet;
                sheet.get_Range("A1", Type.Missing).Formula = "=EM_ST(\"100000000190011\",\"abc\",\"2023-03-31\",\"EMI00110002\")";
                Assert.IsType<string>(sheet.get_Range("A1", Type.Missing).Value2); // calculated: the query is queued
                sheet.get_Range("A10", Type.Missing).Formula = "=EM_ST(\"100000000190011\",\"2023-01-01\",\"2023-03-31\",\"EMI00110002\")";
                Assert.IsType<string>(sheet.get_Range("A10", Type.Missing).Value2);
                DateTime until = DateTime.Now.AddSeconds(30);
                while (sheet.get_Range("C14", Type.Missing).Value2 == null && DateTime.Now < until)
                {
                    System.Windows.Forms.Application.DoEvents();
                    Thread.Sleep(50);
                }
                Assert.Equal("10390", Convert.ToString((object)sheet.get_Range("C12", Type.Missing).Value2));
                Assert.Equal("12396", Convert.ToString((object)sheet.get_Range("C14", Type.Missing).Value2));
                // the text date's answer: the captions alone, as for a range without rows
                Assert.Equal(new object[] { "指标ID", "日期", "数值", null }, new[] { "A2", "B2", "C2", "A3" }.Select(a => (object)sheet.get_Range(a, Type.Missing).Value2));
            }
            finally
            {
                session.Shutdown();
                session.Window.Close();
                UserManager.UserState = state;
            }
        }

        /// <summary>The add-in's task pane is made from its ProgId (as registered) and shown beside the grid; an unregistered ProgId fails as in Excel.</summary>
        [Fact]
        public void Job3_TaskPaneOpensByItsProgIdBesideTheGrid()
        {
            const string rows = "<Class progId=\"RenreLin.UI.UserControls.ReportSelf\" assembly=\"TalvaTix\" />";
            HostSession session = Open(rows);
            try
            {
                var factory = new PaneFactory(new ComRegistry(Path.Combine(TestFiles.NewDir(), "none.xml")), session.Window);
                Assert.Throws<COMException>(() => factory.CreateCTP("RenreLin.UI.UserControls.ReportSelf", "自助报表"));
                string file = Path.Combine(TestFiles.NewDir(), "ComRegistry.xml");
                File.WriteAllText(file, "<Registry>" + rows + "</Registry>");
                factory = new PaneFactory(new ComRegistry(file), session.Window);
                CustomTaskPane pane = factory.CreateCTP("RenreLin.UI.UserControls.ReportSelf", "自助报表");
                Assert.Equal("TalvaTix.ReportSelf", pane.ContentControl.GetType().FullName);
                pane.DockPosition = MsoCTPDockPosition.msoCTPDockPositionLeft;
                pane.Visible = true;
                Assert.Contains("自助报表", session.Window.ShownPanes);
                pane.Visible = false;
                Assert.DoesNotContain("自助报表", session.Window.ShownPanes);
            }
            finally
            {
                session.Window.Close();
            }
        }

        /// <summary>Editing a formula cell in the grid shows its formula, and leaving it unchanged keeps the formula (not its shown value).</summary>
        [Fact]
        public void EditingAFormulaCellShowsAndKeepsTheFormula()
        {
            HostSession session = Open("");
            try
            {
                Range cell = ((Worksheet)session.App.ActiveWorkbook.ActiveSheet).get_Range("A1", Type.Missing);
                cell.Formula = "=1+2";
                session.Window.Show();
                var grid = session.Window.Controls.OfType<System.Windows.Forms.DataGridView>().Single();
                grid.CurrentCell = grid[0, 0];
                Assert.True(grid.BeginEdit(true));
                Assert.Equal("=1+2", grid.EditingControl.Text);
                grid.EndEdit();
                Assert.Equal("=1+2", cell.Formula);
            }
            finally
            {
                session.Window.Close();
            }
        }

        /// <summary>
        /// An =RTD("EM.RTQ",,code,field) cell shows the server's placeholder, and once the server notifies (after the security
        /// lookup and the HTTP quote) the host refreshes the topic and the cell takes the last price.
        /// </summary>
        [Fact]
        public void Job4_RtdCellTakesTheQuoteWhenTheServerNotifies()
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            global::GalraNix.Globals.ExcelGlobal._excelContext = new SynchronizationContext();
            var market = new QS.Market(QS.MarketData.Load(QS.MarketData.DefaultDir), 60);
            LoginStatues state = UserManager.UserState;
            using (Client.Tests.IxtaLio.RtdQuoteStandIn.Start(market))
            {
                UserManager.UserState = LoginStatues.AlreadyLogined;
                HostSession session = Open("<Class progId=\"EM.RTQ\" assembly=\"IxtaLio\" />");
                try
                {
                    Worksheet sheet = (Worksheet)session.App.ActiveWorkbook.ActiveSheet;
                    Range cell = sheet.Range["B2"];
                    cell.Formula = "=RTD(\"EM.RTQ\",,\"600902\",\"Now\")";
                    Assert.Equal("0.0000", cell.Value2);
                    ((Thread)typeof(EmQuotRtd).GetField("_requestThread", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).IsBackground = true;

                    var reply = new ProcessMessage
                    {
                        RequestID = ClientCallBack.GetInstance().RequestID,
                        RequestType = "SEARCHMULITSECUINFOS",
                        RequestString = JSONHelper.SerializeObject(new SearchSecuInfosFromSecuCodeEventArgs(0,
                            new List<global::LanraVel.Security> { new global::LanraVel.Security { EmCode = "600902.SH", StrTypeCode = "1" } }))
                    };
                    Task.Run(() => ClientCallBack.GetInstance().Receive(reply));
                    double expected = market.Quote(market.Data.Find("600902.SH")).Now;
                    DateTime until = DateTime.Now.AddSeconds(60);
                    while (!(cell.Value2 is double) && DateTime.Now < until)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        Thread.Sleep(50);
                    }
                    Assert.Equal(expected, (double)cell.Value2);
                }
                finally
                {
                    session.Window.Close(); // ServerTerminate
                    Client.Tests.IxtaLio.RtdQuoteStandIn.StopPolling();
                    UserManager.UserState = state;
                }
            }
        }
    }
}
