using System;
using System.Collections.Generic;
using System.Linq;
using LorreNor;

namespace SolveZa.ReportForm
{
    /// <summary>
    /// 报表网格向行情服务器请求的字段（ReqFieldIndexOrg）清单，以及板块/自定义板块报价请求的构造。
    /// </summary>
    public static class ReportFormRequestFieldMananger
    {
        private static List<short> Fields(params ReqFieldIndexOrg[] fields)
        {
            return fields.Select(f => (short)f).ToList();
        }

        /// <summary>沪深报价（代码表、自选、板块报价）</summary>
        public static List<short> ReqCustomSHSZFields
        {
            get
            {
                return Fields(ReqFieldIndexOrg.Code, ReqFieldIndexOrg.Name, ReqFieldIndexOrg.Now, ReqFieldIndexOrg.PreClose,
                    ReqFieldIndexOrg.Open, ReqFieldIndexOrg.High, ReqFieldIndexOrg.Low, ReqFieldIndexOrg.Volume,
                    ReqFieldIndexOrg.Amount, ReqFieldIndexOrg.Difference, ReqFieldIndexOrg.DifferRange, ReqFieldIndexOrg.Delta,
                    ReqFieldIndexOrg.Turnover, ReqFieldIndexOrg.VolumeRatio, ReqFieldIndexOrg.DifferRange5Mint,
                    ReqFieldIndexOrg.BuyPrice1, ReqFieldIndexOrg.SellPrice1, ReqFieldIndexOrg.Weibi, ReqFieldIndexOrg.InnerDisk,
                    ReqFieldIndexOrg.OuterDisk, ReqFieldIndexOrg.LTSZ, ReqFieldIndexOrg.ZSZ, ReqFieldIndexOrg.PE,
                    ReqFieldIndexOrg.UpLimit, ReqFieldIndexOrg.DownLimit);
            }
        }

        /// <summary>板块监控（指数、板块涨跌家数与领涨股）</summary>
        public static List<short> ReqBlockMonitReportFields
        {
            get
            {
                return Fields(ReqFieldIndexOrg.Code, ReqFieldIndexOrg.Name, ReqFieldIndexOrg.Now, ReqFieldIndexOrg.PreClose,
                    ReqFieldIndexOrg.Difference, ReqFieldIndexOrg.DifferRange, ReqFieldIndexOrg.Amount, ReqFieldIndexOrg.Volume,
                    ReqFieldIndexOrg.UpNum, ReqFieldIndexOrg.DownNum, ReqFieldIndexOrg.EqualNum, ReqFieldIndexOrg.LeadStockCode);
            }
        }

        /// <summary>指数</summary>
        public static List<short> ReqIndexFields
        {
            get
            {
                return Fields(ReqFieldIndexOrg.Code, ReqFieldIndexOrg.Name, ReqFieldIndexOrg.Now, ReqFieldIndexOrg.PreClose,
                    ReqFieldIndexOrg.Difference, ReqFieldIndexOrg.DifferRange, ReqFieldIndexOrg.Amount, ReqFieldIndexOrg.Volume,
                    ReqFieldIndexOrg.UpNum, ReqFieldIndexOrg.DownNum);
            }
        }

        /// <summary>DDE 决策</summary>
        public static List<short> ReqDDEReportFields
        {
            get
            {
                return Fields(ReqFieldIndexOrg.Code, ReqFieldIndexOrg.Name, ReqFieldIndexOrg.Now, ReqFieldIndexOrg.DifferRange,
                    ReqFieldIndexOrg.MainNetFlow, ReqFieldIndexOrg.SuperNetInFlow, ReqFieldIndexOrg.BigNetInFlow, ReqFieldIndexOrg.Amount);
            }
        }

