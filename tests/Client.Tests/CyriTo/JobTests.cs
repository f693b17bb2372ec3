using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CyriTo;
using DraviNix;
using LanraVel;
using Xunit;

namespace Client.Tests.CyriTo
{
    /// <summary>A module of the module table: counts its LoadIn/LoadOut.</summary>
    public class PageModule : ControlBase
    {
        public int LoadIns, LoadOuts;

        public PageModule()
        {
            LoadIn += delegate { LoadIns++; };
            LoadOut += delegate { LoadOuts++; };
        }
    }

    /// <summary>One test per job of 048, each through its own window or class as the shell reaches it.</summary>
    [Collection("WinForms")]
    public class JobTests
    {
        [Fact]
        public void ProviderPickerListsEachNetworkOnceAndConfirmWritesTheChoice()
        {
            string root;
            using (ControlBaseForm main = CyriToApp.Start(out root))
            {
                File.Copy(TestFiles.BinPath("config/ServerList.json"), Path.Combine(root, "config", "ServerList.json"));
                using (NSPForm form = new NSPForm())
                {
                    form.Show();
                    CyriToApp.Pump();
                    DataGridView view = CyriToApp.Field<DataGridView>(form, "view");
                    Assert.Equal(new[] { "电信", "网通" }, view.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));

                    view.CurrentCell = view.Rows[1].Cells[0];
                    CyriToApp.Call(form, "confirm_Click", null, null);

                    Assert.Equal(",,Standard,,,,,,1,21", File.ReadAllText(Path.Combine(root, "temp", "ServerTest.txt")));
                    NetModel saved = new NetModel();
                    saved.ToClass(File.ReadAllText(Path.Combine(root, "temp", "ServerTest.txt")));
                    Assert.Equal("21", saved.ServiceName);
                }
            }
        }

        [Fact]
        public void ProviderPickerConfirmsTheSavedChoiceWithoutAClick()
        {
            string root;
            using (ControlBaseForm main = CyriToApp.Start(out root))
            {
                File.Copy(TestFiles.BinPath("config/ServerList.json"), Path.Combine(root, "config", "ServerList.json"));
                File.WriteAllText(Path.Combine(root, "temp", "ServerTest.txt"), ",,Standard,,,,,,1,21");
                using (NSPForm form = new NSPForm())
                {
                    form.Show();
                    CyriToApp.Pump();
                    CyriToApp.Call(form, "confirm_Click", null, null);

                    Assert.Equal(",,Standard,,,,,,1,21", File.ReadAllText(Path.Combine(root, "temp", "ServerTest.txt")));
                }
            }
        }

        [Fact]
        public void TradeLauncherDropsAProgramThatIsGoneAndOpensItsSetup()
        {
            string root;
            using (ControlBaseForm main = CyriToApp.Start(out root))
            {
                string setting = Path.Combine(root, "config", "TradeSetting", "InstalledSoftware.txt");
                Directory.CreateDirectory(Path.GetDirectoryName(setting));
                File.WriteAllText(setting, "[{\"Name\":\"示例证券\",\"FullName\":\"" + root + "gone.exe\",\"DownLoadName\":\"a.exe\",\"Type\":\"1\"}]");

                DelegateTradeFrom launcher = new DelegateTradeFrom();
                CyriToApp.Pump();

                Assert.False(launcher.IsShowForm);
                Assert.Equal("[]", File.ReadAllText(setting));
                EMBaseForm setup = Application.OpenForms.OfType<EMBaseForm>().Single(f => f.Controls.OfType<TradeSetupMode>().Any());
                Assert.Equal(1, setup.Controls.OfType<TradeSetupMode>().Single().Mode);
                setup.Close();
            }
        }

        [Fact]
        public void WebAddressOpensAWebWindowShowingTheAddress()
        {
            string root;
            using (ControlBaseForm main = CyriToApp.Start(out root))
            {
                main.OpenPage("资讯", "http://127.0.0.1:9/news.html", false);
                CyriToApp.Pump();

                EMBaseForm web = Application.OpenForms.OfType<EMBaseForm>().Single(f => f.Text == "资讯");
                Assert.Contains(web.Controls.Cast<Control>(), c => c.Text == "http://127.0.0.1:9/news.html" || c.GetType().FullName == "LorreLio.EMWebView");
                Assert.Empty(main.ModuleTabs.TabPages);
                web.Close();
            }
        }

        [Fact]
        public void WatchListSectorsAreSavedReadAndDeleted()
        {
            string dir = TestFiles.NewDir();
            string old = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try
            {
                Directory.CreateDirectory(Path.Combine("data", "BlockDetails"));
                DataTable codes = new DataTable("x");
                codes.Columns.Add("CODE");
                codes.Rows.Add("600901.SH");
                codes.Rows.Add("000002.SZ");

                OptionalSecurityOperation.AddSectorToLocal("自选1", codes);
                OptionalSecurityOperation.AddSectorToLocal("自选2", new DataTable());

                Assert.True(OptionalSecurityOperation.IsOptionalSecuritySaved);
                Assert.Equal(new[] { "600901.SH", "000002.SZ" }, OptionalSecurityOperation.GetSectorSecurity("自选1").Rows.Cast<DataRow>().Select(r => (string)r["CODE"]));
                OptionalSecurityOperation.DeleteSector("自选1");
                Assert.Null(OptionalSecurityOperation.GetSectorSecurity("自选1"));
                Assert.NotNull(OptionalSecurityOperation.GetSectorSecurity("自选2"));
            }
            finally
            {
                Environment.CurrentDirectory = old;
            }
        }

