// Stand-in for the product's quote server (see Service.cs): the securities of other markets in securities.csv (B and H
// shares, ...) and the A/B/H relation, from quote/pairs.csv: emCode (a B or H share), aShare (the A share of the same
// company), toRmb (yuan per unit of its trading currency, sent as the HKDToRMB field the price-ratio grids multiply by);
// and the financial-futures relation, from quote/cfe.csv: index (an index emCode), stockBlock (the block of its stocks),
// futureBlock (the block of its futures), future (the emCode of its main contract); and the option blocks, from
// quote/options.csv, one row per option (a 认购 or 认沽 row of securities.csv): emCode, underlying (an emCode), blockType
// (1 股票期权, 2 股指期权), month (expiry month yyyyMM, nearest first), block (the numeric id of the block of the month's
// options of the underlying, served like a block of blocks.csv), strike (sent as the ExercisePrice field), openInterest
// (the OpenInterest field; this and the value/risk fields in ServiceOptions.cs); and the latest report of each A share,
// from quote/finance.csv: emCode, reportDate, revenue, netProfit, netAssets (yuan; the finance fields are computed from them).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LorreNor;

namespace QuoteServer
{
    public partial class MarketData
    {
        /// <summary>B/H share emCode -> (A share emCode, yuan per unit of its currency).</summary>
        public readonly Dictionary<string, KeyValuePair<string, double>> Pairs = new Dictionary<string, KeyValuePair<string, double>>();

        /// <summary>cfe.csv rows: index emCode, stock block id, futures block id, main contract emCode.</summary>
        public readonly List<string[]> FutureRelations = new List<string[]>();

        /// <summary>options.csv rows: underlying emCode, option block type, expiry month, month block id.</summary>
        public readonly List<string[]> OptionMonths = new List<string[]>();

        /// <summary>Option emCode -> strike.</summary>
        public readonly Dictionary<string, double> Strikes = new Dictionary<string, double>();

        /// <summary>finance.csv rows by emCode.</summary>
        public readonly Dictionary<string, Dictionary<string, string>> Finance = new Dictionary<string, Dictionary<string, string>>();

        private void LoadPairs(string dir)
        {
            string finance = Path.Combine(dir, "finance.csv");
            if (File.Exists(finance))
            {
                foreach (Dictionary<string, string> row in ReadCsv(finance))
                    Finance[row["emCode"]] = row;
            }
            string options = Path.Combine(dir, "options.csv");
            if (File.Exists(options))
            {
                foreach (Dictionary<string, string> row in ReadCsv(options))
                {
                    if (FindBlock(row["block"]) == null)
                    {
                        OptionMonths.Add(new[] { row["underlying"], row["blockType"], row["month"], row["block"] });
                        Blocks.Add(new Block { Id = row["block"], Name = row["month"] });
                    }
                    FindBlock(row["block"]).EmCodes.Add(row["emCode"]);
                    Strikes[row["emCode"]] = Dbl(row["strike"]);
                    Options[row["emCode"]] = row;
                }
            }
            string cfe = Path.Combine(dir, "cfe.csv");
            if (File.Exists(cfe))
            {
                foreach (Dictionary<string, string> row in ReadCsv(cfe))
                    FutureRelations.Add(new[] { row["index"], row["stockBlock"], row["futureBlock"], row["future"] });
            }
            string file = Path.Combine(dir, "pairs.csv");
            if (!File.Exists(file))
                return;
            foreach (Dictionary<string, string> row in ReadCsv(file))
                Pairs[row["emCode"]] = new KeyValuePair<string, double>(row["aShare"], Dbl(row["toRmb"]));
        }
    }

    public partial class Service
    {
        /// <summary>The client's security type of a row that is no A share or SH/SZ index: B股, H股, 股指期货, 国债期货, 美股, 商品期货, 认购/认沽 (SH options).</summary>
        private static bool OtherMarketType(Security s, out MarketType type)
        {
            type = MarketType.Null;
            if (s.Type == "B股")
                type = s.Market == "SH" ? MarketType.SHBLev1 : MarketType.SZBLev1;
            else if (s.Type == "H股")
                type = MarketType.HK;
            else if (s.Type == "股指期货")
                type = MarketType.IF;
            else if (s.Type == "国债期货")
                type = MarketType.GoverFutures;
            else if (s.Type == "美股")
                type = MarketType.US;
            else if (s.Type == "认购" || s.Type == "认沽")
                type = s.Type == "认购" ? MarketType.OptionSHCall : MarketType.OptionSHPut;
            else if (s.Type == "商品期货")
                type = s.Market == "DCE" ? MarketType.DCE : s.Market == "CZC" ? MarketType.CZC : MarketType.SHF;
            return type != MarketType.Null;
        }

        /// <summary>The request market of a security outside SH/SZ, from its emCode's suffix (02903.HK: MT_HK).</summary>
        private static ReqMarketType OtherMarketOf(Security s)
        {
            ReqMarketType m;
            string code;
            DataPacket.ParseCode(s.EmCode, out m, out code);
            return m;
        }