        /// <summary>资金流向</summary>
        public static List<short> ReqMoneyFlowReportFields
        {
            get
            {
                return Fields(ReqFieldIndexOrg.Code, ReqFieldIndexOrg.Name, ReqFieldIndexOrg.Now, ReqFieldIndexOrg.DifferRange,
                    ReqFieldIndexOrg.MainNetFlow, ReqFieldIndexOrg.SuperNetInFlow, ReqFieldIndexOrg.BigNetInFlow,
                    ReqFieldIndexOrg.MidNetInFlow, ReqFieldIndexOrg.SmallNetInFlow);
            }
        }

        /// <summary>增减仓</summary>
        public static List<short> ReqPositionChangeReportFields
        {
            get
            {
                return Fields(ReqFieldIndexOrg.Code, ReqFieldIndexOrg.Name, ReqFieldIndexOrg.Now, ReqFieldIndexOrg.DifferRange,
                    ReqFieldIndexOrg.ZengCangRange, ReqFieldIndexOrg.DayInFlow, ReqFieldIndexOrg.DayInFlow3,
                    ReqFieldIndexOrg.DayInFlow5, ReqFieldIndexOrg.DayInFlow10);
            }
        }

        /// <summary>盈利预测</summary>
        public static List<short> ReqProfitForecastReportFields
        {
            get
            {
                return Fields(ReqFieldIndexOrg.Code, ReqFieldIndexOrg.Name, ReqFieldIndexOrg.Now, ReqFieldIndexOrg.DifferRange,
                    ReqFieldIndexOrg.PE, ReqFieldIndexOrg.PB, ReqFieldIndexOrg.MGSY, ReqFieldIndexOrg.ROE);
            }
        }

        /// <summary>财务数据</summary>
        public static List<short> ReqFinanceReportFields
        {
            get
            {
                return Fields(ReqFieldIndexOrg.Code, ReqFieldIndexOrg.Name, ReqFieldIndexOrg.Now, ReqFieldIndexOrg.DifferRange,
                    ReqFieldIndexOrg.MGSY, ReqFieldIndexOrg.MGJZC, ReqFieldIndexOrg.ROE, ReqFieldIndexOrg.JLR, ReqFieldIndexOrg.PE,
                    ReqFieldIndexOrg.PB, ReqFieldIndexOrg.ZGB, ReqFieldIndexOrg.Ltg);
            }
        }

        /// <summary>A/B 股比价（昨收、汇率、金额：ResStockPriceRatioOrgDataPacket 由它们算比价、溢价率）</summary>
        public static List<short> ReqABStockPriceRatioFields
        {
            get
            {
                return Fields(ReqFieldIndexOrg.Code, ReqFieldIndexOrg.Name, ReqFieldIndexOrg.Now, ReqFieldIndexOrg.DifferRange,
                    ReqFieldIndexOrg.AB_StockPriceRatio, ReqFieldIndexOrg.AB_PremiumRate,
                    ReqFieldIndexOrg.PreClose, ReqFieldIndexOrg.HKDToRMB, ReqFieldIndexOrg.Amount);
            }
        }

        /// <summary>A/H 股比价（同上）</summary>
        public static List<short> ReqAHStockPriceRatioFields
        {
            get
            {
                return Fields(ReqFieldIndexOrg.Code, ReqFieldIndexOrg.Name, ReqFieldIndexOrg.Now, ReqFieldIndexOrg.DifferRange,
                    ReqFieldIndexOrg.AH_StockPriceRatio, ReqFieldIndexOrg.AH_PremiumRate,
                    ReqFieldIndexOrg.PreClose, ReqFieldIndexOrg.HKDToRMB, ReqFieldIndexOrg.Amount);
            }
        }

        /// <summary>期权报价</summary>
        public static List<short> ReqOptionMarketQuoteFields
        {
            get
            {
                return Fields(ReqFieldIndexOrg.Code, ReqFieldIndexOrg.Name, ReqFieldIndexOrg.Now, ReqFieldIndexOrg.PreClose,
                    ReqFieldIndexOrg.Difference, ReqFieldIndexOrg.DifferRange, ReqFieldIndexOrg.Volume, ReqFieldIndexOrg.Amount,
                    ReqFieldIndexOrg.OpenInterest, ReqFieldIndexOrg.PreSettlementPrice, ReqFieldIndexOrg.SettlementPrice);
            }
        }

