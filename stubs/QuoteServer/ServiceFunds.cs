// Stand-in for the product's quote server (see Service.cs): a fund's heavy stock holdings, industry allocation, key
// bonds and managers, and the funds that hold a stock, computed from <data>/quote/fundholdings.csv (shares held),
// fundbonds.csv (bonds held), fundmanagers.csv and the day bars: a holding's value is its shares times the close on the
// report date, its ratio that value over the fund's net assets (units times the fund's close that day).
// Money in 万元, shares in 万股, ratios and returns in %.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LorreNor;

namespace QuoteServer
{
    public class FundStock
    {
        public string Fund;
        public int ReportDate;
        public string EmCode;
        public long Shares;
    }

    public class FundBond
    {
        public string Fund;
        public int ReportDate;
        public int Code;
        public string EmCode, Name, Rating, Type, Market;
        public double Value, Years;
    }

    public class FundManagerRow
    {
        public string Fund, Manager, Rank;
        public int Start, End;
    }

    public partial class MarketData
    {
        public readonly List<FundStock> FundStocks = new List<FundStock>();
        public readonly List<FundBond> FundBonds = new List<FundBond>();
        public readonly List<FundManagerRow> FundManagers = new List<FundManagerRow>();

        private void LoadFunds(string dir)
        {
            string file = Path.Combine(dir, "fundholdings.csv");
            if (File.Exists(file))
                foreach (Dictionary<string, string> row in ReadCsv(file))
                    FundStocks.Add(new FundStock { Fund = row["fund"], ReportDate = Date(row["reportDate"]), EmCode = row["emCode"], Shares = Lng(row["shares"]) });
            file = Path.Combine(dir, "fundbonds.csv");
            if (File.Exists(file))
                foreach (Dictionary<string, string> row in ReadCsv(file))
                    FundBonds.Add(new FundBond
                    {
                        Fund = row["fund"], ReportDate = Date(row["reportDate"]), Code = Int(row["code"]), EmCode = row["emCode"], Name = row["name"],
                        Value = Dbl(row["value"]), Years = Dbl(row["years"]), Rating = row["rating"], Type = row["type"], Market = row["market"],
                    });
            file = Path.Combine(dir, "fundmanagers.csv");
            if (File.Exists(file))
                foreach (Dictionary<string, string> row in ReadCsv(file))
                    FundManagers.Add(new FundManagerRow { Fund = row["fund"], Manager = row["manager"], Start = Date(row["start"]), End = Date(row["end"]), Rank = row["rank"] });
        }
    }

    public partial class Service
    {
        /// <summary>The security a request's Int64 org code names (ReqFundManager and the requests built like it), or null.</summary>
        private Security ReadOrgCode(BinaryReader br)
        {
            return market.Data.Find(ConvertCodeOrg.ConvertLongToCode(br.ReadInt64()) ?? string.Empty);
        }

        /// <summary>Close of the last day bar on or before date (today's price for today or later).</summary>
        private double CloseOn(Security s, int date)
        {
            if (date >= market.Today)
                return market.Quote(s).Now;
            Bar[] bars = market.Data.DayBars[s.EmCode].Where(b => b.Date <= date).ToArray();
            return bars.Length == 0 ? s.PreClose : bars[bars.Length - 1].Close;
        }

        private double NetAssets(Security fund, int date)
        {
            return fund.TotalShares * CloseOn(fund, date);
        }

        /// <summary>Return in % of a security from date to end (0 = today).</summary>
        private double Return(Security s, int from, int end)
        {
            double start = CloseOn(s, from);
            return start == 0 ? 0 : (CloseOn(s, end == 0 ? market.Today : end) / start - 1) * 100;
        }

        private void WriteText(BodyWriter bw, string text)
        {
            WriteBytes(bw, Encoding.Default.GetBytes(text ?? string.Empty));
        }

