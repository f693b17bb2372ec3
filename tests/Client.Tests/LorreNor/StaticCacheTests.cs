using System.IO;
using DalsaVexDataCore;
using EmQTCP;
using LorreNor;
using Xunit;

namespace Client.Tests.LorreNor
{
    public class StaticCacheTests
    {
        static StaticCacheTests()
        {
            QuoteFrames.Isolate();
        }

        private static FinanceInfo Finance(long zgb)
        {
            return new FinanceInfo { ZGB = zgb, LTAB = zgb / 2, EPSTTM = 0.5f, reportDate = 20231231 };
        }

        private static void Deliver(byte[] payload)
        {
            ConnectManager.CreateInstance().OnReceive(ConnectManager.DecodePayload(payload, null), null);
        }

        private static byte[] FinanceIncrement(int version, int code, FinanceInfo info)
        {
            return QuoteFrames.Payload(DataPacket.FamilyOrg, (int)FuncTypeOrg.IncrementFinance, 0, true, bw =>
            {
                bw.Write(version); bw.Write(false); bw.Write((byte)1); bw.Write(1);
                bw.Write((byte)OperateType.Update); bw.Write((long)code);
                info.Serialize(bw);
            });
        }

        [Fact]
        public void InitLoadsTheFinanceFileAndOnlyNewerIncrementsUpdateIt()
        {
            string dir = Path.Combine(PathUtilities.MDataPath, "quote");
            Directory.CreateDirectory(dir);
            using (BinaryWriter bw = new BinaryWriter(File.Create(Path.Combine(dir, "StockFinance.dat"))))
            {
                bw.Write(5); bw.Write(1); bw.Write(700020);
                Finance(1000000).Serialize(bw);
            }
            // A quote server answered earlier in this run may have loaded the cache already: start from none.
            typeof(FinanceStaticCache).GetField("_staticCache", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            // and not half made (CreateInstance waits for a cache while another one is being made)
            typeof(FinanceStaticCache).GetField("_isCreating", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
            DataCenterCore dc = DataCenterCore.CreateInstance();
            bool raised = false;
            dc.InitMarkets += (s, e) => raised = true;

            Deliver(QuoteFrames.Payload(DataPacket.FamilyOrg, (int)FuncTypeOrg.Init, 0, false, bw => bw.Write((short)InitOrgStatus.Finished)));

            Assert.True(raised);
            Assert.Equal(1000000L, DllImportHelper.GetFieldDataInt64(700020, FieldIndex.ZGB));
            Assert.Equal(500000L, DllImportHelper.GetFieldDataInt64(700020, FieldIndex.NetAShare));

            FinanceStaticCache cache = FinanceStaticCache.CreateInstance();
            Deliver(FinanceIncrement(5, 700020, Finance(2000000)));
            Assert.Equal(1000000L, cache.Cache[700020].ZGB);
            Deliver(FinanceIncrement(6, 700020, Finance(3000000)));
            int version;
            Assert.True(cache.TryGetLocalVersion(out version));
            Assert.Equal(6, version);
            Assert.Equal(3000000L, cache.Cache[700020].ZGB);
        }

        [Fact]
        public void ABHRelationAnswerFillsTheRelationCache()
        {
            ReqABHRelationDataPacket req = new ReqABHRelationDataPacket();
            byte[] answer = QuoteFrames.Answer(req, false, bw =>
            {
                bw.Write(1);
                bw.Write(700030L);                       // A share
                bw.Write((byte)1); bw.Write(700031L);    // its B share
                bw.Write((byte)1);                       // its H share
                bw.Write(700032L); QuoteFrames.GbkString(bw, "00999.HK"); QuoteFrames.GbkString(bw, "测试H"); bw.Write((short)MarketType.HK);
            });
            Assert.NotNull(ConnectManager.DecodePayload(answer, req));

            int id;
            ABHRelationCache cache = ABHRelationCache.CreateInstance();
            Assert.True(cache.TryGetAStockIDByHStock(700032, out id));
            Assert.Equal(700030, id);
            Assert.True(cache.TryGetBStockIDByAStock(700030, out id));
            Assert.Equal(700031, id);
            Assert.Equal(MarketType.HK, DllImportHelper.GetMarketType(700032));
            Assert.Equal(700032, DetailData.EmCodeToUnicode["00999.HK"]);
        }
    }
}
