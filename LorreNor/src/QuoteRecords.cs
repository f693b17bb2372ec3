using System;
using System.Collections.Generic;

namespace LorreNor
{
    /// <summary>
    /// 24小时新闻
    /// </summary>
    public class OneNews24HDataRec
    {
        public int NewsID;
        public string Title;
        public int PublishDate;
        public int PublishTime;
        public int UpdateDate;
        public int UpdateTime;
        public bool IsValid;
        public bool HasShown;
        public string Url;
    }

    /// <summary>
    /// 机构资讯一条（排序：新的在前）
    /// </summary>
    public class OneInfoMineOrgDataRec : IComparable<OneInfoMineOrgDataRec>
    {
        public int Code;
        public InfoMineOrg InfoType;
        public string InfoCode;
        public string Title;
        public int PublishDate;
        public int PublishTime;
        public string Url;
        public string MediaName;
        public byte Star;
        public EmratingValue EmratingValue;
        public bool IsTop;

        public int CompareTo(OneInfoMineOrgDataRec other)
        {
            if (other == null)
                return -1;
            int c = other.PublishDate.CompareTo(PublishDate);
            return c != 0 ? c : other.PublishTime.CompareTo(PublishTime);
        }
    }

    /// <summary>
    /// 一条除权记录
    /// </summary>
    public class OneDivideRightBase
    {
        public int Date;
        public float Factor;
        public DivideRightType DivideType;
        public float DataValue;
    }

    /// <summary>
    /// 行情静态数据（52周高低、N日前收盘等）
    /// </summary>
    public class PriceInfo
    {
        public float pclose;
        public float high52w;
        public float low52w;
        public float pclose3;
        public float pclose5;
        public float pclose10;
        public float pclose20;
        public float pclose60;
        public float pclose120;
        public float pclose250;
        public float pcloseYTD;
        public float avgVol5;
        public double sumAmount4;
        public double sumAmount19;
        public double sumAmount59;
        public double netInflow4;
        public double netInflow19;
        public double netInflow59;
        public int netInflowDays4;
        public int netInflowDays19;
        public int netInflowDays59;
        public float pj;
        public int pjjiashu;
    }

    /// <summary>
    /// 红绿柱一分钟
    /// </summary>
    public class OneMintRedGreen
    {
        public float Fast;
        public float Slow;
    }

    /// <summary>
    /// 内存中一只证券的一段 K 线（按时间升序）
    /// </summary>
    public class OneStockMemKLineDataRec
    {
        public int Code;
        public List<OneKLineDataRec> OneDayDataList;
    }

    /// <summary>
    /// 一只证券一天的红绿柱（按分钟）
    /// </summary>
    public class OneDayRedGreenDataRec
    {
        public int Code;
        public OneMintRedGreen[] MintDatas;
    }

    /// <summary>
    /// 除权数据
    /// </summary>
    public class DivideRightDataRec
    {
        public int PunishDate;
        public float PGBL;
        public float PGJG;
        public float ZFBL;
        public float ZFJG;
        public float PXBL;
        public float SGBL;
    }

    /// <summary>
    /// 一笔Tick成交
    /// </summary>
    public class OneTickDataRec
    {
        public int Index;
        public int Time;
        public byte Flag;
        public int Price;
        public int Volume;
    }

    /// <summary>
    /// 24小时新闻（机构）
    /// </summary>
    public class OneNews24HOrgDataRec
    {
        public string InfoCode;
        public string Title;
        public int PublishDate;
        public int PublishTime;
        public string MediaName;
        public string Url;
        /// <summary>界面上已打开看过</summary>
        public bool HasShown;

        public OneNews24HOrgDataRec DeepCopy()
        {
            return (OneNews24HOrgDataRec)MemberwiseClone();
        }
    }

    /// <summary>
    /// 信息地雷一条
    /// </summary>
    public class OneInfoMineDataRec
    {
        public long TextId;
        public string Title;
        public int PublishDate;
        public int PublishTime;
        public InfoMine InfoType;
        public string ContentUrl;
    }

