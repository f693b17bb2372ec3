using System.Collections.Generic;
using System.IO;
using EmQTCP;
using LorreNor;
using Xunit;

namespace Client.Tests.LorreNor
{
    public class PacketTests
    {
        static PacketTests()
        {
            QuoteFrames.Isolate();
        }

        [Fact]
        public void KLineRequestCodesItsBodyAndTheAnswerDecodesIntoTheStore()
        {
            ReqHisKLineOrgDataPacket req = new ReqHisKLineOrgDataPacket
            {
                Code = 700001,
                Cycle = KLineCycle.CycleWeek,
                DataRange = ReqKLineDataRange.StartDateToEndDate,
                StartDate = 20240101,
                EndDate = 20240131,
            };
            byte[] bytes = req.ToBytes();

            using (BinaryReader br = new BinaryReader(new MemoryStream(bytes)))
            {
                int len, func, msgId;
                byte family, flags;
                DataPacket.ReadHeader(br, out len, out family, out func, out msgId, out flags);
                Assert.Equal(bytes.Length - 4, len);
                Assert.Equal(DataPacket.FamilyOrg, family);
                Assert.Equal((int)FuncTypeOrg.HisKLineOrg, func);
                Assert.Equal(req.MsgId, msgId);
                Assert.Equal(700001L, br.ReadInt64());
                Assert.Equal((short)KLineCycleOrg.CycleWeek, br.ReadInt16());
                Assert.Equal((byte)ReqKLineDataRange.StartDateToEndDate, br.ReadByte());
                Assert.Equal(20240101, br.ReadInt32());
                Assert.Equal(20240131, br.ReadInt32());
            }

            byte[] answer = QuoteFrames.Answer(req, false, bw =>
            {
                bw.Write(700001L);
                bw.Write((short)KLineCycleOrg.CycleWeek);
                bw.Write(2);
                QuoteFrames.Bar(bw, 20240105, 150000, 10f, 11f, 9.5f, 10.8f, 1000, 10500.0);
                QuoteFrames.Bar(bw, 20240112, 150000, 10.8f, 12f, 10.5f, 11.5f, 2000, 22000.0);
            });
            ResHisKLineOrgDataPacket res = (ResHisKLineOrgDataPacket)ConnectManager.DecodePayload(answer, req);

            Assert.Equal(req.MsgId, res.MsgId);
            Assert.Equal(20240105, res.StartDate);
            OneKLineDataRec[] bars = DllImportHelper.GetKLineData(700001, KLineCycle.CycleWeek, IsDivideRightType.Non);
            Assert.Equal(2, bars.Length);
            Assert.Equal(11.5f, bars[1].Close);
            Assert.Equal(20240112, bars[1].Date);
        }

        [Fact]
        public void ReportPushReadsOnlyTheMaskedFieldsAndDerivesTheChange()
        {
            DllImportHelper.SetStockBasicField(700002, "600902.SH", (int)MarketType.SHALev1, "测试乙");
            ReqBlockReportDataPacket req = new ReqBlockReportDataPacket("001004");
            short[] fields = { (short)ReqFieldIndexOrg.Now, (short)ReqFieldIndexOrg.PreClose, (short)ReqFieldIndexOrg.Volume };

            byte[] full = QuoteFrames.Answer(req, false, bw =>
            {
                bw.Write((byte)0); bw.Write(0); bw.Write((byte)0); bw.Write(1);
                bw.Write((byte)fields.Length);
                foreach (short f in fields) bw.Write(f);
                bw.Write(7L);          // all three fields
                bw.Write(700002L);
                bw.Write(11f); bw.Write(10f); bw.Write(500L);
            });
            ResBlockReportDataPacket first = (ResBlockReportDataPacket)ConnectManager.DecodePayload(full, req);
            Assert.Equal(new List<int> { 700002 }, first.CodeList);
            Assert.Equal(0.1f, DllImportHelper.GetFieldDataSingle(700002, FieldIndex.DifferRange), 4);

            byte[] push = QuoteFrames.Answer(req, true, bw =>
            {
                bw.Write((byte)0); bw.Write(0); bw.Write((byte)1); bw.Write(1);
                bw.Write((byte)fields.Length);
                foreach (short f in fields) bw.Write(f);
                bw.Write(4L);          // bit 2 = first field (Now) only
                bw.Write(700002L);
                bw.Write(9f);
            });
            ResBlockReportDataPacket changed = (ResBlockReportDataPacket)ConnectManager.DecodePayload(push, req);

            Assert.True(changed.IsPush);
            Assert.Equal(new List<FieldIndex> { FieldIndex.Now }, changed.ChangedFields[700002]);
            Assert.Equal(500L, DllImportHelper.GetFieldDataInt64(700002, FieldIndex.Volume));
            Assert.Equal(-1f, DllImportHelper.GetFieldDataSingle(700002, FieldIndex.Difference), 4);
        }

