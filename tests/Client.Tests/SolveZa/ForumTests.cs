using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EmQTCP;
using LorreNor;
using global::SolveZa.BBS;
using Xunit;
using Client.Tests.QuoteServer;

namespace Client.Tests.SolveZa
{
    /// <summary>The 股吧 tab's list: BBSManager asks the forum address of QuoteServer.xml (here the UpdateServer stand-in
    /// over stubdata/forum) for the code's posts.</summary>
    [Collection("WinForms")]
    public class ForumTests : IClassFixture<QuoteServerFixture>
    {
        public ForumTests(QuoteServerFixture f)
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            if (!DetailData.EmCodeToUnicode.ContainsKey("600901.SH"))
                Assert.NotNull(f.Ask<ResStockDictDataPacket>(new ReqStockDictDataPacket()));
        }

        [Fact]
        public void ForumList_ForACode_HoldsThatCodesPosts()
        {
            using (var forum = new UpdateServer.Server(TestFiles.BinPath("stubdata/forum")))
            {
                ConnectManager.ForumUrl = forum.Url;
                ManualResetEventSlim got = new ManualResetEventSlim();
                BBSManager.BBSReceived done = () => got.Set();
                BBSManager.OnBBSReceived += done;
                BBSManager.RequestData(DetailData.EmCodeToUnicode["600901.SH"]);
                Assert.True(got.Wait(60000));
                BBSManager.OnBBSReceived -= done;
                List<BBSItem> posts = BBSManager.BBSContent;
                Assert.Equal(4, posts.Count);
                Assert.True(posts[0].Fixed);
                Assert.Contains(posts, p => p.Title == "三季报净息差企稳，分红可期" && p.Author == "价值老张" && p.Click == "1834" && p.Answer == "46" && p.ShowTime == "12-13");
                Assert.All(posts, p => Assert.StartsWith(forum.Url + "news,600901,", p.Link));
            }
        }

        /// <summary>The stock is switched before the first code's list came back: the list holds the second code's posts only.</summary>
        [Fact]
        public void ForumList_AfterAQuickSwitch_HoldsOnlyTheLastCodesPosts()
        {
            using (var forum = new UpdateServer.Server(TestFiles.BinPath("stubdata/forum")))
            {
                ConnectManager.ForumUrl = forum.Url;
                CountdownEvent got = new CountdownEvent(2);
                BBSManager.BBSReceived done = () => got.Signal();
                BBSManager.OnBBSReceived += done;
                BBSManager.RequestData(DetailData.EmCodeToUnicode["600901.SH"]);
                BBSManager.RequestData(DetailData.EmCodeToUnicode["600902.SH"]);
                Assert.True(got.Wait(60000));
                BBSManager.OnBBSReceived -= done;
                Assert.Equal(new[] { "示例证券两融余额创新高" }, BBSManager.BBSContent.Select(p => p.Title));
            }
        }
    }
}