        private void Funds(Session session, Frame request, FuncTypeOrg func, BinaryReader br)
        {
            Security s = ReadOrgCode(br);
            if (s == null)
                return;
            BodyWriter bw = new BodyWriter();
            bw.Write((long)s.Code);
            switch (func)
            {
                case FuncTypeOrg.FundManager:
                case FuncTypeOrg.FinanceManager:
                    Managers(bw, s);
                    break;
                case FuncTypeOrg.FundHeaveStock:
                case FuncTypeOrg.FinanceHeaveStock:
                    HeavyStocks(bw, s);
                    break;
                case FuncTypeOrg.FundHY:
                case FuncTypeOrg.FinanceHY:
                    Industries(bw, s);
                    break;
                case FuncTypeOrg.KeyBond:
                case FuncTypeOrg.FinanceKeyBond:
                    KeyBonds(bw, s);
                    break;
                case FuncTypeOrg.HeaveFund:
                    HoldingFunds(bw, s);
                    break;
            }
            Send(session, request, func, bw.ToArray());
        }

        /// <summary>ResFundManager: per manager name, start, end (0 = in office), return in office, its yearly compound rate,
        /// rank text, the fund's return over its day bars.</summary>
        private void Managers(BodyWriter bw, Security fund)
        {
            List<FundManagerRow> rows = market.Data.FundManagers.Where(m => m.Fund == fund.EmCode).ToList();
            bw.Write(rows.Count);
            foreach (FundManagerRow m in rows)
            {
                double r = Return(fund, m.Start, m.End);
                double days = ((m.End == 0 ? DateOf(market.Today) : DateOf(m.End)) - DateOf(m.Start)).TotalDays;
                WriteText(bw, m.Manager);
                bw.Write(m.Start);
                bw.Write(m.End);
                bw.Write((float)Math.Round(r, 2));
                bw.Write((float)Math.Round(days <= 0 ? 0 : (Math.Pow(1 + r / 100, 365 / days) - 1) * 100, 2));
                WriteText(bw, m.Rank);
                bw.Write((float)Math.Round(Return(fund, market.Data.DayBars[fund.EmCode].Select(b => b.Date).DefaultIfEmpty(market.Today).First(), 0), 2));
            }
        }

        private IEnumerable<FundStock> Holdings(Security fund)
        {
            return market.Data.FundStocks.Where(h => h.Fund == fund.EmCode && market.Data.Find(h.EmCode) != null);
        }

        private double Value(FundStock h)
        {
            return h.Shares * CloseOn(market.Data.Find(h.EmCode), h.ReportDate);
        }

        /// <summary>ResFundHeaveStockReport: per stock report date, name, code, shares, value, % of net assets, code, type.</summary>
        private void HeavyStocks(BodyWriter bw, Security fund)
        {
            List<FundStock> rows = Holdings(fund).ToList();
            bw.Write(rows.Count);
            foreach (FundStock h in rows)
            {
                Security s = market.Data.Find(h.EmCode);
                bw.Write(h.ReportDate);
                WriteText(bw, s.Name);
                WriteText(bw, s.EmCode);
                bw.Write((float)Math.Round(h.Shares / 10000.0, 2));
                bw.Write((float)Math.Round(Value(h) / 10000, 2));
                bw.Write((float)Math.Round(Value(h) / NetAssets(fund, h.ReportDate) * 100, 2));
                bw.Write((long)s.Code);
                bw.Write((short)TypeOf(s));
            }
        }