        [Fact]
        public void WatchListSaveIntoAMissingFolderIsNotReportedAsSaved()
        {
            string dir = TestFiles.NewDir();
            string old = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try
            {
                Directory.CreateDirectory(Path.Combine("data", "BlockDetails"));
                OptionalSecurityTypeHelper.Instance.SaveListToLocal(new List<string> { "自选1" });
                OptionalSecurityOperation.AddSectorToLocal("自选1", new DataTable());
                Assert.True(OptionalSecurityTypeHelper.Instance.IsSaved && OptionalSecurityOperation.IsOptionalSecuritySaved);

                Directory.Delete("data", true);
                OptionalSecurityTypeHelper.Instance.SaveListToLocal(new List<string> { "自选1" });
                OptionalSecurityOperation.AddSectorToLocal("自选2", new DataTable());
                Assert.False(OptionalSecurityTypeHelper.Instance.IsSaved);
                Assert.False(OptionalSecurityOperation.IsOptionalSecuritySaved);
            }
            finally
            {
                Environment.CurrentDirectory = old;
            }
        }

        [Fact]
        public void ClientMessagesReachTheHostInProcessAndTheRepliesComeBack()
        {
            string root;
            using (ControlBaseForm main = CyriToApp.Start(out root))
            {
                ClientCallBack client = ClientCallBack.GetInstance();
                client.BeginSever();
                List<ProcessMessage> atHost = new List<ProcessMessage>();
                // The data host, registered as 015's SeverCallBack does at Start: answers ISLOGINED on another thread.
                ClientCallBack.SeverMessageReceived = m =>
                {
                    lock (atHost) atHost.Add(m);
                    ProcessMessage reply = m.Response();
                    reply.RequestString = "10001,demo,x";
                    ThreadPool.QueueUserWorkItem(_ => client.Receive(reply));
                };
                try
                {
                    Assert.True(client.LoginService.Logined());
                    Assert.Equal("ISLOGINED", atHost.Single().RequestType);
                    Assert.Equal(AppHost.ClientName, atHost.Single().SendPID);

                    int state = 0;
                    Authentication.ConnectStateChangedEventHandle changed = r => state = r;
                    Authentication.ConnectStateChanged += changed;
                    client.Receive(new ProcessMessage { RequestType = "isConnectDataQueryResult", RequestString = "false|断开", MsgSyncType = 1 });
                    Authentication.ConnectStateChanged -= changed;
                    Assert.Equal(1, state);
                }
                finally
                {
                    ClientCallBack.SeverMessageReceived = null;
                }
            }
        }

        [Fact]
        public void RateBarFillsItsShareAndPictureFillsItsBounds()
        {
            using (KDrawingBoard board = new KDrawingBoard { Size = new Size(200, 40), BackColor = Color.White })
            using (Bitmap bar = Solid(Color.Red), back = Solid(Color.Blue), picture = Solid(Color.Lime))
            {
                board.AddControl(new KRate { Rectangle = new Rectangle(0, 0, 200, 20), Value = 25, BarImage = (Image)bar.Clone(), BarBackImage = (Image)back.Clone() });
                board.AddControl(new KPictureBox { Rectangle = new Rectangle(0, 20, 100, 20), Image = (Image)picture.Clone() });
                using (Bitmap shot = new Bitmap(200, 40))
                {
                    board.DrawToBitmap(shot, new Rectangle(0, 0, 200, 40));
                    Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(40, 10).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb(), shot.GetPixel(60, 10).ToArgb());
                    Assert.Equal(Color.Lime.ToArgb(), shot.GetPixel(90, 30).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), shot.GetPixel(110, 30).ToArgb());
                }
            }
        }

        [Fact]
        public void RateBarCountsFromItsMinimum()
        {
            using (KDrawingBoard board = new KDrawingBoard { Size = new Size(200, 20), BackColor = Color.White })
            using (Bitmap bar = Solid(Color.Red), back = Solid(Color.Blue))
            {
                board.AddControl(new KRate { Rectangle = new Rectangle(0, 0, 200, 20), Minimum = 100, Maximum = 200, Value = 150, BarImage = (Image)bar.Clone(), BarBackImage = (Image)back.Clone() });
                using (Bitmap shot = new Bitmap(200, 20))
                {
                    board.DrawToBitmap(shot, new Rectangle(0, 0, 200, 20));
                    Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(90, 10).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb(), shot.GetPixel(110, 10).ToArgb());
                }
            }
        }

        static Bitmap Solid(Color color)
        {
            Bitmap bitmap = new Bitmap(10, 10);
            using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(color);
            return bitmap;
        }

        [Fact]
        public void MainFormFactoryWaitsUntilTheMainWindowExists()
        {
            MainFormFactory.MainForm = null;
            ControlBaseForm seen = null;
            Thread reader = new Thread(() => seen = MainFormFactory.MainForm);
            reader.Start();
            Thread.Sleep(300);
            Assert.True(reader.IsAlive);

            string root;
            using (ControlBaseForm main = CyriToApp.Start(out root))
            {
                Assert.True(reader.Join(5000));
                Assert.Same(main, seen);
            }
        }

        [Fact]
        public void TaskTimesTakenBeforeTheWindowOpensAreShownInIt()
        {
            int id = 0;
            TaskHelper.StartProgress(ref id);
            TaskHelper.CloseProgress(id);
            TaskHelper.ShowWaste("板块对比", id);
            Assert.Contains(TaskHelper.RestoreWastes, w => w[0] == "板块对比");

            WasteForm form = TaskHelper.ShowWasteForm();
            CyriToApp.Pump();
            RichTextBox log = CyriToApp.Field<RichTextBox>(form, "rtbLog");
            Assert.StartsWith("板块对比用时", log.Text);
            Assert.Empty(TaskHelper.RestoreWastes);

            form.Close();
            Assert.False(form.Visible);
            Assert.False(form.IsDisposed);
            form.Dispose();
        }
    }
}
