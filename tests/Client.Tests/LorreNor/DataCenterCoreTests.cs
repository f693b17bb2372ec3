using System.Collections.Generic;
using System.IO;
using DalsaVexDataCore;
using EmQTCP;
using LorreNor;
using Xunit;

namespace Client.Tests.LorreNor
{
    public class DataCenterCoreTests
    {
        static DataCenterCoreTests()
        {
            QuoteFrames.Isolate();
        }

        private static void Deliver(byte[] payload, DataPacket request)
        {
            ConnectManager.CreateInstance().OnReceive(ConnectManager.DecodePayload(payload, request), request);
        }

        private static void Point(BinaryWriter bw, int time, float price, int volume)
        {
            bw.Write(time); bw.Write(price); bw.Write(volume); bw.Write(price * volume * 100.0);
            bw.Write(price); bw.Write(volume / 2); bw.Write(volume / 2); bw.Write(1);
        }

        [Fact]
        public void TrendAnswerIsStoredAndItsPushesMergeIntoIt()
        {
            DataCenterCore dc = DataCenterCore.CreateInstance();
            DllImportHelper.SetStockBasicField(700050, "600050.SH", (int)MarketType.SHALev1, "测试己");
            ReqTrendOrgDataPacket req = new ReqTrendOrgDataPacket { Code = 700050, Date = 20240105 };

            Deliver(QuoteFrames.Answer(req, false, bw =>
            {
                bw.Write(700050L); bw.Write(10.5f); bw.Write(10f); bw.Write(9.9f); bw.Write(10f); bw.Write(20240105);
                bw.Write((short)0);
                bw.Write((short)2);
                Point(bw, 93000, 10f, 100);
                Point(bw, 93100, 10.1f, 200);
            }), req);
            Deliver(QuoteFrames.Answer(req, true, bw =>
            {
                bw.Write(700050L); bw.Write(10.6f); bw.Write(10f); bw.Write(9.9f); bw.Write(10f); bw.Write(20240105);
                bw.Write((short)0);
                bw.Write((short)1);
                Point(bw, 133000, 10.4f, 300);
            }), req);

            OneDayTrendDataRec trend = dc.GetTrendData(700050);
            Assert.Same(trend, dc.GetTrendData(700050, 20240105));
            Assert.Equal(241, trend.MintDatas.Length);
            Assert.Equal(10.1f, trend.MintDatas[1].Price);
            Assert.Equal(10.4f, trend.MintDatas[150].Price);
            Assert.Equal(10.6f, trend.High);
            Assert.Equal(150, dc.GetLastTrendPoint(700050));
            Assert.Null(dc.GetTrendData(700050, 20240104));
        }

        [Fact]
        public void CodeListsSortByFieldWithEmptyValuesLast()
        {
            DataCenterCore dc = DataCenterCore.CreateInstance();
            DllImportHelper.SetStockBasicField(700061, "600061.SH", (int)MarketType.SHALev1, "甲");
            DllImportHelper.SetStockBasicField(700062, "600062.SH", (int)MarketType.SHALev1, "乙");
            DllImportHelper.SetStockBasicField(700063, "600063.SH", (int)MarketType.SHALev1, "丙");
            DllImportHelper.SetFieldData(700061, FieldIndex.DifferRange, -0.02f);
            DllImportHelper.SetFieldData(700062, FieldIndex.DifferRange, 0.05f);
            List<int> codes = new List<int> { 700063, 700061, 700062 };

            Assert.Equal(new List<int> { 700062, 700061, 700063 }, dc.GetQuoteCodeList(codes, FieldIndex.DifferRange, SortMode.Mode_DESC));
            Assert.Equal(new List<int> { 700061, 700062, 700063 }, dc.GetQuoteCodeList(codes, FieldIndex.DifferRange, SortMode.Mode_ASC));
            Assert.Equal(new List<int> { 700061, 700062, 700063 }, dc.GetQuoteCodeList(codes, FieldIndex.Name, SortMode.Mode_Code));
            Assert.Null(dc.GetQuoteCodeList(null, FieldIndex.Now, SortMode.Mode_ASC));
        }

        [Fact]
        public void BlockMembersComeFromTheBlockReportAnswer()
        {
            DataCenterCore dc = DataCenterCore.CreateInstance();
            List<int> received = null;
            dc.GetBlockStockListOrg("BK0999", (block, stocks) => received = stocks);   // not a numeric id: nothing is sent
            dc.GetBlockStockListOrg("001099", (block, stocks) => received = stocks);
            lock (DetailData.EmCodeToUnicode)
                DetailData.EmCodeToUnicode["001099.BK"] = 700099;   // the block's index
            int msgId = new DataPacket().MsgId - 1;
            Assert.Null(received);

            Deliver(QuoteFrames.Payload(DataPacket.FamilyOrg, (int)FuncTypeOrg.BlockReport, msgId, false, bw =>
            {
                bw.Write((byte)0); bw.Write(0); bw.Write((byte)0); bw.Write(2);
                bw.Write((byte)1); bw.Write((short)ReqFieldIndexOrg.Code);
                bw.Write(1L); bw.Write(700071L); QuoteFrames.GbkString(bw, "600071.SH");
                bw.Write(1L); bw.Write(700072L); QuoteFrames.GbkString(bw, "600072.SH");
            }), null);

            Assert.Equal(new List<int> { 700071, 700072 }, received);
            // The members' 所属板块 (RelateIndexCode) gain the block's index, which counts them.
            Assert.Equal(new List<int> { 700099 }, DllImportHelper.GetFieldDataListInt(700071, FieldIndex.RelateIndexCode));
            Assert.Equal(2, DllImportHelper.GetFieldDataInt32(700099, FieldIndex.TotalStockNumber));
            List<int> again = null;
            dc.GetBlockStockListOrg("001099", (block, stocks) => again = stocks);
            Assert.Equal(received, again);
        }

        [Fact]
        public void KLineAnswerRaisesTheArrivalFlag()
        {
            DataCenterCore dc = DataCenterCore.CreateInstance();
            ReqMintKLineOrgDataPacket req = new ReqMintKLineOrgDataPacket { Code = 700080, Cycle = KLineCycle.CycleMint5 };
            dc.SetKLineReqBackFlag(700080, KLineCycle.CycleMint5, false);

            Deliver(QuoteFrames.Answer(req, false, bw =>
            {
                bw.Write(700080L); bw.Write((short)KLineCycleOrg.CycleMint5); bw.Write(1);
                QuoteFrames.Bar(bw, 20240105, 93500, 10f, 10.2f, 9.9f, 10.1f, 500, 5050.0);
            }), req);

            Assert.True(dc.GetKLineReqBackFlag(700080, KLineCycle.CycleMint5));
            Assert.False(dc.GetKLineReqBackFlag(700080, KLineCycle.CycleDay));
            Assert.Equal(93500, dc.GetKLineData(700080, KLineCycle.CycleMint5)[0].Time);
        }
    }
}
