using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using DraviNix;
using GalraNix.Entity;
using GalraNix.Manager;
using IxtaLio;
using IxtaLio.Entity;
using LanraVel;
using Microsoft.Office.Interop.Excel;
using Xunit;
using QS = QuoteServer;

namespace Client.Tests.IxtaLio
{
    public class EmQuotRtdTests
    {
        sealed class UpdateEvent : IRTDUpdateEvent
        {
            public readonly ManualResetEventSlim Notified = new ManualResetEventSlim();
            public void UpdateNotify() { Notified.Set(); }
        }

        /// <summary>
        /// An RTD cell: ConnectData gives the placeholder, the security lookup's reply (as the data process sends it) makes
        /// the server ask the HTTP quote service, and RefreshData then hands Excel the last price of the quote stand-in; also
        /// with only the stock interface's address set (the server's default without the settings file).
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Job1_RtdTopicGetsTheLastPriceAfterTheSecurityLookup(bool stockOnly)
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            global::GalraNix.Globals.ExcelGlobal._excelContext = new SynchronizationContext(); // the "Excel thread" the server posts UpdateNotify to
            var market = new QS.Market(QS.MarketData.Load(QS.MarketData.DefaultDir), 30);
            LoginStatues state = UserManager.UserState;
            using (RtdQuoteStandIn.Start(market, stockOnly))
            {
                UserManager.UserState = LoginStatues.AlreadyLogined;
                try
                {
                    var rtd = new EmQuotRtd();
                    var evt = new UpdateEvent();
                    Assert.Equal(1, rtd.ServerStart(evt));
                    ((Thread)typeof(EmQuotRtd).GetField("_requestThread", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).IsBackground = true;
                    Array topic = new object[] { "600901", "Now" };
                    bool getNew = false;
                    Assert.Equal("0.0000", rtd.ConnectData(7001, ref topic, ref getNew));
                    Assert.Equal(string.Empty, rtd.ConnectData(7001, ref topic, ref getNew)); // a topic is connected once

                    var reply = new ProcessMessage
                    {
                        RequestID = ClientCallBack.GetInstance().RequestID,
                        RequestType = "SEARCHMULITSECUINFOS",
                        RequestString = JSONHelper.SerializeObject(new SearchSecuInfosFromSecuCodeEventArgs(0,
                            new List<global::LanraVel.Security> { new global::LanraVel.Security { EmCode = "600901.SH", StrTypeCode = "1" } }))
                    };
                    Task.Run(() => ClientCallBack.GetInstance().Receive(reply));
                    Assert.True(evt.Notified.Wait(20000));

                    int n = 0;
                    Array values = rtd.RefreshData(ref n);
                    double expected = market.Quote(market.Data.Find("600901.SH")).Now;
                    Assert.True(n >= 1);
                    int i = 0;
                    for (; i < n && !Equals(values.GetValue(0, i), 7001); i++) { }
                    Assert.Equal(expected, Convert.ToDouble(values.GetValue(1, i)));
                    rtd.DisconnectData(7001);
                    rtd.ServerTerminate();
                }
                finally
                {
                    Client.Tests.IxtaLio.RtdQuoteStandIn.StopPolling();
                    UserManager.UserState = state;
                }
            }
        }

        /// <summary>
        /// A cell's subscribe and unsubscribe wait while a thread goes through the request list (the polling, lookup and
        /// response threads hold its lock), so the list does not change under them.
        /// </summary>
        [Fact]
        public void Job1_TopicsChangeTheRequestListOnlyWhenNoThreadReadsIt()
        {
            var rtd = new EmQuotRtd();
            typeof(EmQuotRtd).GetField("requestTopicIDList", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(rtd, new List<int>());
            var requests = (List<RTDRequest>)typeof(EmQuotRtd).GetField("_requestList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Task connect, disconnect;
            lock (requests)
            {
                connect = Task.Run(() => { Array topic = new object[] { "600901", "Now" }; bool getNew = false; rtd.ConnectData(7101, ref topic, ref getNew); });
                Assert.False(connect.Wait(500));
                Assert.DoesNotContain(requests, r => r.TopicID == 7101);
            }
            Assert.True(connect.Wait(5000));
            Assert.Contains(requests, r => r.TopicID == 7101);
            lock (requests)
            {
                disconnect = Task.Run(() => rtd.DisconnectData(7101));
                Assert.False(disconnect.Wait(500));
                Assert.Contains(requests, r => r.TopicID == 7101);
            }
            Assert.True(disconnect.Wait(5000));
            Assert.DoesNotContain(requests, r => r.TopicID == 7101);
        }
    }
}
