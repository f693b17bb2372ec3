// Stand-in for the product's quote server (see Service.cs): the info lists (news, notices, research reports, events,
// trade notes) that the client asks for with the versioned InfoOrg requests (ReqVersionedInfoDataPacket and its
// kinds, FuncTypeInfoOrg 19..26) and the home page's rolling lists (24H, important news, flash, research reports:
// FuncTypeInfoOrg 4..7), computed from the made-up table quote/news.csv.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LorreNor;

namespace QuoteServer
{
    /// <summary>One row of quote/news.csv.</summary>
    public class NewsItem
    {
        public int Id;
        public int Date;
        public int Time;
        /// <summary>Client codes of the securities the item is about; empty for market or industry items.</summary>
        public List<int> Codes = new List<int>();
        /// <summary>news, notice, research, event or trade.</summary>
        public string Type;
        public string Source;
        public string Title;
        public string Text;
    }

    public partial class MarketData
    {
        /// <summary>The info items of news.csv (none when the file is absent).</summary>
        public readonly List<NewsItem> News = new List<NewsItem>();

        private void LoadNews(string dir)
        {
            string file = Path.Combine(dir, "news.csv");
            if (!File.Exists(file))
                return;
            foreach (Dictionary<string, string> row in ReadCsv(file))
            {
                NewsItem item = new NewsItem
                {
                    Id = int.Parse(row["id"]),
                    Date = int.Parse(row["date"]),
                    Time = int.Parse(row["time"]),
                    Type = row["type"],
                    Source = row["source"],
                    Title = row["title"],
                    Text = row["text"],
                };
                foreach (string emCode in row["codes"].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Security s;
                    if (ByEmCode.TryGetValue(emCode.Trim(), out s))
                        item.Codes.Add(s.Code);
                }
                News.Add(item);
            }
        }
    }

    public partial class Service
    {
        /// <summary>
        /// ReqVersionedInfoDataPacket.CodeInfoPacket: byte request id, UInt16+UTF-8 user id, UInt16 code count, per code
        /// Int32 code and Int32 version the client holds (0 on a full pull), UInt16 record count, Int32 start date,
        /// start time, end date, end time (0 = open), byte action (0 full, 1 rewrite: only newer versions).
        /// Answer (ResVersionedInfoDataPacket): UInt16 count, byte action, per record Int32 code, Int32 version (the
        /// row id), Int16+UTF-8 info code, Int16+UTF-8 title, Int32 date, Int32 time, then by kind: news/events/trade
        /// Int16+UTF-8 source; reports the source, byte star, byte rating; notices nothing. Newest first.
        /// </summary>
        private void InfoOrg(Session session, Frame request, FuncTypeInfoOrg func, BinaryReader br)
        {
            br.ReadByte();
            br.ReadBytes(br.ReadUInt16());
            int codeCount = br.ReadUInt16();
            Dictionary<int, int> versions = new Dictionary<int, int>();
            for (int i = 0; i < codeCount; i++)
            {
                int code = br.ReadInt32();
                versions[code] = br.ReadInt32();
            }
            int max = br.ReadUInt16();
            long start = br.ReadInt32() * 1000000L + br.ReadInt32();
            int endDate = br.ReadInt32(), endTime = br.ReadInt32();
            long end = endDate == 0 ? long.MaxValue : endDate * 1000000L + (endTime == 0 ? 235959 : endTime);
            byte action = br.ReadByte();

            List<KeyValuePair<int, NewsItem>> found = new List<KeyValuePair<int, NewsItem>>();
            foreach (NewsItem item in market.Data.News.Where(n => Matches(func, n)))
            {
                long at = item.Date * 1000000L + item.Time;
                if (at < start || at > end)
                    continue;
                if (versions.Count == 0)
                    found.Add(new KeyValuePair<int, NewsItem>(item.Codes.Count > 0 ? item.Codes[0] : 0, item));
                else if (item.Codes.Count == 0 && IsIndustry(func))
                    found.AddRange(versions.Where(v => item.Id > v.Value).Select(v => new KeyValuePair<int, NewsItem>(v.Key, item)));
                else
                    found.AddRange(item.Codes.Where(c => versions.ContainsKey(c) && item.Id > versions[c]).Select(c => new KeyValuePair<int, NewsItem>(c, item)));
            }
            found = found.OrderByDescending(f => f.Value.Date).ThenByDescending(f => f.Value.Time).ThenByDescending(f => f.Value.Id).ToList();
            if (max > 0 && found.Count > max)
                found = found.Take(max).ToList();

            BodyWriter bw = new BodyWriter();
            bw.Write((ushort)found.Count);
            bw.Write(action);
            foreach (KeyValuePair<int, NewsItem> f in found)
            {
                NewsItem item = f.Value;
                bw.Write(f.Key);
                bw.Write(item.Id);
                WriteUtf8(bw, InfoCodeOf(item));
                WriteUtf8(bw, item.Title);
                bw.Write(item.Date);
                bw.Write(item.Time);
                if (item.Type == "research")
                {
                    WriteUtf8(bw, item.Source);
                    EmratingValue rating = RatingOf(item);
                    bw.Write((byte)(rating == EmratingValue.MRatingStrongBuy ? 5 : rating == EmratingValue.MRatingBuy ? 4 : 3));
                    bw.Write((byte)rating);
                }
                else if (item.Type != "notice")
                    WriteUtf8(bw, item.Source);
            }
            session.Send(new Frame { Family = DataPacket.FamilyInfoOrg, Function = (int)func, MsgId = request.MsgId, Body = bw.ToArray() });
        }