    /// <summary>
    /// 盈利预测
    /// </summary>
    public class OneProfitForecastDataRec
    {
        public int Code;
        public int Date;
        public float ProfitPerShare1;
        public short Forecast1;
        public byte RealValue1;
        public float ProfitPerShare2;
        public short Forecast2;
        public byte RealValue2;
        public float ProfitPerShare3;
        public short Forecast3;
        public byte RealValue3;
        public float ProfitPerShare4;
        public short Forecast4;
        public byte RealValue4;
        public float ProfitPerShare5;
        public short Forecast5;
        public byte RealValue5;
    }

    /// <summary>
    /// 机构评级一条
    /// </summary>
    public class OneInfoRateOrgItem
    {
        public string InfoCode;
        public string Title;
        public int Date;
        public int Time;
        public byte TypeCode;
        public string MediaName;
        public byte Star;
        public EmratingValue EmratingValue;
        public string Url;
    }

    /// <summary>
    /// 研报一条
    /// </summary>
    public class ResearchReportItem
    {
        public string InfoCode;
        public string SecuCode;
        public string SecuSName;
        public int SecuVarietyCode;
        public EmratingValue EmratingValue;
        public string InsSName;
        public int Date;
        public int Time;
    }

    /// <summary>
    /// 机构评级
    /// </summary>
    public class OneOrgRateItem
    {
        public long Id;
        public string Url;
        public int WrittenDate;
        public string Rate;
        public string OrgName;
        public string Title;
        public byte Influence;
        public double ProfitPerShare1;
        public short Forecast1;
        public byte RealValue1;
        public double ProfitPerShare2;
        public short Forecast2;
        public byte RealValue2;
        public double ProfitPerShare3;
        public short Forecast3;
        public byte RealValue3;
        public double ProfitPerShare4;
        public short Forecast4;
        public byte RealValue4;
        public double ProfitPerShare5;
        public short Forecast5;
        public byte RealValue5;
    }

    /// <summary>
    /// 档位上的一笔委托
    /// </summary>
    public class OnePriceOrder
    {
        public byte Status;
        public int OrderId;
        public int Volume;
    }

    /// <summary>
    /// 一档委托
    /// </summary>
    public class OneOrderDetail
    {
        public float Price;
        public long Volume;
        public int OrderNum;
        public byte Flag;
        /// <summary>与上一笔盘口相比该价位的增减量</summary>
        public long DeltaVolume;
    }

    /// <summary>
    /// 撤单统计
    /// </summary>
    public class StatisticsAnalysisDataRec
    {
        public int WithdrawBuyNumber;
        public int WithdrawSellNumber;
        public long WithdrawBuyAmount;
        public long WithdrawSellAmount;
        public double WithdrawBuyMoney;
        public double WithdrawSellMoney;
        public float WithdrawBuyAvg;
        public float WithdrawSellAvg;
        public double WithdrawBuyAvgVal;
        public double WithdrawSellAvgVal;
        public int TotalBidNumber;
        public int TotalOfferNumber;
        public int NumBidOrders;
        public int NumOfferOrders;
        public int BidTradeMaxDuration;
        public int OfferTradeMaxDuration;
    }

    /// <summary>
    /// 债券双边报价
    /// </summary>
    public class BidDetail
    {
        public long Id;
        public int Time;
        public int Date;
        public string BidInitiator;
        public float BidCleanPrice;
        public float BidYield;
        public int BidSettlementSpeed;
        public double BidTotalFaceValue;
        public float DeltaCleanPrice;
        public float DeltaYield;
        public string OfferInitiator;
        public float OfferCleanPrice;
        public float OfferYield;
        public int OfferSettlementSpeed;
        public double OfferTotalFaceValue;
    }

    /// <summary>
    /// 短线精灵一条
    /// </summary>
    public class OneShortLineDataRec
    {
        public int Code;
        public int Time;
        public int SeriesId;
        public ShortLineType SlType;
        public string Content;
    }

    /// <summary>
    /// 期货与现货关联
    /// </summary>
    public class CFERelation
    {
        public int SecurityId;
        public string CodeMarket;
        public string Name;
        public short Type;
        public string StockPubCode;
        public string FuturePubCode;
        public long FutureCode;
    }

    /// <summary>
    /// 贡献度
    /// </summary>
    public class ContributionDataRec
    {
        public int Code;
        public float Price;
    }

