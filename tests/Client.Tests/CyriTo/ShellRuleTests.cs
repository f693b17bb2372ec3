using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using Xunit;

namespace Client.Tests.CyriTo
{
    /// <summary>Rules of the main window, sign-in state, network settings and the skinned windows.</summary>
    [Collection("WinForms")]
    public class ShellRuleTests
    {
        static ControlBaseForm StartWithModules(out string root)
        {
            ControlBaseForm main = CyriToApp.Start(out root);
            File.WriteAllText(Path.Combine(root, "config", "ModuleTable.xml"),
                "<Modules><Module key=\"page\" type=\"Client.Tests.CyriTo.PageModule, Client.Tests\" /></Modules>");
            return main;
        }

        [Fact]
        public void SameModuleIsReusedWithNewParametersUnlessANewTabIsAsked()
        {
            string root;
            using (ControlBaseForm main = StartWithModules(out root))
            {
                main.OpenPage("行情", "EM://page?view=quotemainview&name=%E7%A4%BA%E4%BE%8B", false);
                PageModule first = (PageModule)main.SelectedModule;
                Assert.Equal("示例", first.Parameters["name"]);
                Assert.Equal(1, first.LoadIns);

                main.OpenPage("个股", "EM://page?view=quotestockview", false);
                Assert.Same(first, main.SelectedModule);
                Assert.Equal("quotestockview", first.Parameters["view"]);
                Assert.False(first.Parameters.ContainsKey("name"));
                Assert.Equal("个股", main.ModuleTabs.SelectedTabPage.Text);

                // re-opening the shown page took it out and in again (2 LoadIns); the new tab takes it out once more
                main.OpenPage("资讯", "EM://page?view=newslistview", true);
                Assert.Equal(2, main.ModuleTabs.TabPages.Count);
                Assert.Equal(2, first.LoadOuts);
                main.ModuleTabs.SelectedTabPageIndex = 0;
                Assert.Equal(3, first.LoadIns);
            }
        }

        [Fact]
        public void UnknownModuleIsReportedAndOpensNoTab()
        {
            string root;
            using (ControlBaseForm main = StartWithModules(out root))
            {
                var messages = CyriToApp.WithDialogs(() => main.OpenPage("x", "EM://nosuchmodule?a=1", false));
                Assert.Equal(new[] { "模块不存在:nosuchmodule" }, messages);
                Assert.Empty(main.ModuleTabs.TabPages);
            }
        }

        [Fact]
        public void ClosingATabTakesTheModuleOutFirst()
        {
            string root;
            using (ControlBaseForm main = StartWithModules(out root))
            {
                main.OpenPage("a", "EM://page", false);
                PageModule module = (PageModule)main.SelectedModule;
                CyriToApp.Call(main, "ModuleTabs_TabPageCloseButtonClick", new EMTabPageChangedEventArgs(null, main.ModuleTabs.SelectedTabPage));
                Assert.Equal(1, module.LoadOuts);
                Assert.True(module.IsDisposed);
                Assert.Null(main.SelectedModule);
            }
        }

        [Fact]
        public void LoginReplyFillsTheUserOnlyWhenAccepted()
        {
            Assert.False(Authentication.Fill("demo||0|尊敬的用户\r\n您的用户名密码错误|"));
            Assert.True(Authentication.Fill("demo|10001|100||<UserModule><UNIQUEID>10001</UNIQUEID><ROLEID>3</ROLEID><RIGHTS>LimitExportEDB_300;DebtMember</RIGHTS><Menu /></UserModule>"));
            Assert.Equal("10001", Authentication.UserID);
            Assert.Equal("3", Authentication.RoleID);
            Assert.True(Authentication.IsDebtMember);
            Assert.True(Authentication.LimitExportEDB_300);
            Assert.False(Authentication.LimitExportQuote_300);
            Assert.EndsWith(Path.Combine("user", "10001") + Path.DirectorySeparatorChar, Authentication.UserInfoDir);
        }

        [Fact]
        public void NetworkSettingLineKeepsItsFieldsAndTakesAnUnknownProxyTypeAsNone()
        {
            NetModel model = new NetModel();
            model.ToClass(",,Standard,,,,,,1,21");
            Assert.Equal(ServerVistorType.NoSetProxy, model.ProxyType);
            Assert.Equal("21", model.ServiceName);

            model.ToClass("127.0.0.1,18080,Socket5,127.0.0.1,1080");
            Assert.Equal(ServerVistorType.Socket5, model.ProxyType);
            Assert.Equal("1080", model.ProxyPort);
            Assert.Equal(string.Empty, model.ServiceName);
            Assert.Equal("127.0.0.1,18080,Socket5,127.0.0.1,1080,,,,,", model.ToString());
        }

