using System.Linq;
using DalsaVexDataCore;
using LorreNor;
using SolveZa.Base;
using Xunit;

namespace Client.Tests.SolveZa
{
    /// <summary>The stock page's right-hand information panel as its configuration lays it out.</summary>
    public class StockPageConfigTests
    {
        [Fact]
        public void InfoPanelLayout_IsSharedByItsMarkets_AndItsWidgetsAreMadeByName()
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            DataCenterCore dc = DataCenterCore.CreateInstance();
            InfoPanelLayout sh = dc.InfoPanelLayout[MarketType.SHALev1];
            Assert.Same(sh, dc.InfoPanelLayout[MarketType.SZALev1]);
            Assert.Equal(new[] { "stockname", "maimaidanglev1", "LineSplitter", "gaiyao" }, sh.Charts.Select(c => c.Name));
            Assert.True(sh.Charts[2].IsSplitter);
            // Charts inside the bottom tabs are tab charts; the tab names are the bottom tab ids of the market group.
            InfoPanelLayoutTab detail = sh.BottomTab.Tabs.Single(t => t.Name == "mingxi");
            Assert.Equal(InfoPanelLayoutChartLocation.BottomTabChart, detail.TabCharts[0].Location);
            Assert.Equal(sh.BottomTab.Tabs.Select(t => t.Name), dc.GetInfoPanelBottomTabData()["SHLv1"].Select(t => t.Id));
            Assert.Equal(6, dc.InfoPanelCharts["Level1"]["gaiyao"].Rows.Count);

            // Layout names are widget names; a name no widget has gives nothing.
            Assert.Equal("Gaiyao", ReflectService.GetService("gaiyao").GetType().Name);
            Assert.Equal("LineSplitter", ReflectService.GetService("LineSplitter").GetType().Name);
            Assert.Null(ReflectService.GetService("nosuchwidget"));
        }

        [Fact]
        public void FundMarket_GetsTheStockPanel_AndAsksForTheFundsQuoteAndDeals()
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            // an exchange fund (the quote server's SHFundLev1) is laid out like an A share, with its own chart group
            global::SolveZa.InfoPanel.InfoPanelContainer panel = new global::SolveZa.InfoPanel.InfoPanelContainer();
            panel.Market = MarketType.SHFundLev1;
            panel.SetCode(301, false);
            Assert.Contains(panel.Charts, c => c.GetType().Name == "Gaiyao");
            System.Collections.Generic.List<DataPacket> packets = panel.AddSubscribePacket();
            Assert.Contains(packets, p => p is ReqNOrderStockDetailLevel2DataPacket);
            Assert.Equal(301, packets.OfType<ReqDealSubscribeDataPacket>().Single().Code);
        }

        [Fact]
        public void WidgetsLaidOutWhileThePanelIsCovered_AreShownWithThePanel()
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            global::SolveZa.InfoPanel.InfoPanelContainer panel = new global::SolveZa.InfoPanel.InfoPanelContainer();
            panel.Active = true;
            panel.Market = MarketType.SHALev1;
            // 多周期 covers the panel; the next security's market lays out new widgets, which take the panel's state
            panel.Active = false;
            panel.Market = MarketType.SHFundLev1;
            Assert.All(panel.Charts, c => Assert.False(c.Active));
            // back on 分时 the widgets are active again: a widget's own redraw (new data) skips an inactive one
            panel.Active = true;
            Assert.All(panel.Charts, c => Assert.True(c.Active));
            // a market without a layout stops and drops the widgets (their timers)
            panel.Market = MarketType.Null;
        }
    }
}
