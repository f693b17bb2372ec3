using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CyriTo;
using DraviNix;
using LanraVel;
using PriroVel;
using PriroVel.Common;
using PriroVel.Data;
using Xunit;

namespace Client.Tests.PriroVel
{
    /// <summary>
    /// The security assistant as a screen uses it: a text box whose TextChanged calls SecuAsstAPI.Show and whose
    /// KeyDown calls SecuAsstAPI.KeyDownEvent; the host is answered in-process (ClientCallBack.SeverMessageReceived).
    /// </summary>
    [Collection("WinForms")]
    public class SecuAsstTests : IDisposable
    {
        // The host's answers: code, name, pinyin initials
        static readonly string[][] Rows = {
            new[] { "600901.SH", "示例银行", "SLYH" }, new[] { "600902.SH", "样本钢铁", "YBGT" },
            new[] { "000901.SZ", "模拟地产", "MNDC" }, new[] { "000900.SH", "示例综合指数", "SLZHZS" } };

        static readonly string AppDir = TestFiles.NewDir() + "/";
        static readonly List<string> Requests = new List<string>();

        class Screen : Form, ISecurityCallBack
        {
            public readonly TextBox Box = new TextBox();
            public readonly List<Security> Picked = new List<Security>();
            public SecuAsstBlockType BlockType = SecuAsstBlockType.ALL;

            public Screen()
            {
                Controls.Add(Box);
                Box.TextChanged += (s, e) => SecuAsstAPI.Show(Box, this, this, BlockType);
                Box.KeyDown += (s, e) => SecuAsstAPI.KeyDownEvent(Box, e);
            }

            public void SecurityCallBack(Security security)
            {
                Picked.Add(security);
            }
        }

        static SecuAsstTests()
        {
            Directory.CreateDirectory(AppDir + "config/SecuAsst");
            File.Copy(TestFiles.BinPath("config/SecuAsst/SecuAsstUserConfig.xml"), AppDir + "config/SecuAsst/SecuAsstUserConfig.xml");
            if (ServiceHelper.GetService<IApp>() == null) new ControlBaseForm();
            ClientCallBack.GetInstance().BeginSever();
        }

        // Matches the keyword in the code or the pinyin like the host's FILTERSECUASST and answers FILTERONESECUSYNC.
        static void Host(ProcessMessage m)
        {
            ProcessMessage r = m.Response();
            if (m.RequestType == "FILTERSECUASST")
            {
                Requests.Add(m.RequestString);
                string key = m.RequestString.Split('`')[0];
                StringBuilder sb = new StringBuilder(key);
                int i = 0;
                foreach (string[] row in Rows)
                {
                    string field = new[] { row[0], row[2] }.FirstOrDefault(f => f.Contains(key));
                    if (field == null) continue;
                    var d = new MatchResultData { MatchStartPostion = field == key ? -1 : field.IndexOf(key), MatchFiledValue = field, Value = row[0] + "¶" + row[1], Tag = "沪深股票", Index = i++ };
                    sb.Append("\r\n").Append(d.ToString());
                }
                r.RequestString = sb.ToString();
            }
            else
            {
                string[] row = Rows.FirstOrDefault(x => x[0] == m.RequestString);
                r.RequestString = JSONHelper.SerializeObject(new SearchSecuInfoFromSecuCodeEventArgs(row == null ? null : new Security { EmCode = row[0], Chinese = row[1] }));
            }
            ClientCallBack.GetInstance().Receive(r);
        }

        readonly Screen screen = new Screen();
        // The process-wide host hook and program paths, given back after each test
        readonly ClientCallBackFrm.MessageReceivedHandler realHost = ClientCallBack.SeverMessageReceived;
        readonly IPathHelper realPaths = ServiceHelper._pathHelper;

        public SecuAsstTests()
        {
            ServiceHelper._pathHelper = new PathHelper { AppDir = AppDir };
            ClientCallBack.SeverMessageReceived = Host;
            if (Directory.Exists(AppDir + "user")) Directory.Delete(AppDir + "user", true);
            screen.Show();
            Requests.Clear();
        }

        public void Dispose()
        {
            screen.Box.Text = "";
            screen.Dispose();
            ClientCallBack.SeverMessageReceived = realHost;
            ServiceHelper._pathHelper = realPaths;
        }