        /// <summary>
        /// The home page's rolling lists. ReqNews24HOrgDataPacket (and its ImportantNews/NewsFlash kinds): byte request
        /// id, UInt16 max count, Int32 date and Int32 time of the newest item the client holds (0: none). Answer
        /// (ResNews24HOrgDataPacket): UInt16 count, per item Int16+UTF-8 info code, title, Int32 date, Int32 time,
        /// Int16+UTF-8 source; the items after the given moment, newest first. 24H lists all news, important news the
        /// market-wide items, the flash the company items.
        /// ReqResearchReportOrgDataPacket: byte request id, UInt16 count, Int32 start date, Int32 start time. Answer
        /// (ResResearchReportOrgDataPacket): UInt16 count, per report Int16+UTF-8 info code, security code, security
        /// name, Int32 client code, byte rating, Int16+UTF-8 institution, Int32 date, Int32 time.
        /// </summary>
        private void InfoOrgList(Session session, Frame request, FuncTypeInfoOrg func, BinaryReader br)
        {
            br.ReadByte();
            int max = br.ReadUInt16();
            long after = br.ReadInt32() * 1000000L + br.ReadInt32();
            bool reports = func == FuncTypeInfoOrg.ResearchReport;
            List<NewsItem> found = market.Data.News
                .Where(n => reports ? n.Type == "research" : n.Type == "news" && (func == FuncTypeInfoOrg.News24H || (func == FuncTypeInfoOrg.ImportantNews) == (n.Codes.Count == 0)))
                .Where(n => n.Date * 1000000L + n.Time > after)
                .OrderByDescending(n => n.Date).ThenByDescending(n => n.Time).ThenByDescending(n => n.Id).ToList();
            if (max > 0 && found.Count > max)
                found = found.Take(max).ToList();

            BodyWriter bw = new BodyWriter();
            bw.Write((ushort)found.Count);
            foreach (NewsItem item in found)
            {
                WriteUtf8(bw, InfoCodeOf(item));
                if (reports)
                {
                    Security s;
                    market.Data.ByCode.TryGetValue(item.Codes.Count > 0 ? item.Codes[0] : 0, out s);
                    WriteUtf8(bw, s == null ? "" : s.EmCode);
                    WriteUtf8(bw, s == null ? "" : s.Name);
                    bw.Write(s == null ? 0 : s.Code);
                    bw.Write((byte)RatingOf(item));
                    WriteUtf8(bw, item.Source);
                    bw.Write(item.Date);
                    bw.Write(item.Time);
                }
                else
                {
                    WriteUtf8(bw, item.Title);
                    bw.Write(item.Date);
                    bw.Write(item.Time);
                    WriteUtf8(bw, item.Source);
                }
            }
            session.Send(new Frame { Family = DataPacket.FamilyInfoOrg, Function = (int)func, MsgId = request.MsgId, Body = bw.ToArray() });
        }

        /// <summary>The info code of a row (the last part of its page address).</summary>
        private static string InfoCodeOf(NewsItem item)
        {
            return item.Type.Substring(0, 1).ToUpperInvariant() + item.Date + item.Id.ToString("000000");
        }

        private static bool IsIndustry(FuncTypeInfoOrg func)
        {
            return func == FuncTypeInfoOrg.IndustryNews_Version || func == FuncTypeInfoOrg.IndustryReport_Version;
        }

        /// <summary>Which rows a request kind lists: company kinds the rows naming a code, industry kinds the rows naming none.</summary>
        private static bool Matches(FuncTypeInfoOrg func, NewsItem item)
        {
            bool company = item.Codes.Count > 0;
            switch (func)
            {
                case FuncTypeInfoOrg.CompanyNews_Version: return item.Type == "news" && company;
                case FuncTypeInfoOrg.IndustryNews_Version: return item.Type == "news" && !company;
                case FuncTypeInfoOrg.LatestNotice_Version: return item.Type == "notice";
                case FuncTypeInfoOrg.RegularNotice_Version: return item.Type == "notice" && (item.Title.Contains("年度报告") || item.Title.Contains("季度报告"));
                case FuncTypeInfoOrg.CompanyReport_Version: return item.Type == "research" && company;
                case FuncTypeInfoOrg.IndustryReport_Version: return item.Type == "research" && !company;
                case FuncTypeInfoOrg.ImportantEvent_Version: return item.Type == "event";
                case FuncTypeInfoOrg.ImportantTrade_Version: return item.Type == "trade";
            }
            return false;
        }

        /// <summary>A report's rating from the words of its title and text.</summary>
        private static EmratingValue RatingOf(NewsItem item)
        {
            string words = item.Title + item.Text;
            if (words.Contains("买入"))
                return EmratingValue.MRatingStrongBuy;
            if (words.Contains("增持"))
                return EmratingValue.MRatingBuy;
            return EmratingValue.MRatingNeutral;
        }

        private static void WriteUtf8(BinaryWriter bw, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
            bw.Write((short)bytes.Length);
            bw.Write(bytes);
        }
    }
}
