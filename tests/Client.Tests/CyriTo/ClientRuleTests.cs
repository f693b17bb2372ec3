using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CyriTo;
using DraviNix;
using Xunit;

namespace Client.Tests.CyriTo
{
    /// <summary>Rules of the client side of the data-host messaging and of the trade and export dialogs.</summary>
    [Collection("WinForms")]
    public class ClientRuleTests
    {
        /// <summary>Hands text to the window as WM_COPYDATA does (UTF-16, byte count in cbData).</summary>
        static void CopyData(Form window, string text)
        {
            IntPtr data = Marshal.StringToHGlobalUni(text);
            ClientSyncFrm.COPYDATASTRUCT cds = new ClientSyncFrm.COPYDATASTRUCT { dwData = (IntPtr)59, cbData = text.Length * 2, lpData = data };
            IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(cds));
            Marshal.StructureToPtr(cds, lParam, false);
            try
            {
                Message m = Message.Create(window.Handle, 0x4a, IntPtr.Zero, lParam);
                object[] args = { m };
                window.GetType().GetMethod("DefWndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, args);
            }
            finally
            {
                Marshal.FreeHGlobal(lParam);
                Marshal.FreeHGlobal(data);
            }
        }

        [Fact]
        public void SyncWindowKeepsTheReplyUnderItsRequestNumber()
        {
            using (ClientSyncFrm sync = new ClientSyncFrm())
            {
                ProcessMessage reply = new ProcessMessage { RequestID = 4711, RequestType = "FILTERONESECUSYNC", RequestString = "{\"SecurityInfo\":null}", SendPID = "EmHost" };
                CopyData(sync, reply.ToString());

                ProcessMessage kept = ClientSync.Messages[4711];
                Assert.Equal("FILTERONESECUSYNC", kept.RequestType);
                Assert.Equal("EmHost", kept.SendPID);
                ProcessMessage removed;
                ClientSync.Messages.TryRemove(4711, out removed);
            }
        }

        [Fact]
        public void ReplyGoesBackToTheSenderUnderTheSameNumber()
        {
            ProcessMessage request = new ProcessMessage { RequestID = 7, RequestType = "LOGIN", RequestString = "demo,demo123", SendPID = "EmStart_1", ReceivePID = "EmHost_1", MsgSyncType = 1 };
            ProcessMessage copy = new ProcessMessage();
            copy.ToClass(request.ToString());
            ProcessMessage reply = copy.Response();

            Assert.Equal("demo,demo123", copy.RequestString);
            Assert.Equal(new object[] { 7, "LOGIN", "EmHost_1", "EmStart_1", 1 }, new object[] { reply.RequestID, reply.RequestType, reply.SendPID, reply.ReceivePID, reply.MsgSyncType });
        }

        [Fact]
        public void WaitingRequestGivesUpWhenTheHostDoesNotAnswer()
        {
            string root;
            using (ControlBaseForm main = CyriToApp.Start(out root))
            {
                ClientCallBack.GetInstance().BeginSever();
                ProcessMessage asked = null;
                ClientCallBack.SeverMessageReceived = m => asked = m;
                ClientLoginService login = ClientCallBack.GetInstance().LoginService;
                int timeout = login.Timeout;
                login.Timeout = 300;
                try
                {
                    Assert.False(login.Logined());
                    Assert.Equal("ISLOGINED", asked.RequestType);
                    Assert.False(ClientSync.Messages.ContainsKey(asked.RequestID));
                }
                finally
                {
                    login.Timeout = timeout;
                    ClientCallBack.SeverMessageReceived = null;
                }
            }
        }

