using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using DraviNix;
using LanraVel;
using Xunit;

namespace Client.Tests.DraviNix
{
    /// <summary>The data host's jobs, reached by the client's ProcessMessage requests.</summary>
    [Collection("DraviNix")]
    [TestCaseOrderer("Client.Tests.DraviNix.ByName", "Client.Tests")]
    public class HostTests
    {
        private readonly HostFixture host;

        public HostTests(HostFixture host)
        {
            this.host = host;
        }

        [Fact]
        public void Job1_SignInAnswersCodesThenTheMenuAndKeepsIt()
        {
            Assert.Equal("true", host.Request("SETPROXY", ",,NoSetProxy,,0,,电信").RequestString);

            // 用户名|用户ID|状态|消息|菜单
            string[] wrong = host.Request("LOGIN", "demo,nopass").RequestString.Split('|');
            Assert.Equal("40", wrong[2]);
            Assert.Contains("用户名密码错误", wrong[3]);
            Assert.Equal("30", host.Request("LOGIN", "expired,expired123").RequestString.Split('|')[2]);

            string[] reply = host.Request("LOGIN", "demo,demo123").RequestString.Split(new[] { '|' }, 5);
            Assert.Equal(new[] { "demo", "10001", "100", "" }, new[] { reply[0], reply[1], reply[2], reply[3] });
            Assert.StartsWith("<UserModule>", reply[4]);
            Assert.Contains("url=\"EM://quoteloader?view=quotemainview&amp;container=qm_defaultview\"", reply[4]);
            Assert.Equal(reply[4], File.ReadAllText(Path.Combine(host.Root, "temp", "LayoutMenuCache.xml"), Encoding.UTF8));

            Assert.Contains("<Menu>", host.Request("GETMODULES", "demo,demo123").RequestString);
            Assert.Equal("10001,demo,demo123", host.Request("ISLOGINED", "").RequestString);
            host.Send("LOGINCOMPLETED", "");
            Assert.True(HostFixture.WaitUntil(() => SeverCallBack.GetInstance().LoginService.LoginCompleted));
        }

        [Fact]
        public void Job2_GlobalDataPackageIsDownloadedIntoSdataAndReconnects()
        {
            host.Send("LOGINED", "");

            Assert.True(HostFixture.WaitUntil(() => File.Exists(host.Sdata("packVersion722.txt"))));
            Assert.Equal(new WebClient().DownloadString(PublicPath.Instance.UriVer), File.ReadAllText(host.Sdata("packVersion722.txt")).Trim());
            Assert.Contains("016001$银行$016$", File.ReadAllText(host.Sdata("NecessaryData", "BLK_BLOCKTREE")));
            // 自定义 = the quote code the quote page loads by (101)
            Assert.Contains("600901.SH$示例银行$SLYH$600901$101}", File.ReadAllText(host.Sdata("KeySprite", "1")));

            // 数据已是最新：行情重连只通知客户端重载(RELOADQUOTO 2)
            host.ClearPushed();
            host.Send("PriceReConnect", "");
            Assert.Equal("2", host.WaitPushed("RELOADQUOTO").RequestString);

            host.Send("ReConnectDataQuery", "");
            Assert.Equal("true|", host.WaitPushed("isConnectDataQueryResult").RequestString);

            ProcessMessage globalFile = host.Request("GLOBALFILE", "DATA_REQUEST");
            Assert.True(JSONHelper.DeserializeObject<RemoteFileReceiveEventArgs>(globalFile.RequestString).IsSuccess);
        }