        [Fact]
        public void ProxySettingRefusesABadPortAndSavesAGoodOne()
        {
            string root;
            using (ControlBaseForm main = CyriToApp.Start(out root))
            using (EMBaseForm host = new EMBaseForm())
            {
                ProxyCenter proxy = new ProxyCenter(host);
                host.Controls.Add(proxy);
                host.Show();
                CyriToApp.Field<ComboBox>(proxy, "typeBox").SelectedIndex = 1;
                CyriToApp.Field<TextBox>(proxy, "ipBox").Text = "127.0.0.1";
                CyriToApp.Field<TextBox>(proxy, "portBox").Text = "80a";
                Button ok = CyriToApp.Field<Button>(proxy, "okButton");

                Assert.Equal(new[] { "请填写代理地址和正确的端口(1-65535)" }, CyriToApp.WithDialogs(ok.PerformClick));
                Assert.False(File.Exists(Path.Combine(root, "temp", "ServerTest.txt")));

                CyriToApp.Field<TextBox>(proxy, "portBox").Text = "8080";
                ok.PerformClick();
                Assert.True(proxy.Result);
                Assert.Equal(",,Http,127.0.0.1,8080,,,,,", File.ReadAllText(Path.Combine(root, "temp", "ServerTest.txt")));
            }
        }

        [Fact]
        public void ReconnectDialogClosesOnlyThroughTheMainWindow()
        {
            string root;
            using (ControlBaseForm main = CyriToApp.Start(out root))
            using (ReconnectingForm form = new ReconnectingForm())
            {
                form.Show();
                form.closeButton_Click(null, null);
                Assert.False(form.IsClose);
                CyriToApp.Pump();
                Assert.True(form.IsClose);
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void NetworkReportNamesTheUserAndHidesTheProxyPassword()
        {
            string root;
            using (ControlBaseForm main = CyriToApp.Start(out root))
            {
                Authentication.UserName = "demo";
                // the report's 本地地址 asks two public hosts once and keeps the answer: the test gives it first
                typeof(global::DorsaTec.SocketStatusReport).GetField("localIP", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, "127.0.0.1");
                NetStateData data = new NetStateData();
                data.GetLocInfo();
                data.SocketStatusReportInfo.ProxyPassWord = "secret";
                string report = data.ToString();
                Assert.Contains("用户名:demo\r\n", report);
                Assert.Contains("本地地址:127.0.0.1\r\n", report);
                Assert.Contains("代理密码:******\r\n", report);
                Assert.DoesNotContain("secret", report);

                data.NetStateModeStyle = NetStateMode.Part;
                Assert.True(data.GetAllInfo());
                Assert.NotNull(data.SocketStatusReportInfo.ServiceStatus);
            }
        }

        [Fact]
        public void SpriteIsCutFromItsSheetAndAMissingSheetGivesNoImage()
        {
            string file = Path.Combine(TestFiles.NewDir(), "btn.png");
            using (System.Drawing.Bitmap sheet = new System.Drawing.Bitmap(30, 10))
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(sheet))
                {
                    g.Clear(System.Drawing.Color.Red);
                    g.FillRectangle(System.Drawing.Brushes.Blue, 10, 0, 10, 10);
                }
                sheet.Save(file);
            }
            using (System.Drawing.Bitmap hover = (System.Drawing.Bitmap)FOwCommon.GetImage(file, new System.Drawing.Point(10, 0), new System.Drawing.Size(10, 10)))
            {
                Assert.Equal(new System.Drawing.Size(10, 10), hover.Size);
                Assert.Equal(System.Drawing.Color.Blue.ToArgb(), hover.GetPixel(9, 9).ToArgb());
            }
            Assert.Null(FOwCommon.GetImage(file + ".none", System.Drawing.Point.Empty, new System.Drawing.Size(10, 10)));
        }

        [Fact]
        public void TabsPastTheRightEdgeAreReachedByTheArrowsAndTheSelectedOneIsShown()
        {
            using (EMTabControl tabs = new EMTabControl { Width = 300, Height = 100 })
            {
                for (int i = 0; i < 10; i++)
                {
                    tabs.TabPages.Add(new EMTabPage("第" + i + "页"));
                }
                tabs.SelectedTabPage = tabs.TabPages[9];
                // 当前页的标签头翻到左右箭头之左
                Assert.Contains(tabs.TabPages[9], Enumerable.Range(0, 300 - 2 * 16).Select(x => tabs.GetTabPageByPoint(new System.Drawing.Point(x, 10))));
                for (int i = 0; i < 9; i++)
                {
                    CyriToApp.Call(tabs, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 300 - 16 - 8, 10, 0));
                }
                CyriToApp.Call(tabs, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 10, 0));
                Assert.Same(tabs.TabPages[0], tabs.SelectedTabPage);
            }
        }

        [Fact]
        public void RemovingTheSelectedTabSelectsTheFirstAndReportsTheChange()
        {
            using (EMTabControl tabs = new EMTabControl())
            {
                EMTabPage a = new EMTabPage("a"), b = new EMTabPage("b");
                tabs.TabPages.AddRange(new[] { a, b });
                tabs.SelectedTabPage = b;
                EMTabPageChangedEventArgs seen = null;
                tabs.TabPageSelectionChanged += e => seen = e;

                tabs.RemoveTabPage(b);

                Assert.Same(a, tabs.SelectedTabPage);
                Assert.Same(a, seen.TabPage);
                Assert.True(a.Visible);
                Assert.Equal(0, tabs.SelectedTabPageIndex);
            }
        }
    }
}
