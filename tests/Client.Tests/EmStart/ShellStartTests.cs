using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CyriTo;
using CyriTo.Login;
using Xunit;
using Program = global::EmStart.Program;

namespace Client.Tests.EmStart
{
    /// <summary>The module that the tests' module tables map served menu keys of parts not in the build yet to.</summary>
    public class ProbeModule : ControlBase
    {
        public int LoadIns;
        public int LoadOuts;

        public ProbeModule()
        {
            LoadIn += delegate { LoadIns++; };
            LoadOut += delegate { LoadOuts++; };
        }
    }

    /// <summary>
    /// EmStart's start as Main runs it: paths and messaging, sign-in through the host, main window with the served menu.
    /// The host keeps its first sign-in for the rest of a program run (the program signs in once), so each test runs the
    /// program afresh in a new process: mono's C# evaluator calls the test's body over the test folder.
    /// </summary>
    [Collection("WinForms")]
    public class ShellStartTests
    {
        private const string Probe = "Client.Tests.EmStart.ProbeModule, Client.Tests";

        /// <summary>The test folder (the assembly's own place, not a shadow copy; the evaluator's process has another base folder).</summary>
        private static string Bin
        {
            get { return Path.GetDirectoryName(new Uri(typeof(ShellStartTests).Assembly.CodeBase).LocalPath); }
        }

        /// <summary>
        /// Runs the named public static bool method of this class in a new process on an X server of its own (its windows, gone
        /// when it ends, are never on the test host's display); it answers true when all its checks held.
        /// </summary>
        private static void InNewProgram(string body)
        {
            ProcessStartInfo start = new ProcessStartInfo("csharp", "-r:Client.Tests.dll -e \"Client.Tests.EmStart.ShellStartTests." + body + "()\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Bin,
            };
            start.EnvironmentVariables["MONO_PATH"] = Bin;
            using (new OwnDisplay(start))
            using (Process process = Process.Start(start))
            {
                Task<string> output = process.StandardOutput.ReadToEndAsync();
                if (!process.WaitForExit(120000))
                {
                    process.Kill();
                    process.WaitForExit();
                }
                // the body's result line: mono may still crash while the ended program's threads shut down after it
                Assert.True(output.Result.Split('\n').Any(line => line.Trim() == "true"), output.Result);
            }
        }