        [Fact]
        public void Job3_BlocksFromTheGlobalDataAndTheUsersWatchList()
        {
            host.ClearPushed();
            host.Send("RELOADKEYSPIRITANDBLOCK", "");
            Assert.NotNull(host.WaitPushed("RELOADBLOCKSUCCESS"));
            Assert.Equal("1", host.WaitPushed("RELOADQUOTO").RequestString);
            Assert.Equal("初始化板块数据成功。", JSONHelper.DeserializeObject<LoadBlockResultReceiveEventArgs>(host.Request("LOADBLOCKDATA", "").RequestString).Result);

            string[] trees = host.Request("GETBLOCKTREE", "7").RequestString.Split('?');
            Assert.Equal("7", trees[0]);
            Assert.Contains("016001$银行$016$", trees[1]);
            Assert.StartsWith("0.U$我的自选股$-100.U$", trees[2]);

            // 成分来源1取自存储，0(资金板块)取自StockBlockData下的文件
            Assert.Equal("9}016006$306001}016006}000902.SZ$范例电子$106$3}688901.SH$拟态芯片$110$1}~306001}600901.SH$示例银行$101$1}600902.SH$样本钢铁$102$1}000901.SZ$模拟地产$105$3}",
                host.Request("FILTERBLOCK", "9}016006$306001").RequestString);

            host.ClearPushed();
            Assert.Equal("5}True", host.Request("ADDUSERONESECURITY", "5?0.U?600903.SH?600903.SH$演示航空").RequestString);
            Assert.Equal("true|", host.WaitPushed("CHECKUSERBLOCKCHANGE").RequestString);
            Assert.Equal("6}True", host.Request("QUERYELEMENTIDISUSERBLOCK", "6?0.U?600903.SH").RequestString);
            Assert.Equal("600903.SH$演示航空}", File.ReadAllText(UserFile("CustomBlock", "0.U")));

            // 自选的分类(板块树记录的成分来源为2，如板块管理的新建分类)没有成分段，也不重复前一个板块的
            Assert.Equal("10}True", host.Request("UPDATEUSERBLOCKTREE", "10?" + trees[2] + "1.U$我的分类$-100.U$$$$1$2}?").RequestString);
            try
            {
                Assert.Equal("11}016006$1.U}016006}000902.SZ$范例电子$106$3}688901.SH$拟态芯片$110$1}",
                    host.Request("FILTERBLOCK", "11}016006$1.U").RequestString);
            }
            finally
            {
                Assert.Equal("12}True", host.Request("UPDATEUSERBLOCKTREE", "12?" + trees[2] + "?").RequestString);
            }
        }

        [Fact]
        public void Job4_SecurityAssistantSearchesTheGlobalDataIndex()
        {
            host.Send("RELOADKEYSPIRIT", "");
            Assert.Contains("初始化成功", JSONHelper.DeserializeObject<LoadSecuAsstReceiveEventArgs>(host.Request("LOADSECUDATA", "").RequestString).LoadMessage);

            // 关键字，检索范围128(按用户的分类设置)，分类页签
            string[] lines = host.Request("FILTERSECUASST", "600901`128`").RequestString.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            Assert.Equal("600901", lines[0]);
            Assert.Contains("600901.SH¶示例银行", lines);

            Security security = JSONHelper.DeserializeObject<SearchSecuInfoFromSecuCodeEventArgs>(host.Request("FILTERONESECUSYNC", "000902.SZ").RequestString).SecurityInfo;
            Assert.Equal(new[] { "000902.SZ", "000902", "范例电子", "沪深股票", "3" }, new[] { security.EmCode, security.SecurityCode, security.Chinese, security.Type, security.StrTypeCode });
            // 类型码是行情的证券类型：创业板是深 A（SZALev1），科创板是沪 A（SHALev1）
            Assert.Equal(((int)global::LorreNor.MarketType.SZALev1).ToString(), JSONHelper.DeserializeObject<SearchSecuInfoFromSecuCodeEventArgs>(host.Request("FILTERONESECUSYNC", "300901.SZ").RequestString).SecurityInfo.StrTypeCode);

            SearchSecuInfosFromSecuCodeEventArgs many = JSONHelper.DeserializeObject<SearchSecuInfosFromSecuCodeEventArgs>(host.Request("SEARCHMULITSECUINFOS", "600902.SH,nosuch,240901.IB").RequestString);
            Assert.Equal(new[] { "样本钢铁", "24示例国债01" }, many.LstSecurityInfos.ConvertAll(s => s.Chinese).ToArray());

            // 拼音简称，指定页签(沪深股票)
            Assert.Equal(new[] { "600903.SH$演示航空$103$1" }, JSONHelper.DeserializeObject<MatchSecuAsstReceiveEventArgs>(host.Request("MATCHSECUASST", "YSHK`tabHS").RequestString).MatchedLstSecuAsstData);
            FindSecuAsstReceiveEventArgs found = JSONHelper.DeserializeObject<FindSecuAsstReceiveEventArgs>(host.Request("FINDONESECUASST", "k1`399900`tabZS").RequestString);
            Assert.Equal("k1", found.FilterCode);
            // 自定义 is the quote code for every kind of security (an index the quote server does not carry: 0)
            Assert.Equal(new[] { "399900.SZ$示例成份指数$0$5" }, found.MatchedLstSecuAsstData);
        }

        [Fact]
        public void Job5_UserBlocksAreKeptOnTheServerAndRestored()
        {
            string file = UserFile("CustomBlock", "0.U");
            Assert.Equal("UserBlock\r\n1\r\ntrue", host.Request("USERDATAOPTIONS", "UserBlock\r\n1\r\n").RequestString);

            File.Delete(file);
            host.ClearPushed();
            Assert.Equal("UserBlock\r\n2\r\nTrue", host.Request("USERDATAOPTIONS", "UserBlock\r\n2\r\n").RequestString);
            Assert.NotNull(host.WaitPushed("USERBLOCKCHANGED"));
            Assert.Equal("600903.SH$演示航空}", File.ReadAllText(file));

            // 本机还没有自定义板块文件夹(如换了电脑)：下载时建好文件夹并写入
            Directory.Delete(Path.GetDirectoryName(file), true);
            Assert.Equal("UserBlock\r\n2\r\nTrue", host.Request("USERDATAOPTIONS", "UserBlock\r\n2\r\n").RequestString);
            Assert.Equal("600903.SH$演示航空}", File.ReadAllText(file));

            Assert.Contains("<UNIQUEID>10001</UNIQUEID>", host.Request("GetUserInfo", "demo").RequestString);
        }