    /// <summary>
    /// 报价行
    /// </summary>
    public class OfferBankDetail
    {
        public int Time;
        public int Date;
        public float Price;
        public float BP;
        public string OfferBank;
    }

    /// <summary>
    /// 股东户数
    /// </summary>
    public class ShareHolderDataRec
    {
        public int GmCount;
        public int SmCount;
        public int SbCount;
        public int QfiiCount;
        public int ShareHolderNum;
        public float ShareHolderNumYOY;
        public int ShareHolderNumHis;
        public float ShareHolderNumHisYOY;
        public int GmCountHis;
        public int SmCountHis;
        public int SbCountHis;
        public int QfiiCountHis;
        public float ShareAvg;
        public float ShareAvgHis;
        public int ReportDate;
        public int LastDate;
    }

    /// <summary>
    /// 一年的利润趋势
    /// </summary>
    public class OneYearProfitTrendDataRec
    {
        public int Date;
        public float Profit1;
        public float Profit2;
        public float Profit3;
        public float Profit4;
    }

    /// <summary>
    /// F10一个字段
    /// </summary>
    public class F10Field
    {
        public int Date;
        public int Time;
        public string Context;
    }

    /// <summary>
    /// 一分钟资金流向
    /// </summary>
    public class CapitalFlowDetailItem
    {
        public double AmountBuy;
        public double AmountSell;
        public double AmountAdd;
        public float AmountAddRange;
        public double AmountNet;
        public float AmountNetRanger;
        public ulong VolumeBuy;
        public ulong VolumeSell;
        public uint BishuBuy;
        public uint BishuSell;
    }

    /// <summary>
    /// 一日资金流向
    /// </summary>
    public class OneDayCapitalFlow
    {
        public double SmallBuy;
        public double SmallSell;
        public double MiddleBuy;
        public double MiddleSell;
        public double LargeBuy;
        public double LargeSell;
        public double SuperBuy;
        public double SuperSell;
        public double Amount;
        public float LargeNetRange;
        public short RankRec;
        public short RankChange;
        public short HisNetRank;
        public float HisNetRange;
        public float Percent;
    }

    /// <summary>
    /// 基金经理
    /// </summary>
    public class FundManagerDataRec
    {
        public string ManagerName;
        public int StartDate;
        public int EndDate;
        public float YieldSinces;
        public float AyieldSinces;
        public string Rank;
        public float Cyjzhb;
    }

    /// <summary>
    /// 期权标的
    /// </summary>
    public class StockOptionRec
    {
        public int JGYF_DY;
        public long BlockId_DY;
        public int JGYF_XY;
        public long BlockId_XY;
        public int JGYF_XJ;
        public long BlockId_XJ;
        public int JGYF_GJ;
        public long BlockId_GJ;
        public long BlockIdTotal;
    }

    /// <summary>
    /// 价量监测一档
    /// </summary>
    public class OnePriceStatus
    {
        public float Price;
        public double BuyVolume;
        public double SellVolume;
    }

    /// <summary>
    /// 一笔逐笔委托
    /// </summary>
    public class OneOrderDetailDataRec
    {
        public int Index;
        public int Time;
        public int Price;
        public int Volume;
        public byte Flag;
    }

    /// <summary>
    /// 委托队列一笔
    /// </summary>
    public class OrderQueueItem
    {
        public int Volume;
        public OrderQueueItemStatus Status;
    }

    /// <summary>
    /// 排行一项
    /// </summary>
    public class RankElement
    {
        public int Code;
        public string Name;
        public float PreClose;
        public float Now;
        public int Volume;
        public float IndexValue;
    }

    /// <summary>
    /// 一根K线
    /// </summary>
    public class OneKLineDataRec
    {
        public short Year;
        public byte Month;
        public byte Day;
        public byte Hour;
        public byte Minute;
        public byte Second;
        public float Open;
        public float High;
        public float Low;
        public float Close;
        public long Volume;
        public double Amount;

        /// <summary>日期 yyyyMMdd</summary>
        public int Date
        {
            get { return Year * 10000 + Month * 100 + Day; }
        }