        /// <summary>A program root with the shipped config, whose module table also maps the given keys to ProbeModule; the start runs on it.</summary>
        private static void StartIn(params string[] probeKeys)
        {
            string dir = TestFiles.NewDir();
            foreach (string file in Directory.GetFiles(Path.Combine(Bin, "config"), "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(dir, "config", file.Substring(Path.Combine(Bin, "config").Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            string table = Path.Combine(dir, "config", "ModuleTable.xml");
            File.WriteAllText(table, File.ReadAllText(table).Replace("</Modules>",
                string.Concat(probeKeys.Select(k => "<Module key=\"" + k + "\" type=\"" + Probe + "\"/>")) + "</Modules>"));
            Program.Start(dir + Path.DirectorySeparatorChar);
        }

        private static ControlBaseForm SignedInMainForm()
        {
            Assert.Null(Program.Login("demo", "demo123"));
            ControlBaseForm form = Program.OpenMainForm();
            form.Show();
            return form;
        }

        private static ToolStripMenuItem Menu(ControlBaseForm form, string top, string entry)
        {
            ToolStripMenuItem heading = form.MainMenu.Items.OfType<ToolStripMenuItem>().First(i => i.Text == top);
            return heading.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == entry);
        }

        [Fact]
        public void WrongPasswordIsRefusedThenAListedUserSignsInToTheMainWindowWithTheServedMenu()
        {
            InNewProgram(nameof(SignIn));
        }

        public static bool SignIn()
        {
            StartIn();
            // as Main: the main window (IApp) exists before the sign-in dialog
            ControlBaseForm main = new ControlBaseForm();
            using (LoginForm login = new LoginForm(Program.Login))
            {
                login.Show();
                TextBox[] boxes = login.Controls.OfType<TextBox>().ToArray();
                Button signIn = login.Controls.OfType<Button>().First(b => b.Text == "登录");
                boxes[0].Text = "demo";
                boxes[1].Text = "wrong";
                signIn.PerformClick();
                Assert.Contains("您的用户名密码错误", login.Message);
                Assert.Equal(DialogResult.None, login.DialogResult);

                // 网络设置 opens the provider picker (NSPForm); 网通 chosen there is the line the sign-in connects on
                LinkLabel netSetting = login.Controls.OfType<LinkLabel>().Single(l => l.Text == "网络设置");
                Timer pick = new Timer { Interval = 50 };
                pick.Tick += delegate
                {
                    NSPForm nsp = Application.OpenForms.OfType<NSPForm>().FirstOrDefault(f => f.Visible);
                    if (nsp != null)
                    {
                        pick.Stop();
                        DataGridView view = Client.Tests.CyriTo.CyriToApp.Field<DataGridView>(nsp, "view");
                        view.CurrentCell = view.Rows[1].Cells[0];
                        Client.Tests.CyriTo.CyriToApp.Call(nsp, "confirm_Click", null, null);
                    }
                };
                pick.Start();
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(netSetting, new object[] { new LinkLabelLinkClickedEventArgs(netSetting.Links[0]) });
                pick.Dispose();

                boxes[1].Text = "demo123";
                signIn.PerformClick();
                Assert.Equal(DialogResult.OK, login.DialogResult);
            }
            Assert.Equal("10001", Authentication.UserID);
            Assert.Equal(21, Type.GetType("DorsaTec.EmSocketClientFactory, DorsaTec").GetProperty("Net").GetValue(null));

            using (ControlBaseForm form = Program.OpenMainForm(main))
            {
                Assert.Same(form, MainFormFactory.MainForm);
                Assert.Same(form, ServiceHelper.GetService<IApp>());
                // the login reply's menu (the user's rights keep 债券 out)
                XmlDocument reply = new XmlDocument();
                reply.LoadXml(Authentication.ModuleXml);
                Assert.Equal(reply.SelectNodes("//Menu/Item/@title").Cast<XmlNode>().Select(n => n.Value), form.MainMenu.Items.OfType<ToolStripMenuItem>().Select(i => i.Text));
                Assert.Contains("行情", form.MainMenu.Items.OfType<ToolStripMenuItem>().Select(i => i.Text));
                Assert.DoesNotContain("债券", form.MainMenu.Items.OfType<ToolStripMenuItem>().Select(i => i.Text));
                Assert.Equal(0, form.ModuleTabs.TabPages.Count);
            }
            return true;
        }

        [Fact]
        public void MenuEntryOpensItsModuleAsATabOrAsItsDialog()
        {
            InNewProgram(nameof(OpenFromMenu));
        }

        public static bool OpenFromMenu()
        {
            StartIn();
            using (ControlBaseForm form = SignedInMainForm())
            {
                // the quote pages' loader (AlnoRa's QuoteViewLoader) is in the table: its entries are enabled and the
                // home page's tab opens with the window
                Assert.True(Menu(form, "行情", "个股行情").Enabled);
                Menu(form, "股票", "指数分析").PerformClick();

                Assert.Equal("指数分析", form.ModuleTabs.SelectedTabPage.Text);
                Assert.IsType<global::ZentaTix.IndexAnalysisMain>(form.SelectedModule);

                // the block manager is a modal dialog of the main window (a second request can't open another)
                Assert.NotNull(Client.Tests.CyriTo.CyriToApp.WhileOpen<global::TorroVan.BlockDetails.BlockManageMainForm>(() => Menu(form, "股票", "板块管理").PerformClick(),
                    manager => Assert.Same(form, manager.Owner)));
                Assert.Equal(2, form.ModuleTabs.TabPages.Count);
            }
            return true;
        }

        [Fact]
        public void PagesNavigateByMenuAndTabAndCloseByTheirCloseBox()
        {
            InNewProgram(nameof(NavigateAndClose));
        }

        public static bool NavigateAndClose()
        {
            StartIn("IndustryProfitIndex");
            using (ControlBaseForm form = SignedInMainForm())
            {
                Menu(form, "行业", "行业效益指标").PerformClick();
                ProbeModule industry = (ProbeModule)form.SelectedModule;
                Assert.False(industry.Parameters.ContainsKey("treeType"));
                Menu(form, "股票", "指数分析").PerformClick();
                Control analysis = form.SelectedModule;
                Assert.Equal(1, industry.LoadOuts);

                // the same module's entry (of the same modType) navigates its page instead of opening another
                Menu(form, "行业", "行业效益指标(旧标准)").PerformClick();
                Assert.Same(industry, form.SelectedModule);
                Assert.Equal("1", industry.Parameters["treeType"]);
                Assert.Equal(2, industry.LoadIns);
                // 行情首页 (opened with the window), 行业效益指标/(旧标准), 指数分析
                Assert.Equal(3, form.ModuleTabs.TabPages.Count);

                EMTabControl tabs = form.ModuleTabs;
                int right = Enumerable.Range(0, tabs.Width).Last(x => tabs.GetTabPageByPoint(new System.Drawing.Point(x, 12)) == tabs.SelectedTabPage);
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(tabs, new object[] { new MouseEventArgs(MouseButtons.Left, 1, right - 9, 12, 0) });

                Assert.Equal(2, tabs.TabPages.Count);
                Assert.True(industry.IsDisposed);
                // the page left of the closed one (the home page) is shown; 指数分析 stays open
                Assert.IsType<global::AlnoRa.QuoteViewLoader>(form.SelectedModule);
                Assert.False(analysis.IsDisposed);
            }
            return true;
        }

        [Fact]
        public void EntriesOfModulesNotInTheTableAreDisabledAndTheHomePageOpensOnlyWithTheQuoteModule()
        {
            InNewProgram(nameof(EntriesAndHomePage));
        }

        public static bool EntriesAndHomePage()
        {
            StartIn("quoteloader");
            Assert.Null(Program.Login("analyst", "analyst123"));
            using (ControlBaseForm form = Program.OpenMainForm())
            {
                form.Show();
                Application.DoEvents();

                Assert.True(Menu(form, "股票", "指数分析").Enabled);
                // the valuation module (SolvaNo) and the bond market (RenmeDor) are in the table
                Assert.True(Menu(form, "估值", "DDM估值").Enabled);
                Assert.True(Menu(form, "债券", "现券市场").Enabled);
                Assert.Equal("行情首页", form.ModuleTabs.SelectedTabPage.Text);
                Assert.Equal("qm_defaultview", ((ControlBase)form.SelectedModule).Parameters["container"]);
            }
            return true;
        }

        [Fact]
        public void TypingACodeInTheMainWindowAndChoosingItOpensItsTrend()
        {
            InNewProgram(nameof(KeyboardWizard));
        }

        public static bool KeyboardWizard()
        {
            StartIn();
            using (ControlBaseForm form = SignedInMainForm())
            {
                Application.DoEvents();
                // the first character opens the wizard's box (focus on no input box) and the security assistant under it
                form.ActiveControl = null;
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { new KeyPressEventArgs('6') });
                TextBoxBase box = form.Controls.OfType<TextBoxBase>().Single(c => c.Visible);
                box.AppendText("00902");
                Application.DoEvents();
                Assert.True(global::PriroVel.SecuAsstAPI.Form.Visible);
                // (a fresh program folder has no security index yet: the choice is handed to the wizard as the popup would)
                global::PriroVel.ISecurityCallBack wizard = (global::PriroVel.ISecurityCallBack)typeof(global::PriroVel.SecurityAssistantControlNew)
                    .GetField("_callBack", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(global::PriroVel.SecuAsstAPI.Form);
                wizard.SecurityCallBack(new global::LanraVel.Security { Type = "A股", EmCode = "600902.SH", UserDefine = "102", StrTypeCode = "1", Chinese = "样本钢铁" });
                Control loader = form.SelectedModule;
                Assert.IsType<global::AlnoRa.QuoteViewLoader>(loader);
                for (DateTime end = DateTime.Now.AddSeconds(30); !loader.Controls.OfType<global::AlnoRa.QuoteStockContainerView>().Any() && DateTime.Now < end; )
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                global::SolveZa.Controls.CtrlQuoteStock page = loader.Controls.OfType<global::AlnoRa.QuoteStockContainerView>().Single().Controls.OfType<global::SolveZa.Controls.CtrlQuoteStock>().Single();
                Assert.Equal(102, page.Code);
                Assert.False(box.Visible);
                // Esc closes the box, which keeps no focus: the next key opens it again
                MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic);
                onKeyPress.Invoke(form, new object[] { new KeyPressEventArgs('6') });
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Escape) });
                Assert.False(box.Visible);
                onKeyPress.Invoke(form, new object[] { new KeyPressEventArgs('6') });
                Assert.True(box.Visible);
            }
            return true;
        }

        [Fact]
        public void ADataConnectionLossOpensTheReconnectWindowThatClosesOnceReconnected()
        {
            InNewProgram(nameof(Reconnect));
        }

        public static bool Reconnect()
        {
            StartIn();
            using (ControlBaseForm form = SignedInMainForm())
            {
                // the host's connection-loss handling logs the data connection out and tells the clients (isConnectDataQuery)
                global::DraviNix.ClientCallBack.GetInstance().Send(new global::DraviNix.ProcessMessage { RequestType = "ConnectError" });
                ReconnectingForm reconnect = null;
                for (DateTime end = DateTime.Now.AddSeconds(20); reconnect == null && DateTime.Now < end; System.Threading.Thread.Sleep(50))
                {
                    Application.DoEvents();
                    reconnect = Application.OpenForms.OfType<ReconnectingForm>().FirstOrDefault();
                }
                Assert.Same(form, reconnect.Owner);

                // (the stand-in's stopped clients answer again only after ReLogin) 重新连接: the host reconnects and answers true
                global::DraviNix.SeverCallBack.GetInstance().LoginService.DataQuery.ReLogin();
                MouseEventArgs press = new MouseEventArgs(MouseButtons.Left, 1, reconnect.reconnectingButton.Rectangle.X + 1, reconnect.reconnectingButton.Rectangle.Y + 1, 0);
                foreach (string step in new[] { "DoMouseDown", "DoMouseUp" })
                {
                    typeof(KControlBase).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(reconnect.reconnectingButton, new object[] { press });
                }
                for (DateTime end = DateTime.Now.AddSeconds(20); !reconnect.IsDisposed && DateTime.Now < end; System.Threading.Thread.Sleep(50))
                {
                    Application.DoEvents();
                }
                Assert.True(reconnect.IsDisposed);
            }
            return true;
        }

        [Fact]
        public void ExpiredAccountIsRefusedWithTheExpiryMessage()
        {
            InNewProgram(nameof(Expired));
        }

        public static bool Expired()
        {
            StartIn();
            Assert.Contains("您的帐号已经过期", Program.Login("expired", "expired123"));
            return true;
        }
    }
}