        /// <summary>Yuan per unit of the security's trading currency: its pairs.csv rate, 1 for the rest.</summary>
        private double ToRmb(Security s)
        {
            KeyValuePair<string, double> pair;
            return market.Data.Pairs.TryGetValue(s.EmCode, out pair) ? pair.Value : 1.0;
        }

        /// <summary>
        /// ResCFERelationDataPacket: Int32 count; per index Int64 code, byte+GBK emCode, byte+GBK name, Int16 type, byte+GBK
        /// stock block id, byte+GBK futures block id, Int64 code of the main contract.
        /// </summary>
        private byte[] CFERelation()
        {
            List<string[]> rows = market.Data.FutureRelations.Where(r => market.Data.Find(r[0]) != null).ToList();
            BodyWriter bw = new BodyWriter();
            bw.Write(rows.Count);
            foreach (string[] r in rows)
            {
                Security index = market.Data.Find(r[0]);
                Security future = market.Data.Find(r[3]);
                bw.Write((long)index.Code);
                WriteBytes(bw, Gbk.GetBytes(index.EmCode));
                WriteBytes(bw, Gbk.GetBytes(index.Name));
                bw.Write((short)TypeOf(index));
                WriteBytes(bw, Gbk.GetBytes(r[1]));
                WriteBytes(bw, Gbk.GetBytes(r[2]));
                bw.Write(future == null ? 0L : future.Code);
            }
            return bw.ToArray();
        }

        /// <summary>
        /// Request: byte count, the option block types asked. ResOptionBlockDataPacket: byte count of the types answered;
        /// per type byte type, Int32 count of underlyings; per underlying Int64 code, byte+GBK emCode, byte+GBK name,
        /// Int16 type, then four (Int32 expiry month, Int64 block id) for 当月, 下月, 下季, 隔季 (0 when it has fewer
        /// months) and Int64 the id of a block of all its options (0: none kept).
        /// </summary>
        private byte[] OptionBlocks(BinaryReader br)
        {
            int count = br.ReadByte();
            List<string> asked = br.ReadBytes(count).Select(t => t.ToString()).ToList();
            List<IGrouping<string, string[]>> types = market.Data.OptionMonths.Where(r => asked.Contains(r[1]) && market.Data.Find(r[0]) != null).GroupBy(r => r[1]).ToList();
            BodyWriter bw = new BodyWriter();
            bw.Write((byte)types.Count);
            foreach (IGrouping<string, string[]> type in types)
            {
                List<IGrouping<string, string[]>> underlyings = type.GroupBy(r => r[0]).ToList();
                bw.Write(byte.Parse(type.Key));
                bw.Write(underlyings.Count);
                foreach (IGrouping<string, string[]> u in underlyings)
                {
                    Security s = market.Data.Find(u.Key);
                    bw.Write((long)s.Code);
                    WriteBytes(bw, Gbk.GetBytes(s.EmCode));
                    WriteBytes(bw, Gbk.GetBytes(s.Name));
                    bw.Write((short)TypeOf(s));
                    List<string[]> months = u.Take(4).ToList();
                    for (int i = 0; i < 4; i++)
                    {
                        bw.Write(i < months.Count ? int.Parse(months[i][2]) : 0);
                        bw.Write(i < months.Count ? long.Parse(months[i][3]) : 0L);
                    }
                    bw.Write(0L);
                }
            }
            return bw.ToArray();
        }

        /// <summary>
        /// ResABHRelationDataPacket: Int32 count of A shares with a B or H share; per A share Int64 code, byte B count,
        /// Int64 per B share, byte H count, per H share Int64 code, byte+GBK emCode, byte+GBK name, Int16 type.
        /// </summary>
        private byte[] ABHRelation()
        {
            List<Security> aShares = market.Data.Pairs.Values.Select(p => market.Data.Find(p.Key)).Where(a => a != null).Distinct().ToList();
            BodyWriter bw = new BodyWriter();
            bw.Write(aShares.Count);
            foreach (Security a in aShares)
            {
                List<Security> partners = market.Data.Pairs.Where(p => p.Value.Key == a.EmCode).Select(p => market.Data.Find(p.Key)).Where(x => x != null).ToList();
                List<Security> b = partners.Where(x => x.Type == "B股").ToList();
                List<Security> h = partners.Where(x => x.Type == "H股").ToList();
                bw.Write((long)a.Code);
                bw.Write((byte)b.Count);
                foreach (Security x in b)
                    bw.Write((long)x.Code);
                bw.Write((byte)h.Count);
                foreach (Security x in h)
                {
                    bw.Write((long)x.Code);
                    WriteBytes(bw, Gbk.GetBytes(x.EmCode));
                    WriteBytes(bw, Gbk.GetBytes(x.Name));
                    bw.Write((short)TypeOf(x));
                }
            }
            return bw.ToArray();
        }
    }
}