        /// <summary>时间 HHmmss</summary>
        public int Time
        {
            get { return Hour * 10000 + Minute * 100 + Second; }
        }

        /// <summary>排序键 yyyyMMddHHmmss</summary>
        public long DateTimeKey
        {
            get { return (long)Date * 1000000 + Time; }
        }
    }

    /// <summary>
    /// 分时一分钟
    /// </summary>
    public class OneMinuteDataRec
    {
        public float Price;
        public int Volume;
        public double Amount;
        public float AverPrice;
        public int SellVolume;
        public int BuyVolume;
        public int NeiWaiCha;
    }

    /// <summary>
    /// 股指期货分时一分钟（带持仓量）
    /// </summary>
    public class OneMinuteIFDataRec : OneMinuteDataRec
    {
        public int OpenInterest;
    }

    /// <summary>
    /// 一天的分时：按市场交易时间分配 MintDatas/PreMintDatas（沪深 241 点）。
    /// </summary>
    public class OneDayTrendDataRec
    {
        public int Code;
        public int Date;
        public int Time;
        public float Open;
        public float High;
        public float Low;
        public float PreClose;
        public int RequestLastPoint;
        public OneMinuteDataRec[] MintDatas;
        public OneMinuteDataRec[] PreMintDatas;

        public OneDayTrendDataRec(int code)
        {
            Code = code;
            MarketType type = DllImportHelper.GetMarketType(code);
            int total = TimeUtilities.GetTrendTotalPoint(type);
            bool futures = type == MarketType.IF || type == MarketType.GoverFutures;
            MintDatas = new OneMinuteDataRec[total];
            PreMintDatas = new OneMinuteDataRec[total];
            for (int i = 0; i < total; i++)
            {
                MintDatas[i] = futures ? new OneMinuteIFDataRec() : new OneMinuteDataRec();
                PreMintDatas[i] = futures ? new OneMinuteIFDataRec() : new OneMinuteDataRec();
            }
        }
    }

    /// <summary>
    /// 除权因子键：按日期比较，同一天的更新和删除落在同一项。
    /// </summary>
    public class FactorCoreData : IComparable<FactorCoreData>
    {
        public int Date;
        public float Factor;
        public OperateType OperateType;

        public FactorCoreData(int date)
        {
            Date = date;
        }

        public int CompareTo(FactorCoreData other)
        {
            return other == null ? 1 : Date.CompareTo(other.Date);
        }
    }

    /// <summary>更名</summary>
    public class OneDivideGengMing : OneDivideRightBase
    {
        public string OldName;
        public string NewName;
    }

    /// <summary>增发</summary>
    public class OneDivideRightZengfa : OneDivideRightBase
    {
        public float ZengfaPrice;
    }

    /// <summary>配股</summary>
    public class OneDivideRightPeigu : OneDivideRightBase
    {
        public float PeiguPrice;
    }

    /// <summary>
    /// A/B/H 关联：三个等长列表，第 i 项是同一公司的 A、B、H 股内码（没有为 0）。
    /// </summary>
    public class ABHRelationship
    {
        private readonly List<int> _a;
        private readonly List<int> _b;
        private readonly List<int> _h;

        public ABHRelationship()
            : this(new List<int>(), new List<int>(), new List<int>())
        {
        }

        public ABHRelationship(List<int> aList, List<int> bList, List<int> hList)
        {
            _a = aList;
            _b = bList;
            _h = hList;
        }

        public bool IsEmpty()
        {
            return _a.Count == 0;
        }

        private List<int> AOwning(List<int> other)
        {
            List<int> list = new List<int>();
            for (int i = 0; i < _a.Count && i < other.Count; i++)
            {
                if (other[i] != 0)
                {
                    list.Add(_a[i]);
                }
            }
            return list;
        }

        private static int Lookup(List<int> from, List<int> to, int id)
        {
            if (id == 0)
            {
                return 0;
            }
            int i = from.IndexOf(id);
            return i >= 0 && i < to.Count ? to[i] : 0;
        }

        public List<int> GetASecurityIdListOwneHStock()
        {
            return AOwning(_h);
        }

        public List<int> GetASecurityIdListOwneBStock()
        {
            return AOwning(_b);
        }

