using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DraviNix;
using ExcelHost;
using GalraNix.Entity;
using GalraNix.Manager;
using GalraNix.XmlConfigData;
using IxtaLio;
using LanraVel;
using Microsoft.Office.Interop.Excel;
using Xunit;
using QS = QuoteServer;

namespace Client.Tests.TalvaTix
{
    /// <summary>
    /// The add-in's ribbon commands on the Excel host, signed in: each runs its form or pane as a user would (a timer plays the
    /// user inside the modal dialogs) and the result is read from the workbook or the settings.
    /// </summary>
    public class AddInCommandTests
    {
        static HostSession Open(out LoginStatues state)
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            global::GalraNix.Globals.ExcelGlobal._excelContext = new SynchronizationContext();
            state = UserManager.UserState;
            UserManager.UserState = LoginStatues.AlreadyLogined;
            string file = Path.Combine(TestFiles.NewDir(), "ComRegistry.xml");
            File.WriteAllText(file, "<Registry><Class progId=\"TalvaTix.Connect\" assembly=\"TalvaTix\" /><Class progId=\"EM.RTQ\" assembly=\"IxtaLio\" />"
                + "<Class progId=\"RenreLin.UI.UserControls.ReportSelf\" assembly=\"TalvaTix\" /></Registry>");
            var session = new HostSession(new ComRegistry(file), "14.0");
            session.Start(null, new List<string>());
            session.Window.Show(); // the panes' buttons take clicks
            session.Load("TalvaTix.Connect");
            global::TalvaTix.Connect.currentRibbonCtrl = null;
            return session;
        }

        static void Close(HostSession session, LoginStatues state)
        {
            Exception ex = failure;
            failure = null;
            session.Window.Close();
            // the RTD server's polling thread ends before the signed-out state is back (it would sign in itself)
            Client.Tests.IxtaLio.RtdQuoteStandIn.StopPolling();
            UserManager.UserState = state;
            if (ex != null) throw new Exception("in the dialog", ex);
        }

        /// <summary>Runs the action on the first open form of type T once it shows (the command's modal dialog).</summary>
        static Exception failure;