        /// <summary>
        /// ResFundHYReport: the holdings summed by industry (the 016xxx blocks; an industry without its index security goes
        /// with code 0, which the client skips): name, report date, value, % of net assets, the industry's share of the
        /// float market value of 沪深A股 (001004) that day, code, type.
        /// </summary>
        private void Industries(BodyWriter bw, Security fund)
        {
            List<FundStock> rows = Holdings(fund).ToList();
            List<Block> industries = market.Data.Blocks.Where(b => b.Id.StartsWith("016") && rows.Any(h => b.EmCodes.Contains(h.EmCode))).ToList();
            bw.Write(industries.Count);
            foreach (Block b in industries)
            {
                int date = rows[0].ReportDate;
                double value = rows.Where(h => b.EmCodes.Contains(h.EmCode)).Sum(h => Value(h));
                Security index = market.Data.Find(b.Id + ".BK");
                WriteText(bw, b.Name);
                bw.Write(date);
                bw.Write((float)Math.Round(value / 10000, 2));
                bw.Write((float)Math.Round(value / NetAssets(fund, date) * 100, 2));
                bw.Write((float)Math.Round(FloatValue(b.EmCodes, date) / FloatValue(market.Data.FindBlock("001004").EmCodes, date) * 100, 2));
                WriteText(bw, b.Id + ".BK");
                bw.Write(index == null ? 0L : index.Code);
                bw.Write((short)(index == null ? MarketType.Null : TypeOf(index)));
            }
        }

        private double FloatValue(IEnumerable<string> emCodes, int date)
        {
            return emCodes.Select(e => market.Data.Find(e)).Where(s => s != null).Sum(s => s.FloatShares * CloseOn(s, date));
        }

        /// <summary>ResKeyBondReport: per bond name, code, report date, value, % of net assets, years, % of the bonds held,
        /// rating, type, market, code, type.</summary>
        private void KeyBonds(BodyWriter bw, Security fund)
        {
            List<FundBond> rows = market.Data.FundBonds.Where(b => b.Fund == fund.EmCode).ToList();
            double total = rows.Sum(b => b.Value);
            bw.Write(rows.Count);
            foreach (FundBond b in rows)
            {
                WriteText(bw, b.Name);
                WriteText(bw, b.EmCode);
                bw.Write(b.ReportDate);
                bw.Write((float)Math.Round(b.Value / 10000, 2));
                bw.Write((float)Math.Round(b.Value / NetAssets(fund, b.ReportDate) * 100, 2));
                bw.Write((float)b.Years);
                bw.Write((float)Math.Round(b.Value / total * 100, 2));
                WriteText(bw, b.Rating);
                WriteText(bw, b.Type);
                WriteText(bw, b.Market);
                bw.Write((long)b.Code);
                bw.Write((short)(b.EmCode.EndsWith(".SH") ? MarketType.SHNonConvertBondLev1 : MarketType.SZNonConvertBondLev1));
            }
        }

        /// <summary>
        /// ResFinanceHeaveFundReprotDataPacket: the funds holding the stock: code, name, short name, report date, shares,
        /// value, % of the fund's net assets, the fund's return over its day bars, its kind (混合型 when it holds bonds),
        /// its manager in office, today, code, type.
        /// </summary>
        private void HoldingFunds(BodyWriter bw, Security stock)
        {
            List<FundStock> rows = market.Data.FundStocks.Where(h => h.EmCode == stock.EmCode && market.Data.Find(h.Fund) != null).ToList();
            bw.Write(rows.Count);
            foreach (FundStock h in rows)
            {
                Security fund = market.Data.Find(h.Fund);
                FundManagerRow manager = market.Data.FundManagers.FirstOrDefault(m => m.Fund == fund.EmCode && m.End == 0);
                WriteText(bw, fund.EmCode);
                WriteText(bw, fund.Name);
                WriteText(bw, fund.Name);
                bw.Write(h.ReportDate);
                bw.Write((float)Math.Round(h.Shares / 10000.0, 2));
                bw.Write((float)Math.Round(Value(h) / 10000, 2));
                bw.Write((float)Math.Round(Value(h) / NetAssets(fund, h.ReportDate) * 100, 2));
                bw.Write((float)Math.Round(Return(fund, market.Data.DayBars[fund.EmCode].Select(b => b.Date).DefaultIfEmpty(market.Today).First(), 0), 2));
                WriteText(bw, market.Data.FundBonds.Any(b => b.Fund == fund.EmCode) ? "混合型" : "股票型");
                WriteText(bw, manager == null ? string.Empty : manager.Manager);
                bw.Write(market.Today);
                bw.Write((long)fund.Code);
                bw.Write((short)TypeOf(fund));
            }
        }
    }
}