        public int GetHSecurityIdByAStock(int aId)
        {
            return Lookup(_a, _h, aId);
        }

        public int GetASecurityIdByHStock(int hId)
        {
            return Lookup(_h, _a, hId);
        }

        public int GetBSecurityIdByAStock(int aId)
        {
            return Lookup(_a, _b, aId);
        }

        public int GetASecurityIdByBStock(int bId)
        {
            return Lookup(_b, _a, bId);
        }
    }

    /// <summary>
    /// 财务数据：4 个 Int64 股本、12 个 Single、Int32 报告期（与增量包同序）。reportDate 为 -1 表示删除。
    /// </summary>
    public class FinanceInfo
    {
        public long ZGB;
        public long LTGB;
        public long LTAB;
        public long LTBG;
        public float EPSQMTB;
        public float BPS;
        public float ROEPJ;
        public float TOTALOPERATEREVE;
        public float PARENTNETPROFIT;
        public float SUMASSET;
        public float SUMLIAB;
        public float SUMPARENTEQUITY;
        public float CAPITALRESERVE;
        public float PARENTNETPROFITYLFR;
        public float EPSQMTBY;
        public float EPSTTM;
        public int reportDate;

        public void Serialize(System.IO.BinaryWriter bw)
        {
            bw.Write(ZGB);
            bw.Write(LTGB);
            bw.Write(LTAB);
            bw.Write(LTBG);
            bw.Write(EPSQMTB);
            bw.Write(BPS);
            bw.Write(ROEPJ);
            bw.Write(TOTALOPERATEREVE);
            bw.Write(PARENTNETPROFIT);
            bw.Write(SUMASSET);
            bw.Write(SUMLIAB);
            bw.Write(SUMPARENTEQUITY);
            bw.Write(CAPITALRESERVE);
            bw.Write(PARENTNETPROFITYLFR);
            bw.Write(EPSQMTBY);
            bw.Write(EPSTTM);
            bw.Write(reportDate);
        }

        public static FinanceInfo DeSerialize(System.IO.BinaryReader br)
        {
            FinanceInfo info = new FinanceInfo();
            info.ZGB = br.ReadInt64();
            info.LTGB = br.ReadInt64();
            info.LTAB = br.ReadInt64();
            info.LTBG = br.ReadInt64();
            info.EPSQMTB = br.ReadSingle();
            info.BPS = br.ReadSingle();
            info.ROEPJ = br.ReadSingle();
            info.TOTALOPERATEREVE = br.ReadSingle();
            info.PARENTNETPROFIT = br.ReadSingle();
            info.SUMASSET = br.ReadSingle();
            info.SUMLIAB = br.ReadSingle();
            info.SUMPARENTEQUITY = br.ReadSingle();
            info.CAPITALRESERVE = br.ReadSingle();
            info.PARENTNETPROFITYLFR = br.ReadSingle();
            info.EPSQMTBY = br.ReadSingle();
            info.EPSTTM = br.ReadSingle();
            info.reportDate = br.ReadInt32();
            return info;
        }
    }

    /// <summary>
    /// 分时资金流向一分钟：4 档（小、中、大、超大）买卖笔数、量、额。
    /// </summary>
    public class OneMintTrendCaptialFlowDataRec
    {
        public int Date;
        public int Time;
        public int[] BuyNum = new int[4];
        public int[] SellNum = new int[4];
        public int[] BuyVolume = new int[4];
        public int[] SellVolume = new int[4];
        public int[] BuyAmount = new int[4];
        public int[] SellAmount = new int[4];
    }

    /// <summary>
    /// 一日资金流向：4 档买卖额、量、笔数。
    /// </summary>
    public class TrendCaptialFlowDataRec
    {
        public int Date;
        public double[] BuyAmount = new double[4];
        public double[] SellAmount = new double[4];
        public ulong[] BuyVolume = new ulong[4];
        public ulong[] SellVolume = new ulong[4];
        public uint[] BuyNum = new uint[4];
        public uint[] SellNum = new uint[4];
    }

    /// <summary>Tick 成交</summary>
    public class OneStockTickDataRec
    {
        public int Code;
        public List<OneTickDataRec> TickDatasList = new List<OneTickDataRec>();
    }