        [Fact]
        public void Job6_TestMessagesAreAnsweredInTheSameProcess()
        {
            Assert.Equal("TestMessage", host.Request("TestMessage", "").RequestString);
            Assert.Equal("IsCloseEmStart", host.Request("ISCLOSEEMSTART", "").RequestString);

            new ServerTestService();
            ProcessMessage reply = host.Request("TestListenData+3", "ping");
            Assert.StartsWith("TestListenData+3服务端接收到得时间:", reply.RequestType);
            Assert.Equal("ping", reply.RequestString);
        }

        [Fact]
        public void Rules1_SignInAgainAnswersFromTheCachedMenuAndUnknownRequestsGetNoAnswer()
        {
            string[] again = host.Request("LOGIN", "demo,anything").RequestString.Split(new[] { '|' }, 5);
            Assert.Equal("100", again[2]);
            Assert.Equal(File.ReadAllText(Path.Combine(host.Root, "temp", "LayoutMenuCache.xml"), Encoding.UTF8), again[4]);

            Assert.Null(host.Request("NOSUCHREQUEST", "x", 2000));
            // 板块筛选的请求号以"}"结尾，没有时不应答
            Assert.Null(host.Request("FILTERBLOCK", "9", 2000));
        }

        [Fact]
        public void Rules2_WatchListMembersAreKeptOnceAndInTheGivenOrder()
        {
            Assert.Equal("1}False", host.Request("ADDUSERONESECURITY", "1?0.U?600903.SH?600903.SH$演示航空").RequestString);
            Assert.Equal("2}False", host.Request("ADDUSERONESECURITY", "2?0.U?600904.SH").RequestString);
            // 只给代码：名称由证券数据补上，短代码也能找到
            Assert.Equal("3?True", host.Request("ADDELEMENT2USERELEMENT", "3?0.U?600901").RequestString);
            Assert.Equal("4?False", host.Request("ADDELEMENT2USERELEMENT", "4?0.U?999999").RequestString);
            Assert.Equal("600901.SH$示例银行}600903.SH$演示航空}", File.ReadAllText(UserFile("CustomBlock", "0.U")));

            Assert.Equal("5?600901.SH}600901.SH$示例银行$101$1}", host.Request("FINDFIRSTBLOCKELEMENTS", "5?016002,016001?600901.SH").RequestString);
            Assert.Equal("6?016}016001$银行}016002$钢铁}016003$交通运输}016004$医药生物}016005$房地产}016006$电子}016007$食品饮料}016008$计算机}016009$电气设备}~", host.Request("FINDBLOCKIDANDNAMEBYBLOCKID", "6?016$6").RequestString);

            Assert.Equal("7}True", host.Request("SORTBLOCKELEMENTS", "7?0.U?600903.SH$600901.SH").RequestString);
            Assert.Equal("600903.SH$演示航空}600901.SH$示例银行}", File.ReadAllText(UserFile("CustomBlock", "0.U")));
            Assert.Equal("8}True", host.Request("DELETEUSERONESECURITYS", "8?0.U?600903.SH~600901.SH").RequestString);
            Assert.False(File.Exists(UserFile("CustomBlock", "0.U")));
            Assert.Equal("9}False", host.Request("QUERYELEMENTIDISUSERBLOCK", "9?0.U?600901.SH").RequestString);
        }

        [Fact]
        public void Rules3_SearchOrderAndRenames()
        {
            // 开头相同的在前(拼音简称SL...)，其次包含的(24SL...)；同等时按用户的分类先后(沪深股票、指数、债券)
            string[] lines = host.Request("FILTERSECUASST", "SL`128`").RequestString.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            Assert.Equal(new[] { "600901.SH¶示例银行", "000900.SH¶示例综合指数", "399900.SZ¶示例成份指数", "240901.IB¶24示例国债01", "240902.IB¶24示例国开02" },
                lines.Where((line, i) => i % 5 == 4).ToArray());
            Assert.Equal("ZZZZ", host.Request("FILTERSECUASST", "ZZZZ`128`").RequestString);
            Assert.Null(JSONHelper.DeserializeObject<SearchSecuInfoFromSecuCodeEventArgs>(host.Request("FILTERONESECUSYNC", "nosuch").RequestString).SecurityInfo);

            host.Send("UPDATESTOCKINFO", "600902.SH~新钢铁}");
            host.Send("UPDATESTOCKINFO2", "600902.SH~新钢铁$XGT}");
            Assert.Equal("1}016002}016002}600902.SH$新钢铁$102$1}", host.Request("FILTERBLOCK", "1}016002").RequestString);
            Assert.Equal("新钢铁", JSONHelper.DeserializeObject<SearchSecuInfoFromSecuCodeEventArgs>(host.Request("FILTERONESECUSYNC", "600902.SH").RequestString).SecurityInfo.Chinese);
            Assert.Equal(new[] { "600902.SH$新钢铁$102$1" }, JSONHelper.DeserializeObject<MatchSecuAsstReceiveEventArgs>(host.Request("MATCHSECUASST", "XGT`").RequestString).MatchedLstSecuAsstData);
        }