        static void Pump()
        {
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        List<string> Type(string text)
        {
            screen.Box.Text = text;
            Pump();
            return SecuAsstAPI.Form.Seclist.Select(d => d.StockCode).ToList();
        }

        void Key(Keys key)
        {
            SecuAsstAPI.KeyDownEvent(screen.Box, new KeyEventArgs(key));
        }

        [Fact]
        public void TypingACodeOrPinyinPrefixShowsTheMatchingSecurities()
        {
            Assert.Equal(new[] { "600901.SH", "600902.SH" }, Type("60"));
            Assert.True(SecuAsstAPI.Form.Visible);
            Assert.Equal(new[] { "600901.SH", "000900.SH" }, Type("sl"));
            Assert.Equal("示例银行", SecuAsstAPI.Form.Seclist[0].StockName);
        }

        [Fact]
        public void ChoosingARowCallsBackWithThatSecurity()
        {
            Type("60");
            Key(Keys.Down);
            Key(Keys.Enter);
            Assert.Equal("600902.SH", screen.Picked.Single().EmCode);
            Assert.Equal("样本钢铁", screen.Picked.Single().Chinese);
            Assert.False(SecuAsstAPI.Form.Visible);
        }

        [Fact]
        public void ConfigLoadsFromTheDefaultFileAndThenTheUsersFile()
        {
            string userDir = Authentication.UserInfoDir + "SecuAsst";
            List<SecuAsstUserConfig> config = Utility.GetUserConfigData(userDir);
            Assert.Equal(16, config.Count);
            Assert.Equal("tabHS", config[0].SecuCategoryKey);
            screen.BlockType = SecuAsstBlockType.gu | SecuAsstBlockType.fund;
            Type("60");
            Assert.Equal(new[] { "全部", "沪深股票", "基金" }, SecuAsstAPI.Form.TabTexts);

            // The user's file hides 基金: one category is left, so only 全部
            config.First(c => c.SecuCategoryName == "基金").IsVisiable = false;
            Assert.True(Utility.SaveUserConfigData(userDir + "/SecuAsstUserConfig.xml", new SecuAsstUserConfigInfo { LstSecuAsstUserConfig = config }));
            Assert.False(Utility.GetUserConfigData(userDir).Single(c => c.SecuCategoryKey == "tabJJ").IsVisiable);
            screen.BlockType = SecuAsstBlockType.gu | SecuAsstBlockType.fund | SecuAsstBlockType.sanban;
            Type("600");
            Assert.Equal(new[] { "全部", "沪深股票", "三板股票" }, SecuAsstAPI.Form.TabTexts);

            // Reset: the default file is copied over the user's
            Assert.True(Utility.DefaultSecuConfigData().Single(c => c.SecuCategoryKey == "tabJJ").IsVisiable);
            Assert.True(Utility.GetUserConfigData(userDir).Single(c => c.SecuCategoryKey == "tabJJ").IsVisiable);
        }

        [Fact]
        public void TheBlockTypeNamesTheCategoriesSearchedAndATabSearchesItsOwn()
        {
            screen.BlockType = SecuAsstBlockType.Bond;
            Type("60");
            Assert.Equal("60`32`tabZQ", Requests.Last());
            Assert.Equal(new[] { "全部" }, SecuAsstAPI.Form.TabTexts);

            screen.BlockType = SecuAsstBlockType.HSSBReport;
            Type("600");
            Assert.Equal("600`3`tabHS;tabSB", Requests.Last());
            SecuAsstAPI.Form.SelectTab(2);
            Assert.Equal("600`2`tabSB", Requests.Last());

            screen.BlockType = SecuAsstBlockType.ALLCATEGORY;
            Type("6");
            Assert.Equal("6`128`", Requests.Last());
            Assert.Equal(17, SecuAsstAPI.Form.TabTexts.Count);
        }

        [Fact]
        public void NoMatchShowsAnEmptyListAndEnterClosesWithoutACallBack()
        {
            Assert.Empty(Type("ZZZ"));
            Assert.True(SecuAsstAPI.Form.Visible);
            Key(Keys.Enter);
            Assert.False(SecuAsstAPI.Form.Visible);
            Assert.Empty(screen.Picked);

            // Clearing the box closes the assistant; keys then go to the box
            Type("60");
            screen.Box.Text = " ";
            Assert.False(SecuAsstAPI.Form.Visible);
            Key(Keys.Enter);
            Assert.Empty(screen.Picked);
        }

        [Fact]
        public void ABoxAtTheScreensRightEdgeKeepsTheListOnTheScreen()
        {
            // like the main window's keyboard wizard box: at the right of a window at the right of the screen
            Rectangle area = System.Windows.Forms.Screen.FromControl(screen).WorkingArea;
            screen.Location = new Point(area.Right - screen.Width, area.Top);
            screen.Box.Left = screen.ClientSize.Width - screen.Box.Width;
            Type("60");
            Assert.True(SecuAsstAPI.Form.Right <= area.Right, SecuAsstAPI.Form.Bounds + " " + area);
        }

        [Fact]
        public void AnAnswerForAnEarlierKeywordIsNotShown()
        {
            Type("60");
            SecuAsstAPI.Form.Filter("YB");
            ClientCallBack.GetInstance().Receive(new ProcessMessage { RequestType = "FilterSecuAsst", RequestString = "6" });
            Pump();
            Assert.Equal(new[] { "600902.SH" }, SecuAsstAPI.Form.Seclist.Select(d => d.StockCode));
        }

        [Fact]
        public void ABadUserConfigFileGivesNoCategoriesAndOnlyTheAllTab()
        {
            string userDir = Authentication.UserInfoDir + "SecuAsst";
            Directory.CreateDirectory(userDir);
            File.WriteAllText(userDir + "/SecuAsstUserConfig.xml", "<SecuAsstUserConfigInfo><LstSecuAsstUserConfig>");
            Assert.Empty(Utility.GetUserConfigData(userDir));
            screen.BlockType = SecuAsstBlockType.gu | SecuAsstBlockType.fund;
            Assert.Equal(new[] { "600901.SH", "600902.SH" }, Type("60"));
            Assert.Equal(new[] { "全部" }, SecuAsstAPI.Form.TabTexts);
        }

        [Fact]
        public void ADrawRecordReadBackWithAnEmptyPartSerialisesAgain()
        {
            var record = new SecuAsstDrawData { MiddleData = new SecuAsstDrawSingleData { StrValue = "60", IsMatchWord = true },
                PostData = new SecuAsstDrawSingleData { StrValue = "0901" }, StockCode = "600901.SH", StockName = "示例银行", Value = "600901.SH", Tag = "沪深股票" };
            byte[] bytes = record.FieldsToByte();
            var read = new SecuAsstDrawData();
            Assert.Equal(bytes.Length, read.ByteToFields(bytes, 0));
            Assert.Null(read.PreData.StrValue);
            Assert.Equal(bytes, read.FieldsToByte());
        }

        [Fact]
        public void RemovingATabTakesItsOwnHeaderAndContentAndKeepsTheSelection()
        {
            using (var tabs = new TabControlRe())
            {
                Label[] contents = Enumerable.Range(0, 3).Select(i => new Label { Text = "c" + i }).ToArray();
                SecuTabPage[] pages = contents.Select((c, i) => new SecuTabPage("t" + i, c)).ToArray();
                foreach (SecuTabPage page in pages) tabs.Add(page);
                tabs.SelectTab(2);

                // a tab before the selected one
                tabs.Remove(0);
                Assert.Equal(new[] { pages[1], pages[2] }, tabs.ListTabPages);
                Assert.NotNull(pages[1].Parent);
                Assert.Same(pages[1].Parent, pages[2].Parent);
                Assert.Equal(new[] { contents[1], contents[2] }, tabs.TabPages.Cast<Control>().OrderBy(c => c.Text));
                Assert.Equal(1, tabs.SelectedIndex);
                Assert.Same(contents[2], tabs.SelectedTab);

                // the selected last tab
                tabs.Remove(1);
                tabs.SelectTab(0);
                Assert.Same(contents[1], tabs.SelectedTab);
                Assert.True(pages[1].isSelect);
            }
        }

        [Fact]
        public void TheSecurityListFileIsReadByItsEmCodeColumn()
        {
            string[] columns = { "STR_EMCODE", "STR_ENGLISHABRIDGE", "STR_ENGLISH", "STR_CHINESEABRIDGE", "STR_CHINESE", "STR_SHORTCUT",
                "STR_USERDEFINE", "STR_URL", "STR_REMARK", "STR_TYPE", "STR_SECURITYCODE", "STR_MARKETRELEATION", "STR_TYPECODE",
                "STR_MARKETCODE", "INT_ORDERNUM", "STR_SECURITYVARIETYCODE" };
            string[] header = columns.Concat(Enumerable.Range(0, 7).Select(i => "X" + i)).ToArray();
            string[] row = { "600901.SH", "", "", "SLYH", "示例银行", "", "", "", "", "沪深股票", "600901", "", "1", "SH", "1", "", "", "", "", "", "", "", "" };
            string file = Path.Combine(TestFiles.NewDir(), "KeySprite");
            File.WriteAllLines(file, new[] { string.Join("◎", header), string.Join("◎", row), "short◎line" });
            Security security = Utility.GetSecurityInfo(file)["沪深股票"].Single();
            Assert.Equal("600901.SH", security.EmCode);
            Assert.Equal("SLYH", security.ChineseAbridge);
            Assert.Equal("600901", security.SecurityCode);
        }
    }
}