        /// <summary>期权 T 型报价：交易页</summary>
        public static List<short> ReqOptionTradeFields
        {
            get
            {
                return Fields(ReqFieldIndexOrg.Code, ReqFieldIndexOrg.Name, ReqFieldIndexOrg.Now, ReqFieldIndexOrg.Difference,
                    ReqFieldIndexOrg.DifferRange, ReqFieldIndexOrg.BuyPrice1, ReqFieldIndexOrg.SellPrice1, ReqFieldIndexOrg.BuyVolume1,
                    ReqFieldIndexOrg.SellVolume1, ReqFieldIndexOrg.Volume, ReqFieldIndexOrg.OpenInterest, ReqFieldIndexOrg.ExercisePrice);
            }
        }

        /// <summary>期权 T 型报价：价值页</summary>
        public static List<short> ReqOptionValueFields
        {
            get
            {
                return Fields(ReqFieldIndexOrg.Code, ReqFieldIndexOrg.Name, ReqFieldIndexOrg.Now, ReqFieldIndexOrg.PreSettlementPrice,
                    ReqFieldIndexOrg.SettlementPrice, ReqFieldIndexOrg.DifferRange, ReqFieldIndexOrg.OpenInterest, ReqFieldIndexOrg.ExercisePrice,
                    ReqFieldIndexOrg.ActualFactor, ReqFieldIndexOrg.Factor, ReqFieldIndexOrg.OptionYJL, ReqFieldIndexOrg.TimedValue, ReqFieldIndexOrg.InnerValue);
            }
        }

        /// <summary>期权 T 型报价：风险页</summary>
        public static List<short> ReqOptionVentureFields
        {
            get
            {
                return Fields(ReqFieldIndexOrg.Code, ReqFieldIndexOrg.Name, ReqFieldIndexOrg.Now, ReqFieldIndexOrg.DifferRange,
                    ReqFieldIndexOrg.OpenInterest, ReqFieldIndexOrg.ExercisePrice, ReqFieldIndexOrg.Rho,
                    ReqFieldIndexOrg.Vega, ReqFieldIndexOrg.Gamma, ReqFieldIndexOrg.Theta, ReqFieldIndexOrg.OptionDelta, ReqFieldIndexOrg.ImpliedVolatility);
            }
        }

        /// <summary>系统板块报价：按板块 ID 订阅（字段类型 3），板块成员的全量应答后推送变化</summary>
        public static OrgDataPacket GetSystemBlockReportDataPacket(string sectorId)
        {
            ReqBlockReportDataPacket packet = new ReqBlockReportDataPacket(sectorId);
            packet.FieldFlag = 3;
            packet.FieldIndexList = ReqCustomSHSZFields;
            return packet;
        }

        /// <summary>自定义板块报价：代码表由调用方填入 CustomCodeList</summary>
        public static ReqCustomReportOrgDataPacket GetCustomBlockReportDataPacket(string sectorId)
        {
            ReqCustomReportOrgDataPacket packet = new ReqCustomReportOrgDataPacket();
            packet.FieldFlag = 3;
            packet.FieldIndexList = ReqCustomSHSZFields;
            return packet;
        }

        /// <summary>系统板块财务数据</summary>
        public static OrgDataPacket GetSystemBlockFinancialReportDataPacket(string sectorId)
        {
            ReqFinanceReportOrgDataPacket packet = new ReqFinanceReportOrgDataPacket(sectorId);
            packet.FieldFlag = 3;
            packet.FieldIndexList = ReqFinanceReportFields;
            return packet;
        }
    }
}