        [Fact]
        public void ManualTradeInstallRefusesAMissingProgramAndAWebAddressWithoutHttps()
        {
            string root;
            using (ControlBaseForm main = CyriToApp.Start(out root))
            using (EMBaseForm host = new EMBaseForm(false))
            {
                TradeUserInstall install = new TradeUserInstall(false, null);
                install.Tag = new SetTradeDataClass { Name = "示例证券" };
                host.Controls.Add(install);
                host.Show();

                install.textBox1.Text = root + "none.exe";
                Assert.Equal(new[] { "您输入的路径不存在, 请重新输入" }, CyriToApp.WithDialogs(() => CyriToApp.Call(install, "kOKButton_Click", null, null)));
                CyriToApp.Field<CheckBox>(install, "checkBox1").Checked = true;
                install.textBox1.Text = "http://trade.example/web";
                Assert.Equal(new[] { "您输入的网址不正确请检查，需Https开头。" }, CyriToApp.WithDialogs(() => CyriToApp.Call(install, "kOKButton_Click", null, null)));
                Assert.False(File.Exists(Path.Combine(root, "config", "TradeSetting", "InstalledSoftware.txt")));

                Directory.CreateDirectory(Path.Combine(root, "config", "TradeSetting"));
                install.textBox1.Text = "https://trade.example/web";
                CyriToApp.Call(install, "kOKButton_Click", null, null);
                Assert.Contains("\"FullName\":\"https://trade.example/web\"", File.ReadAllText(Path.Combine(root, "config", "TradeSetting", "InstalledSoftware.txt")));
                Assert.Single(host.Controls.OfType<SetTradeSuccessForm>());
            }
        }

        [Fact]
        public void TradeProgramWhoseFolderIsNotSplitByBackslashesAndRemoveWithoutAListLeaveTheProgramRunning()
        {
            string root;
            using (ControlBaseForm main = CyriToApp.Start(out root))
            {
                File.WriteAllText(root + "a.exe", "");
                File.WriteAllText(root + "b.exe", "");
                string setting = Path.Combine(root, "config", "TradeSetting", "InstalledSoftware.txt");
                Directory.CreateDirectory(Path.GetDirectoryName(setting));
                File.WriteAllText(setting, "[{\"Name\":\"甲\",\"FullName\":\"" + root + "a.exe\"},{\"Name\":\"乙\",\"FullName\":\"" + root + "b.exe\"}]");
                using (EMBaseForm host = new EMBaseForm(false))
                {
                    DelegateTradeFrom launcher = new DelegateTradeFrom();
                    host.Controls.Add(launcher);
                    host.Show();
                    KLinkButton first = new KLinkButton { Tag = new SetTradeDataClass { Name = "甲", FullName = root + "a.exe" } };
                    CyriToApp.Call(launcher, "linkButton_Click", first, new ObjectMouseEventArgs(first, null));
                    Assert.False(host.IsDisposed);
                }

                File.Delete(setting);
                UpdateDelegateTrade update = new UpdateDelegateTrade();
                CyriToApp.Call(update, "removeButton_Click", null, null);
            }
        }

        [Fact]
        public void DbfExportHoldsEveryRowInFieldsAsWideAsTheLongestValue()
        {
            DataTable table = new DataTable();
            table.Columns.Add("CODE");
            table.Columns.Add("NAME");
            table.Rows.Add("600901", "示例银行");
            table.Rows.Add("2", "钢");
            string file = Path.Combine(TestFiles.NewDir(), "out.dbf");

            ClientCallBack.GetInstance().ExportService.ExportDataTableToDBF(table, file);

            byte[] dbf = File.ReadAllBytes(file);
            Assert.Equal(2, BitConverter.ToInt32(dbf, 4));
            short headerLength = BitConverter.ToInt16(dbf, 8), recordLength = BitConverter.ToInt16(dbf, 10);
            Assert.Equal(1 + 6 + 8, recordLength);
            Assert.Equal(headerLength + 2 * recordLength + 1, dbf.Length);
            Assert.Equal("2     ", System.Text.Encoding.ASCII.GetString(dbf, headerLength + recordLength + 1, 6));
        }
    }
}