    /// <summary>信息地雷（按类型分组）</summary>
    public class InfoMineDataRec
    {
        public int Code;
        public Dictionary<InfoMine, List<OneInfoMineDataRec>> InfoMineData = new Dictionary<InfoMine, List<OneInfoMineDataRec>>();
    }

    /// <summary>机构资讯（按类型分组）</summary>
    public class InfoMineOrgDataRec
    {
        public int Code;
        public Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> InfoMineData = new Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>>();
    }

    /// <summary>机构评级</summary>
    public class OrgRateDataRec
    {
        public int Code;
        public List<OneOrgRateItem> OrgRateDataList = new List<OneOrgRateItem>();
    }

    /// <summary>一年的盈利预测</summary>
    public struct ProfitForecast
    {
        public int PredictYear;
        public float BasicEPS;
        /// <summary>预测市盈率（现价 / 预测每股收益，取数时算）</summary>
        public float PredictPe;
    }

    /// <summary>盈利预测（机构）</summary>
    public class OneProfitForecastOrgDataRec
    {
        public int Code;
        public List<ProfitForecast> ProfitForecastData = new List<ProfitForecast>();
    }

    /// <summary>档位委托队列</summary>
    public class StockPriceOrderQueueDataRec
    {
        public int Code;
        public byte BSFlag;
        public float Price;
        public List<OnePriceOrder> OrderData = new List<OnePriceOrder>();
    }

    /// <summary>自选股新闻请求参数</summary>
    public class CustomStockNewsParam
    {
        public int Code;
        public int DateStart;
        public int TimeStart;
        public int DateEnd;
        public int TimeEnd;

        /// <summary>代码在内核中有代码字符串</summary>
        public bool IsValide
        {
            get { return !string.IsNullOrEmpty(DllImportHelper.GetFieldDataString(Code, FieldIndex.Code)); }
        }

        /// <summary>短代码和市场字节</summary>
        public void GetCode(out string code, out byte market)
        {
            ReqMarketType mt;
            DataPacket.ParseCode(DllImportHelper.GetFieldDataString(Code, FieldIndex.Code), out mt, out code);
            market = (byte)mt;
        }
    }

    /// <summary>前 N 档委托+详细行情</summary>
    public class StockOrderDetailDataRec
    {
        public int Code;
        public float BuyAvgPrice;
        public long BuyVolume;
        public short BuyOrderCount;
        public int BuyBiShu;
        public float SellAvgPrice;
        public long SellVolume;
        public short SellOrderCount;
        public int SellBiShu;
        public List<OneOrderDetail> BuyDetail = new List<OneOrderDetail>();
        public List<OneOrderDetail> SellDetail = new List<OneOrderDetail>();
    }

    /// <summary>利润趋势</summary>
    public class ProfitTrendDataRec
    {
        public List<OneYearProfitTrendDataRec> ProfitTrend = new List<OneYearProfitTrendDataRec>();
    }

    /// <summary>F10</summary>
    public class F10DataRec
    {
        public int Code;
        public Dictionary<int, F10Field> F10FieldData = new Dictionary<int, F10Field>();
    }

    /// <summary>资金博弈：1 分钟 4 档、5 日</summary>
    public class CapitalFlowDataRec
    {
        public int Code;
        public float Now;
        public float DiffRange;
        public double AmountCallAution;
        public CapitalFlowDetailItem[] FlowItems = new CapitalFlowDetailItem[4];
        public OneDayCapitalFlow[] FlowDays = new OneDayCapitalFlow[5];
    }

    /// <summary>一笔成交</summary>
    public class OneDealDataRec
    {
        public byte Hour;
        public byte Mint;
        public byte Second;
        public byte Flag;
        public float Price;
        public long Volume;
        public short TradeNum;
    }

    /// <summary>股指期货一笔成交</summary>
    public class OneIndexFuturesDealDataRec : OneDealDataRec
    {
        public int UId;
        public short OpenVolume;
        public short CloseVolume;
        public string OpenCloseStatus;
    }

    /// <summary>债券一笔成交</summary>
    public class OneBondDealDataRec : OneDealDataRec
    {
        public int UId;
        public float BondYtm;
    }