        [Fact]
        public void TruncatedOrUnknownPayloadsDecodeToNothing()
        {
            ReqHisKLineOrgDataPacket req = new ReqHisKLineOrgDataPacket { Code = 700003 };
            byte[] answer = QuoteFrames.Answer(req, false, bw => { bw.Write(700003L); bw.Write((short)KLineCycleOrg.CycleDay); bw.Write(0); });
            byte[] truncated = new byte[answer.Length - 3];
            System.Array.Copy(answer, truncated, truncated.Length);

            Assert.Null(ConnectManager.DecodePayload(truncated, req));
            Assert.Null(ConnectManager.DecodePayload(QuoteFrames.Payload(9, 1, 1, false, bw => bw.Write(0)), null));
        }

        [Fact]
        public void PublicMarketOperationItemsDecodeEachInTurn()
        {
            ReqBondDashboardPublicMarketOpeartion req = new ReqBondDashboardPublicMarketOpeartion();
            byte[] answer = QuoteFrames.Answer(req, false, bw =>
            {
                bw.Write((byte)0); bw.Write(0); bw.Write((byte)0); bw.Write(2);
                bw.Write((byte)0);
                foreach (int date in new[] { 20240105, 20240112 })
                {
                    bw.Write(911L);
                    bw.Write(date); bw.Write(1.8f); bw.Write(200f);
                    QuoteFrames.GbkString(bw, "7D");
                    QuoteFrames.GbkString(bw, "RR");
                }
            });
            ResBondDashboardPublicMarketOpeartion res = (ResBondDashboardPublicMarketOpeartion)ConnectManager.DecodePayload(answer, req);

            Assert.Equal(new[] { "2024-01-05", "2024-01-12" }, res.BondPublicOpeartionList.ConvertAll(i => i.BondDate));
            Assert.All(res.BondPublicOpeartionList, i => Assert.Equal("7D", i.Period));
        }

        [Fact]
        public void RankRecordOfAnUnlistedTypeLeavesTheNextRecordAligned()
        {
            ReqRankOrgDataPacket req = new ReqRankOrgDataPacket("001004");
            byte[] answer = QuoteFrames.Answer(req, false, bw =>
            {
                bw.Write((byte)0); bw.Write(2); bw.Write((byte)0); bw.Write(91001004L); bw.Write(2);
                bw.Write((int)RankType.SH_SZFocus); bw.Write(700005L); bw.Write(10f); bw.Write(0.01);
                bw.Write((int)RankType.DiffRangeTop); bw.Write(700006L); bw.Write(20f); bw.Write(0.05);
            });
            ResRankOrgDataPacket res = (ResRankOrgDataPacket)ConnectManager.DecodePayload(answer, req);

            Assert.Equal(new List<int> { 700006 }, res.Data.RankData[RankType.DiffRangeTop]);
            Assert.Equal(0.05f, DllImportHelper.GetFieldDataSingle(700006, FieldIndex.DifferRange), 4);
        }

        [Fact]
        public void CodesConvertBetweenTheirForms()
        {
            ReqMarketType market;
            string shortCode;
            DataPacket.ParseCode("000001.SZ", out market, out shortCode);
            Assert.Equal(ReqMarketType.MT_SZ, market);
            Assert.Equal("000001", shortCode);
            DataPacket.ParseCode("600000", out market, out shortCode);
            Assert.Equal(ReqMarketType.MT_SH, market);

            int packed = ConvertCode.ConvertCodeToInt(System.Text.Encoding.ASCII.GetBytes("600000"), (byte)ReqMarketType.MT_SH);
            Assert.Equal("600000.SH", ConvertCode.ConvertIntToCode(packed));
            Assert.Equal("00700.HK", ConvertCodeOrg.ConvertLongToCode(ConvertCodeOrg.ConvertCodeToLong("00700.HK")));
            Assert.Null(DataPacket.GetEmCode(ReqMarketType.MT_NA, "600000"));
        }
    }
}
