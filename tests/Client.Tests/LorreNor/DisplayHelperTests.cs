using LorreNor;
using Xunit;

namespace Client.Tests.LorreNor
{
    public class DisplayHelperTests
    {
        static DisplayHelperTests()
        {
            QuoteFrames.Isolate();
        }

        [Fact]
        public void FormatRulesShapeTheFieldText()
        {
            Assert.Equal("12.34", new CalculateRule(CalMethod.M, 0.01f, "F2").GetCalculatedString("1234"));
            Assert.Equal("0.50", new CalculateRule(CalMethod.C, 1f, "F2").GetCalculatedString("1.5"));
            Assert.Equal("5.00", new CalculateRule(CalMethod.D, 0f, "F2").GetCalculatedString("5"));
            Assert.Equal(string.Empty, new CalculateRule(CalMethod.A, 1f, "F2").GetCalculatedString("停牌"));
            Assert.Equal("+1.5", new PRule("$0").GetProfixedString("1.5"));
            Assert.Equal("-1.5", new PRule("$0").GetProfixedString("-1.5"));
            Assert.Equal("─", new ZeroRule(CompareTarget.I, FieldIndex.Now, ZeroTypeFlag.H).ZeroStr);
            Assert.True(new ZeroRule(CompareTarget.I, FieldIndex.Now, ZeroTypeFlag.E).IsZero("3", 0f));
        }

        [Fact]
        public void TrendPointsFollowTheTradingSessions()
        {
            DllImportHelper.SetStockBasicField(700040, "600040.SH", (int)MarketType.SHALev1, "测试丁");
            DllImportHelper.SetStockBasicField(700041, "00041.HK", (int)MarketType.HK, "测试港");

            Assert.Equal(241, TimeUtilities.GetTrendTotalPoint(700040));
            Assert.Equal(331, TimeUtilities.GetTrendTotalPoint(700041));
            Assert.Equal(-1, TimeUtilities.GetPointFromTime(92959, 700040));
            Assert.Equal(0, TimeUtilities.GetPointFromTime(93000, 700040));
            Assert.Equal(1, TimeUtilities.GetPointFromTime(93045, 700040));
            Assert.Equal(120, TimeUtilities.GetPointFromTime(120000, 700040));
            Assert.Equal(121, TimeUtilities.GetPointFromTime(130001, 700040));
            Assert.Equal(240, TimeUtilities.GetPointFromTime(153000, 700040));
            Assert.Equal(130100, TimeUtilities.GetTimeFromPoint(700040, 121));
            Assert.Equal(8, TimeUtilities.GetMintKLinePointOneDay(700040, KLineCycle.CycleMint30));
            Assert.Equal(100000, TimeUtilities.GetMintKLineTimeFromPoint(700040, 0, KLineCycle.CycleMint30));
        }

        [Fact]
        public void F9PageFollowsTheSecurityType()
        {
            DllImportHelper.SetStockBasicField(700042, "600042.SH", (int)MarketType.SHALev1, "测试戊");
            DllImportHelper.SetStockBasicField(700043, "000043.SH", (int)MarketType.SHINDEX, "测试指数");
            string title;

            Assert.Equal("http://app.example/html_f9/index.html?securitycode=600042.sh", F9Uitlity.GetPath(700042, out title));
            Assert.Contains("股票", title);
            Assert.Equal(string.Empty, F9Uitlity.GetPath(700043, out title));
        }
    }
}