    /// <summary>一只股票的成交明细</summary>
    public class OneStockDealDataRec
    {
        public int Code;
        public List<OneDealDataRec> DealDatas = new List<OneDealDataRec>();
    }

    /// <summary>一个市场的交易日</summary>
    public class OneMarketTradeDateDataRec
    {
        public TypeCode MarketTypeCode;
        public byte DstStatus;
        public List<int> TradeDateList = new List<int>();
    }

    /// <summary>期权板块中的证券（按内码比较）</summary>
    public class StockInfoBase
    {
        public int Code;
        public string StockCode;
        public string StockName;

        public StockInfoBase(int code, string stockCode, string stockName)
        {
            Code = code;
            StockCode = stockCode;
            StockName = stockName;
        }

        public override bool Equals(object obj)
        {
            StockInfoBase other = obj as StockInfoBase;
            return other != null && other.Code == Code;
        }

        public override int GetHashCode()
        {
            return Code;
        }
    }

    /// <summary>价量监测</summary>
    public class PriceStatusDataRec
    {
        public int Code;
        public List<OnePriceStatus> PriceStatusList = new List<OnePriceStatus>();
    }

    /// <summary>逐笔委托</summary>
    public class OneStockOrderDetailDataRec
    {
        public int Code;
        public List<OneOrderDetailDataRec> OrderDetailList = new List<OneOrderDetailDataRec>();
    }

    /// <summary>委托队列</summary>
    public class OrderQueueDataRec
    {
        public byte BuySell;
        public int TotalOrderNum;
        public byte ShowOrderNum;
        public List<OrderQueueItem> ItemDatas = new List<OrderQueueItem>();
    }

    /// <summary>委托队列中部分成交的一笔</summary>
    public class OrderQueuePartDealItem : OrderQueueItem
    {
        /// <summary>已成交的数量</summary>
        public int DealVolume;
    }

    /// <summary>机构排行：每类排行的内码列表</summary>
    public class RankOrgDataRec
    {
        public Dictionary<RankType, List<int>> RankData = new Dictionary<RankType, List<int>>();
    }

    /// <summary>排行：每类排行一组</summary>
    public class RankDataRec
    {
        public ReqSecurityType SType;
        public List<RankElement>[] RankElementArray = new List<RankElement>[9];
    }

    /// <summary>
    /// 信息面板一列：X、Width 为行宽的比例。
    /// </summary>
    public class InfoPanelChartColum
    {
        public float X;
        public float Width;
        public int PaddingLeft;
        public int PaddingRight;
        public string Caption;
        public System.Drawing.StringAlignment CaptionAlgin = System.Drawing.StringAlignment.Near;
        public string ValueField;
        public System.Drawing.StringAlignment ValueAlign = System.Drawing.StringAlignment.Far;
        public MarkLocation MarkLocation;
        public string MarkValue;
    }

    /// <summary>
    /// 个股页顶部菜单一项；Width、Height 按标题文字量出。
    /// </summary>
    public class TopBannerMenuItem
    {
        public string Caption;
        public string Url;
        public string UrlTitle;
        public bool IsSelected;
        public System.Drawing.Rectangle ContentRectangle;

        private System.Drawing.Size TextSize
        {
            get { return System.Windows.Forms.TextRenderer.MeasureText(Caption ?? string.Empty, QuoteFontManager.CurrentQuoteFont.Font10); }
        }

        public int Width
        {
            get { return TextSize.Width; }
        }

        public int Height
        {
            get { return TextSize.Height; }
        }
    }

    /// <summary>
    /// 公开市场操作一条
    /// </summary>
    public class BondPublicOpeartionItem
    {
        public string BondDate;
        public string CouponRate;
        public string IssueVol;
        public string Period;
        public string OType;
    }
}

namespace LorreNor.QuoteEntity
{
    /// <summary>
    /// 一只股票当天的分时资金流向（每分钟一条）
    /// </summary>
    public class StockTrendCaptialFlowDataRec
    {
        public int Code;
        public OneMintTrendCaptialFlowDataRec[] MintData = new OneMintTrendCaptialFlowDataRec[0];
    }
}