        static System.Windows.Forms.Timer Play<T>(Action<T> user) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                T form = System.Windows.Forms.Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);
                if (form == null) return;
                timer.Stop();
                try { user(form); }
                catch (Exception ex) { failure = failure ?? ex; form.Close(); }
            };
            timer.Start();
            return timer;
        }

        static IEnumerable<Control> All(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (Control d in All(c)) yield return d;
            }
        }

        static bool Pump(Func<bool> condition)
        {
            DateTime until = DateTime.Now.AddSeconds(30);
            while (!condition() && DateTime.Now < until)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(50);
            }
            return condition();
        }

        /// <summary>The data process's answer to the RTD server's security lookup (EmStart answers it in the program).</summary>
        static void AnswerSecurityLookup(string emCode)
        {
            var reply = new ProcessMessage
            {
                RequestID = ClientCallBack.GetInstance().RequestID,
                RequestType = "SEARCHMULITSECUINFOS",
                RequestString = JSONHelper.SerializeObject(new SearchSecuInfosFromSecuCodeEventArgs(0,
                    new List<global::LanraVel.Security> { new global::LanraVel.Security { EmCode = emCode, StrTypeCode = "1" } }))
            };
            Task.Run(() => ClientCallBack.GetInstance().Receive(reply));
        }

        static void BackgroundRtdThread()
        {
            var thread = (Thread)typeof(EmQuotRtd).GetField("_requestThread", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            if (thread != null) thread.IsBackground = true;
        }

        /// <summary>
        /// 自助报表: the pane made from its ProgId writes a table of =EM_RealtimeQuot cells from the active cell; without a code it
        /// only asks for one; the cells take the quote from the RTD server.
        /// </summary>
        [Fact]
        public void ReportSelfPaneWritesRealtimeQuoteCellsThatTakeTheQuote()
        {
            var market = new QS.Market(QS.MarketData.Load(QS.MarketData.DefaultDir), 60);
            using (Client.Tests.IxtaLio.RtdQuoteStandIn.Start(market))
            {
                HostSession session = Open(out LoginStatues state);
                try
                {
                    session.Click("btnReportSelf");
                    session.Click("btnReportSelf");
                    Assert.Contains("自助报表", session.Window.ShownPanes);
                    Control pane = All(session.Window).First(c => c is global::TalvaTix.ReportSelf);
                    Button create = All(pane).OfType<Button>().Single();
                    Worksheet sheet = (Worksheet)session.App.ActiveWorkbook.ActiveSheet;
                    sheet.get_Range("B2", Type.Missing).Select();

                    var ask = Play<Form>(box => box.Close());
                    create.PerformClick(); // no code yet
                    ask.Dispose();
                    Assert.Null(sheet.get_Range("B2", Type.Missing).Value2);

                    All(pane).OfType<TextBox>().Single().Text = "600902";
                    create.PerformClick();
                    Assert.Equal("代码", sheet.get_Range("B2", Type.Missing).Value2);
                    Assert.Equal("Now", sheet.get_Range("C2", Type.Missing).Value2);
                    Assert.Equal(600902.0, sheet.get_Range("B3", Type.Missing).Value2); // a number, as Excel reads the typed code
                    Range cell = sheet.get_Range("C3", Type.Missing);
                    Assert.Equal("=EM_RealtimeQuot($B3,\"Now\")", cell.Formula);
                    Assert.False(cell.Value2 is double); // connected to the RTD server, waiting for the quote
                    BackgroundRtdThread();
                    AnswerSecurityLookup("600902.SH");
                    Assert.True(Pump(() => cell.Value2 is double));
                    Assert.Equal(market.Quote(market.Data.Find("600902.SH")).Now, (double)cell.Value2);
                }
                finally
                {
                    Close(session, state);
                }
            }
        }

        /// <summary>
        /// 刷新工作表: under manual calculation an EM formula keeps its old result when the code it refers to is typed; the
        /// refresh (FormulaRefresher.ManualRefresh) enters the sheet's EM formulas again and the quote appears.
        /// </summary>
        [Fact]
        public void RefreshSheetRecalculatesItsEmFormulas()
        {
            var market = new QS.Market(QS.MarketData.Load(QS.MarketData.DefaultDir), 60);
            using (Client.Tests.IxtaLio.RtdQuoteStandIn.Start(market))
            {
                HostSession session = Open(out LoginStatues state);
                try
                {
                    Worksheet sheet = (Worksheet)session.App.ActiveWorkbook.ActiveSheet;
                    Range cell = sheet.get_Range("B2", Type.Missing);
                    cell.Formula = "=EM_RealtimeQuot(A2,\"Now\")";
                    object before = cell.Value2; // no code yet
                    Assert.False(before is double, Convert.ToString(before));
                    session.App.Calculation = XlCalculation.xlCalculationManual;
                    sheet.get_Range("A2", Type.Missing).Value2 = "600903";
                    Assert.Equal(before, (object)cell.Value2);

                    session.Click("btnRefreshCurrentSheet");
                    session.Click("btnRefreshCurrentSheet");
                    Assert.False(cell.Value2 is double); // entered again: connected to the RTD server with the code
                    BackgroundRtdThread();
                    AnswerSecurityLookup("600903.SH");
                    Assert.True(Pump(() => cell.Value2 is double));
                    Assert.Equal(market.Quote(market.Data.Find("600903.SH")).Now, (double)cell.Value2);
                }
                finally
                {
                    session.App.Calculation = XlCalculation.xlCalculationAutomatic;
                    Close(session, state);
                }
            }
        }

        /// <summary>
        /// 刷新工作簿 on Sheet1 under manual calculation: the =EM_CLOSE(A1,…) of every sheet is entered again, Sheet2's too (its
        /// references are resolved against the active sheet, as the command collects them).
        /// </summary>
        [Fact]
        public void RefreshWorkbookRecalculatesTheEmFormulasOfEverySheet()
        {
            HostSession session = Open(out LoginStatues state);
            using var shell = Client.Tests.QuateMex.QuateMexApp.Start(); // the indicator catalogue for EM_CLOSE
            new global::DorsaTec.DataQuery();
            try
            {
                Worksheet[] sheets = session.App.ActiveWorkbook.Worksheets.Cast<Worksheet>().ToArray();
                sheets[0].get_Range("A1", Type.Missing).Value2 = "600902.SH";
                sheets[1].get_Range("A1", Type.Missing).Value2 = "600903.SH";
                foreach (Worksheet s in sheets.Take(2)) s.get_Range("A2", Type.Missing).Formula = "=EM_CLOSE(A1,\"2024-01-03\")";
                Assert.Equal(13.61, sheets[1].get_Range("A2", Type.Missing).Value2);
                session.App.Calculation = XlCalculation.xlCalculationManual;
                sheets[1].get_Range("A1", Type.Missing).Value2 = "600901.SH";
                sheets[0].get_Range("A1", Type.Missing).Value2 = "000902.SZ";
                sheets[0].Activate();

                session.Click("btnRefreshCurrentFile");
                session.Click("btnRefreshCurrentFile");
                Assert.Equal(21.88, sheets[0].get_Range("A2", Type.Missing).Value2);
                Assert.Equal(5.09, sheets[1].get_Range("A2", Type.Missing).Value2);
            }
            finally
            {
                session.App.Calculation = XlCalculation.xlCalculationAutomatic;
                Close(session, state);
            }
        }

        /// <summary>
        /// 快照保存工作表: the name picked in Save As gets a copy of the workbook with the active sheet only, its formulas
        /// turned into their values; the workbook keeps its formulas and sheets.
        /// </summary>
        [Fact]
        public void SnapshotOfTheActiveSheetKeepsValuesOnly()
        {
            HostSession session = Open(out LoginStatues state);
            string file = Path.Combine(TestFiles.NewDir(), "snap.xls");
            try
            {
                Worksheet sheet = (Worksheet)session.App.ActiveWorkbook.ActiveSheet;
                sheet.get_Range("A1", Type.Missing).Value2 = 2.0;
                sheet.get_Range("A2", Type.Missing).Formula = "=A1*3";
                var save = Play<Form>(dialog =>
                {
                    All(dialog).OfType<ComboBox>().First(c => c.Text.StartsWith("Copy of")).Text = file;
                    All(dialog).OfType<Button>().First(b => b.Text == "Save").PerformClick();
                });
                session.Click("btnSaveCurrentWorksheet");
                session.Click("btnSaveCurrentWorksheet");
                save.Dispose();
                Assert.True(File.Exists(file));
                var snapshot = System.Xml.Linq.XDocument.Load(file).Root.Elements("sheet").ToList();
                System.Xml.Linq.XElement a2 = Assert.Single(snapshot).Elements("cell").Single(c => (string)c.Attribute("r") == "2");
                Assert.Null(a2.Attribute("f"));
                Assert.Equal("6", a2.Element("v").Value);
                Assert.Equal("=A1*3", sheet.get_Range("A2", Type.Missing).Formula);
                Assert.Equal(3, session.App.ActiveWorkbook.Worksheets.Count);
            }
            finally
            {
                Close(session, state);
            }
        }

        /// <summary>设置: the dialog saves the changed refresh interval and the add-in reads it back; 取消 saves nothing.</summary>
        [Fact]
        public void SettingDialogSavesWhatIsReadBack()
        {
            HostSession session = Open(out LoginStatues state);
            ExcelSetting before = ExcelSettingsOperator.GetExcelSettings();
            int interval = before == null ? 3 : before.RTDInterval, next = interval == 5 ? 6 : 5;
            try
            {
                var cancel = Play<global::TalvaTix.ExcelSystemSetting>(form =>
                {
                    All(form).OfType<NumericUpDown>().Single().Value = next;
                    All(form).OfType<Button>().Single(b => b.Text == "取消").PerformClick();
                });
                session.Click("btnSetting");
                session.Click("btnSetting");
                cancel.Dispose();
                Assert.Equal(interval, (ExcelSettingsOperator.GetExcelSettings() ?? new ExcelSetting { RTDInterval = 3 }).RTDInterval);

                var ok = Play<global::TalvaTix.ExcelSystemSetting>(form =>
                {
                    All(form).OfType<NumericUpDown>().Single().Value = next;
                    All(form).OfType<Button>().Single(b => b.Text == "确定").PerformClick();
                });
                session.Click("btnSetting");
                ok.Dispose();
                Assert.Equal(next, ExcelSettingsOperator.GetExcelSettings().RTDInterval);
            }
            finally
            {
                ExcelSettingsOperator.SaveSettings(before ?? new ExcelSetting { RTDInterval = 3 });
                Close(session, state);
            }
        }

        /// <summary>
        /// 实时行情: the wizard asks for a stock first; with a stock and the ticked 最新价 it adds a sheet 实时行情 with the
        /// code and one =EM_RealtimeQuot cell per indicator (the update time first).
        /// </summary>
        [Fact]
        public void RealtimeWizardAddsASheetOfRealtimeQuoteCells()
        {
            // the cells connect to the RTD server: its quote requests go to a stand-in of this test, not to a fixed port
            using var quotes = Client.Tests.IxtaLio.RtdQuoteStandIn.Start(new QS.Market(QS.MarketData.Load(QS.MarketData.DefaultDir), 60));
            HostSession session = Open(out LoginStatues state);
            var asked = new List<string>();
            try
            {
                var user = Play<global::TalvaTix.RealtimeStockWizardForm>(form =>
                {
                    var wizard = All(form).OfType<global::RenreLin.UI.UserControls.RealtimeQuoteStockWizard>().Single();
                    var pool = All(wizard).OfType<global::GaldaLix.ComponentUI.UserControls.SecuritiesPool>().Single();
                    Button insert = All(wizard).OfType<Button>().Single(b => b.Text == "插入数据" && !pool.Contains(b));
                    var box = Play<Form>(b => { asked.Add(string.Join("", All(b).Select(c => c.Text))); b.Close(); });
                    insert.PerformClick();
                    box.Dispose();
                    pool.SecurityCallBack(new global::LanraVel.Security { SecurityCode = "600902", EmCode = "600902.SH", Chinese = "样本钢铁", StrTypeCode = "1" });
                    TreeView tree = All(wizard).OfType<TreeView>().Single();
                    Assert.True(tree.CheckBoxes);
                    TreeNode now = All(tree.Nodes).Single(n => n.Text == "最新价(Now)");
                    now.Checked = true;
                    insert.PerformClick();
                    form.Close();
                });
                session.Click("btnRealtimeStock");
                session.Click("btnRealtimeStock");
                user.Dispose();
                Assert.Single(asked); // 请选择一支股票 (mono draws the text: only the box is seen)
                Worksheet sheet = (Worksheet)session.App.ActiveWorkbook.ActiveSheet;
                Assert.Equal("实时行情", sheet.Name);
                Assert.Equal("600902.SH", sheet.get_Range("A3", Type.Missing).Value2);
                Assert.Equal("最新价", sheet.get_Range("D2", Type.Missing).Value2);
                Assert.Equal("=EM_RealtimeQuot(A3,\"Now\")", sheet.get_Range("D3", Type.Missing).Formula);
            }
            finally
            {
                Close(session, state);
            }
        }

        /// <summary>
        /// 函数转换 (the ribbon menu menuFunctionConvert, handed to btnRefresh_Click): a foreign
        /// formula in the active cell becomes its EM_ function by FFMapping_Pelrivex.xml (转换成功); on the sheet the EM cell is
        /// skipped and a formula without a mapping is listed in 公式转换结果.
        /// </summary>
        [Fact]
        public void ConvertTurnsForeignFormulasIntoEmFunctionsAndListsTheUnknown()
        {
            HostSession session = Open(out LoginStatues state);
            try
            {
                Worksheet sheet = (Worksheet)session.App.ActiveWorkbook.ActiveSheet;
                sheet.get_Range("B2", Type.Missing).Formula = "=s_dq_close(\"600901.SH\",\"2024-01-04\")";
                sheet.get_Range("B3", Type.Missing).Formula = "=q_open(B2)";
                sheet.get_Range("B2", Type.Missing).Select();
                var box = Play<Form>(b => b.Close());
                session.Click("btnConvertWorkCell"); // the first click only arms the ribbon (first-commit rule)
                session.Click("btnConvertWorkCell");
                box.Dispose();
                Assert.Equal("=EM_CLOSE(\"600901.SH\",\"2024-01-04\")", sheet.get_Range("B2", Type.Missing).Formula);
                Assert.Equal("=q_open(B2)", sheet.get_Range("B3", Type.Missing).Formula);

                session.Click("btmConvertWorkSheet");
                var result = System.Windows.Forms.Application.OpenForms.OfType<global::TalvaTix.ConvertResultForm>().Single();
                Assert.Equal(new[] { "q_open" }, result.ResultList);
                result.Close();
            }
            finally
            {
                Close(session, state);
            }
        }

        static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (TreeNode d in All(n.Nodes)) yield return d;
            }
        }
    }
}
