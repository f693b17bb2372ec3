// Stand-in for the product's quote server (see Service.cs): the stock page's F10 text (ReqF10DataPacket), written
// from the securities table, the bars at the clock and the latest report (finance.csv). Fields the data has nothing for are answered empty.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using LorreNor;

namespace QuoteServer
{
    public partial class Service
    {
        /// <summary>F10 field ids (1-based, tab n of the stock page) that the data can fill.</summary>
        private const byte F10Latest = 1, F10Company = 2, F10Shares = 3, F10Finance = 7;

        /// <summary>
        /// ReqF10DataPacket: byte market, the ASCII short code (no length: the rest of the body less 9 bytes), byte field,
        /// Int32 date, Int32 time. Answer (ResF10DataPacket): byte market, 7-byte short code, byte field, Int32 date,
        /// Int32 time HHmmss, Int32 size, the text in the default encoding (what the client decodes with).
        /// </summary>
        private void F10(Session session, Frame request, BinaryReader br)
        {
            Security s = ReadMarketCode(br, (int)(br.BaseStream.Length - br.BaseStream.Position) - 10);
            if (s == null || br.BaseStream.Length - br.BaseStream.Position < 9)
                return;
            byte field = br.ReadByte();
            BodyWriter bw = new BodyWriter();
            WriteMarketCode(bw, s);
            bw.Write(field);
            bw.Write(market.Today);
            bw.Write(market.Time * 100);
            byte[] text = Encoding.Default.GetBytes(F10Text(s, field));
            bw.Write(text.Length);
            bw.Write(text);
            Send(session, request, FuncTypeRealTime.ReqF10, bw.ToArray());
        }

        /// <summary>The text of one F10 field, lines separated by CRLF; empty where the data has nothing for it.</summary>
        private string F10Text(Security s, byte field)
        {
            Quote q = market.Quote(s);
            List<string> lines = new List<string>();
            switch (field)
            {
                case F10Latest:
                    lines.Add(string.Format("【最新动态】{0}({1})  {2:yyyy-MM-dd} {3:00}:{4:00}", s.Name, s.EmCode, DateOf(market.Today), market.Time / 100, market.Time % 100));
                    lines.Add(string.Format("最新价 {0:F2}  涨跌 {1:+0.00;-0.00;0.00}  涨跌幅 {2:+0.00;-0.00;0.00}%", q.Now, q.Change, q.ChangeRatio * 100));
                    lines.Add(string.Format("今开 {0:F2}  最高 {1:F2}  最低 {2:F2}  昨收 {3:F2}", q.Open, q.High, q.Low, q.PreClose));
                    lines.Add(string.Format("成交量 {0:N0} 手  成交额 {1:N2} 万元  换手率 {2:F2}%", q.Volume / 100, q.Amount / 10000, q.Turnover * 100));
                    lines.Add(string.Format("5日涨跌幅 {0:F2}%  20日涨跌幅 {1:F2}%  60日涨跌幅 {2:F2}%", q.Change5D * 100, q.Change20D * 100, q.Change60D * 100));
                    lines.Add(string.Format("52周最高 {0:F2}  52周最低 {1:F2}", q.High52W, q.Low52W));
                    break;
                case F10Company:
                    lines.Add("【公司概况】");
                    lines.Add("证券简称  " + s.Name);
                    lines.Add("证券代码  " + s.EmCode);
                    lines.Add("上市市场  " + (s.Market == "SH" ? "上海证券交易所" : "深圳证券交易所"));
                    lines.Add("证券类别  " + s.Type);
                    break;
                case F10Shares:
                    if (s.TotalShares <= 0)
                        break;
                    lines.Add("【股本结构】");
                    lines.Add(string.Format("总股本    {0:N2} 万股", s.TotalShares / 10000.0));
                    lines.Add(string.Format("流通股本  {0:N2} 万股 ({1:F2}%)", s.FloatShares / 10000.0, 100.0 * s.FloatShares / s.TotalShares));
                    lines.Add(string.Format("总市值    {0:N2} 亿元", q.Now * s.TotalShares / 1e8));
                    lines.Add(string.Format("流通市值  {0:N2} 亿元", q.Now * s.FloatShares / 1e8));
                    break;
                case F10Finance:
                    if (!market.Data.Finance.TryGetValue(s.EmCode, out Dictionary<string, string> row) || s.TotalShares <= 0)
                        break;
                    double revenue = double.Parse(row["revenue"], CultureInfo.InvariantCulture), profit = double.Parse(row["netProfit"], CultureInfo.InvariantCulture);
                    double assets = double.Parse(row["netAssets"], CultureInfo.InvariantCulture);
                    lines.Add(string.Format("【财务分析】报告期 {0:yyyy-MM-dd}", DateOf(int.Parse(row["reportDate"]))));
                    lines.Add(string.Format("营业收入  {0:N2} 亿元", revenue / 1e8));
                    lines.Add(string.Format("净利润    {0:N2} 亿元  (净利率 {1:F2}%)", profit / 1e8, revenue == 0 ? 0 : 100 * profit / revenue));
                    lines.Add(string.Format("净资产    {0:N2} 亿元  (净资产收益率 {1:F2}%)", assets / 1e8, assets == 0 ? 0 : 100 * profit / assets));
                    lines.Add(string.Format("每股收益  {0:F3} 元  每股净资产 {1:F3} 元", profit / s.TotalShares, assets / s.TotalShares));
                    break;
            }
            return string.Join("\r\n", lines);
        }

        private static DateTime DateOf(int date)
        {
            return new DateTime(date / 10000, date / 100 % 100, date % 100);
        }
    }
}