        [Fact]
        public void Rules4_DamagedBlockFilesLeaveTheLoadedBlocks()
        {
            string index = host.Sdata("StockBlockDataCombine", "BlockDetailTotalIndex");
            string kept = File.ReadAllText(index);
            try
            {
                File.WriteAllText(index, "016001$0$99999}");
                host.ClearPushed();
                host.Send("RELOADKEYSPIRITANDBLOCK", "");
                Assert.NotNull(host.WaitPushed("RELOADBLOCKSUCCESS"));
                Assert.Equal("2}016001}016001}600901.SH$示例银行$101$1}", host.Request("FILTERBLOCK", "2}016001").RequestString);
            }
            finally
            {
                File.WriteAllText(index, kept);
            }
        }

        [Fact]
        public void Rules5_AfterLogOutTheDataConnectionIsDownUntilReLogin()
        {
            try
            {
                host.Send("DATAQUERYLOGINOUT", "");
                host.ClearPushed();
                host.Send("ReConnectDataQuery", "");
                string reply = host.WaitPushed("isConnectDataQueryResult").RequestString;
                Assert.StartsWith("false|", reply);
                Assert.Contains("网络链接异常", reply);
            }
            finally
            {
                SeverCallBack.GetInstance().LoginService.DataQuery.ReLogin();
            }
        }

        [Fact]
        public void Rules6_ANewPackageOnTheServerIsPushedDownloadedAndLoaded()
        {
            host.ClearPushed();
            File.AppendAllText(Path.Combine(host.Root, "stubdata", "globaldata", "blocks.csv"), "016010,地产开发,016,AStock,1,IND_SECUINFO,INDUSTRY=房地产\n");

            // 全局数据服务的心跳(10秒)发现新版本并推送，数据进程下载、替换文件后重新加载板块
            Assert.NotNull(host.WaitPushed("RELOADBLOCKSUCCESS", 60000));
            Assert.Equal("3}016010}016010}000901.SZ$模拟地产$105$3}", host.Request("FILTERBLOCK", "3}016010").RequestString);
            Assert.Equal(new WebClient().DownloadString(PublicPath.Instance.UriVer), File.ReadAllText(host.Sdata("packVersion722.txt")).Trim());
        }

        [Fact]
        public void Rules7_SearchesAreAnsweredAfterTheMenuEntriesFailToLoad()
        {
            // the menu entries (type 999) are not there to load
            Assert.False(File.Exists(host.Sdata("KeySprite", "999")));
            host.Send("LOADMENUCOMPLETE", "");

            ProcessMessage reply = null;
            Thread client = new Thread(() => reply = host.Request("FILTERONESECUSYNC", "000902.SZ")) { IsBackground = true };
            client.Start();
            Assert.True(client.Join(30000));
            Assert.Equal("范例电子", JSONHelper.DeserializeObject<SearchSecuInfoFromSecuCodeEventArgs>(reply.RequestString).SecurityInfo.Chinese);
        }

        [Fact]
        public void Rules8_ABlockRequestRightAfterADownloadWaitsForTheReload()
        {
            ServerBlockService blocks = SeverCallBack.GetInstance().BlockService;
            string reply = null;
            // the request holds the host's lock before the reload the download starts can take it
            Thread client = new Thread(() =>
            {
                lock (SeverCallBack.secuLock)
                {
                    typeof(ServerBlockService).GetMethod("globalService_DownLoadEvent", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(blocks, new object[] { true });
                    reply = host.Request("GETBLOCKTREE", "7").RequestString;
                }
            }) { IsBackground = true };
            client.Start();
            Assert.True(client.Join(30000));
            Assert.Contains("016001$银行$016$", reply);
            Assert.True(blocks.BlockIsLoaded);
        }

        private string UserFile(params string[] parts)
        {
            return Path.Combine(Path.Combine(host.Root, "user", "login", "10001"), Path.Combine(parts));
        }
    }
}
