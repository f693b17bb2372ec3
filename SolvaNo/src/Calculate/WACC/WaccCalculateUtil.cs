using System;
using System.Collections.Generic;
using System.Data;
using SolvaNo.Common;
using SolvaNo.Data;
using SolvaNo.Data.Common;

namespace SolvaNo.Calculate.WACC
{
    /// <summary>
    /// WACC计算：短期负债、长期负债、证券市场价值、股权成本(CAPM)、债务成本(税后)、总资本、加权平均资本成本。
    /// 收益率、利率、税率均为小数(0.05 即 5%)；市场平均收益率(GetMarketIncomeRate)为百分数，与无风险收益率列表一致。
    /// </summary>
    public class WaccCalculateUtil
    {
        /// <summary>
        /// 市场平均收益率(%)：每个指数最近 years 个年度涨跌幅的平均，再对各指数取平均；没有数据时为0
        /// </summary>
        public static double GetMarketIncomeRate(DataTable dtIndex, int years, params string[] indexCodes)
        {
            if (dtIndex == null || indexCodes == null || indexCodes.Length == 0)
            {
                return 0.0;
            }
            string valueColumn = dtIndex.Columns.Contains(DataConst.FIELD_NAME_INDEX_PCTCHANGE) ? DataConst.FIELD_NAME_INDEX_PCTCHANGE : DataConst.EM_I_PCTCHANGE;
            if (!dtIndex.Columns.Contains(valueColumn))
            {
                return 0.0;
            }
            double sum = 0.0;
            int indexCount = 0;
            foreach (string indexCode in indexCodes)
            {
                // 表按代码、日期升序；代码可带 "~日期" 后缀
                List<double> values = new List<double>();
                foreach (DataRow row in dtIndex.Rows)
                {
                    string code = row["SecuCode"].ToString();
                    int pos = code.IndexOf('~');
                    if ((pos > -1 ? code.Substring(0, pos) : code) == indexCode && row[valueColumn] != DBNull.Value)
                    {
                        values.Add(DBDataConverter.ConvertToDouble(row[valueColumn]));
                    }
                }
                if (values.Count == 0)
                {
                    continue;
                }
                int take = Math.Min(years, values.Count);
                double indexSum = 0.0;
                for (int i = values.Count - take; i < values.Count; i++)
                {
                    indexSum += values[i];
                }
                sum += indexSum / take;
                indexCount++;
            }
            return indexCount == 0 ? 0.0 : Math.Round(sum / indexCount, 2);
        }

        /// <summary>
        /// 短期负债 = 短期借款 + 应付票据 + 一年内到期的非流动负债(最近一期报告)
        /// </summary>
        public static double CalShortTermDebt(DataTable tabFinancial)
        {
            return SumLatest(tabFinancial, DataConst.FIELD_NAME_S_STBORROW, DataConst.FIELD_NAME_S_BILLPAY, DataConst.FIELD_NAME_S_NONLLIABONEYEAR);
        }

        /// <summary>
        /// 长期负债 = 长期借款 + 其他长期负债 + 其他非流动负债(最近一期报告)
        /// </summary>
        public static double CalLongTermLoan(DataTable tabFinancial)
        {
            return SumLatest(tabFinancial, DataConst.FIELD_NAME_S_LTBORROW, DataConst.FIELD_NAME_S_OTHERLLIAB, DataConst.FIELD_NAME_S_OTHERNONLLIAB);
        }

        /// <summary>
        /// 普通股市场价值：第一行(最近一期)的总市值；没有总市值时用股权价值
        /// </summary>
        public static double CalSecurityMarketValue(DataTable tabStockValue)
        {
            if (tabStockValue == null || tabStockValue.Rows.Count == 0)
            {
                return 0.0;
            }
            double value = SumRow(tabStockValue.Rows[0], DataConst.FIELD_NAME_S_ZSZ);
            return value != 0.0 ? value : SumRow(tabStockValue.Rows[0], DataConst.FIELD_NAME_S_GQJZ);
        }

        /// <summary>
        /// 股权成本 = 无风险收益率 + Beta × (市场收益率 − 无风险收益率) + 股权调整系数
        /// </summary>
        public static double CalEquityCost(WaccCalculateConditionData conditionData, WaccCalculateResultData data)
        {
            return conditionData.NoRiskRate + data.Beta * (conditionData.MarketRate - conditionData.NoRiskRate) + data.ShareAdjustRatio;
        }

        /// <summary>
        /// 债务成本 = 按短期、长期负债加权的利率 × (1 − 所得税率)；没有负债时为0
        /// </summary>
        public static double CalDebtCost(WaccCalculateResultData data)
        {
            double debt = data.ShortDebt + data.LongDebt;
            if (debt == 0.0)
            {
                return 0.0;
            }
            return (data.ShortDebt * data.ShortRate + data.LongDebt * data.LongRate) / debt * (1 - data.IncomeTaxRate);
        }

        /// <summary>
        /// 总资本 = 普通股市值 + 优先股市值 + 短期负债 + 长期负债
        /// </summary>
        public static double CalTotalCapital(WaccCalculateResultData data)
        {
            return data.CommonStockValue + data.PriorityStockValue + data.ShortDebt + data.LongDebt;
        }

        /// <summary>
        /// WACC = 股权占比 × 股权成本 + 负债占比 × 债务成本；总资本为0时为0
        /// </summary>
        public static double CalWeighingAverageCost(WaccCalculateResultData data)
        {
            if (data.TotalCapital == 0.0)
            {
                return 0.0;
            }
            double equity = data.CommonStockValue + data.PriorityStockValue;
            double debt = data.ShortDebt + data.LongDebt;
            return equity / data.TotalCapital * data.StockRightCost + debt / data.TotalCapital * data.DebtCost;
        }

        private static double SumLatest(DataTable table, params string[] columns)
        {
            if (table == null || table.Rows.Count == 0)
            {
                return 0.0;
            }
            // 按报告期降序取数时第一行即最近一期
            return SumRow(table.Rows[0], columns);
        }

        private static double SumRow(DataRow row, params string[] columns)
        {
            double sum = 0.0;
            foreach (string column in columns)
            {
                if (row.Table.Columns.Contains(column) && row[column] != DBNull.Value)
                {
                    sum += DBDataConverter.ConvertToDouble(row[column]);
                }
            }
            return sum;
        }
    }
}
